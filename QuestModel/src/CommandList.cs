/*
 * Keeps a static map from each block's text to every numeric id carrying that text. The map is
 * built in Awake from the Translator's blocks JSON, and the class turns id programs into rows of
 * marker strings for logging. The map is shared by all instances and rebuilt on each Awake, so
 * static lookups made before the first Awake find no map. Both setMarkersAndCount overloads store
 * the marker rows, count them, and read the line count from the Translator.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

using UnityEngine;

[ExecuteInEditMode]
public class CommandList : MonoBehaviour
{
    private static Dictionary<string, List<int>> blocks;

    /// <summary>
    /// Initializes the blocks parameter of this class with the blocks json of the translator.
    /// </summary>
    private void Awake()
    {
        // Each Awake replaces the shared map, and the map stays empty when no Translator exists
        // yet.
        blocks = new Dictionary<string, List<int>>();
        if (AlvaLor.Singleton<Translator>.instance != null)
        {
            LoadDataFromJson(JObject.Parse(AlvaLor.Singleton<Translator>.instance.blocksManager.getJSON()));
        }
    }

    private void LoadDataFromJson(JObject json)
    {
        foreach (var obj in json)
        {
            // Top-level keys must be decimal ids, or int.Parse throws, and each value needs a
            // "Text" property. For example, {"3":{"Text":"STEP"},"7":{"Text":"STEP"}} yields STEP
            // mapped to 3 and 7.
            int key = int.Parse(obj.Key);
            string blockText = obj.Value["Text"].ToString();
            if (!blocks.ContainsKey(blockText))
            {
                blocks.Add(blockText, new List<int>());
                blocks[blockText].Add(key);
            }
            else
            {
                blocks[blockText].Add(key);

            }
        }
    }

    public static Dictionary<string, List<int>> getDictionary()
    {
        return blocks;
    }

    /// <summary>
    /// Returns the full string of an block based on its number in the dictionary.
    /// </summary>
    /// <param name="value">an int value of the command</param>
    /// <returns>a string value associated with the value in the dictionary or null if none is found</returns>
    public static string getMarkerStringById(int value)
    {
        // This is a linear scan over every key and id. A missing map returns "", while an unknown
        // id returns null, so callers see two different kinds of miss.
        if (blocks != null)
        {
            foreach (string _key in blocks.Keys)
            {
                foreach (int _value in blocks[_key])
                {
                    if (_value == value)
                    {
                        return _key;
                    }
                }
            }
        }
        else
        {
            Debug.LogError("CommandList.cs getMarkerStringById(): Blocks is null");
            return "";
        }
        return null;
    }

    public static int getMarkerIdByString(string text)
    {
        // Returns the first id added for the text, in JSON order, and throws KeyNotFoundException
        // for unknown text.
        return blocks[text][0];
    }

    /// <summary>
    /// Each inner array is one program line of marker names.
    /// </summary>
    public string[][] markersStrings;
    public int markersCount;
    public int markersLineCount;

    public string markersNamesToString(string lineSeparator)
    {
        string s = "Markers: ";
        if (markersStrings != null)
        {
            for (int i = 0; i < markersStrings.Length; i++)
            {
                for (int j = 0; j < markersStrings[i].Length; j++)
                {
                    // Each marker is followed by a space and each row by lineSeparator. Null rows
                    // produce only the "Markers: " prefix.
                    s += markersStrings[i][j] + " ";
                }
                s += lineSeparator;
            }
        }
        return s;
    }

    public void setMarkersAndCount(string[][] markers)
    {
        markersStrings = markers;
        int totalMarkers = 0;
        if (markersStrings!= null)
        {
            for (int i = 0; i < markersStrings.Length; i++)
            {
                for (int j = 0; j < markersStrings[i].Length; j++)
                {
                    totalMarkers++;
                }
            }
        }
        markersCount = totalMarkers;
        // The line count comes from the Translator, not from the number of rows, and it requires
        // the Translator singleton to exist.
        markersLineCount = AlvaLor.Singleton<Translator>.instance.getNumberOfLine();
        Debug.Log("CommandList markers count: " + markersCount + " line count: " + markersLineCount + " " + markersNamesToString("  "));
    }

    public void setMarkersAndCount(int[][] markers)
    {
        int totalMarkers = 0;
        if (markers != null)
        {
            // Unknown ids become null strings. A null markers argument keeps the previous
            // markersStrings while the count drops to 0.
            markersStrings = new string[markers.Length][];
            for (int i = 0; i < markers.Length; i++)
            {
                markersStrings[i] = new string[markers[i].Length];
                for (int j = 0; j < markers[i].Length; j++)
                {
                    markersStrings[i][j] = CommandList.getMarkerStringById(markers[i][j]);
                    totalMarkers++;
                }
            }
        }
        markersCount = totalMarkers;
        markersLineCount = AlvaLor.Singleton<Translator>.instance.getNumberOfLine();
        Debug.Log("CommandList markers count: " + markersCount + " line count: " + markersLineCount + " " + markersNamesToString("  "));
    }

    public int[][] getFunction(string name)
    {
        return AlvaLor.Singleton<Translator>.instance.getFunction(name);
    }
}
