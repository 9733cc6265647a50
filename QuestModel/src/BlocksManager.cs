/*
 * Combines several block dictionary assets into one view. Init writes every dictionary's block
 * settings into a single JSON object, then builds sorted lists of allowed, forbidden and core ID
 * ranges and of start and end IDs. Init must run before getJSON or any list property is read,
 * because they stay null until then. ID lookups ask the dictionaries in list order and take the
 * first one whose ranges cover the ID.
 */
using System.Collections.Generic;
using UnityEngine;
using Dordeno.Markers;
using Newtonsoft.Json.Linq;


[CreateAssetMenu(fileName = "BlocksManager", menuName = "Scottie/BlocksManager", order = 2)]
public class BlocksManager : ScriptableObject
{
    private JObject fullJSON;
    private const int MIN_RANGE_VALUE = 0;
    /// <summary>
    /// Inclusive bounds of the whole ID space that the forbidden list is carved from.
    /// </summary>
    private const int MAX_RANGE_VALUE = 1023;

    [SerializeField]
    private List<BlocksDictionary> blocksDictionaries = new List<BlocksDictionary>();

    [HideInInspector]
    public List<Range> ForbiddenList { get; private set; }
    [HideInInspector]
    public List<Range> AllowedIDs { get; private set; }
    [HideInInspector]
    public List<int> StartingIDS { get; private set; }
    [HideInInspector]
    public List<int> EndIDS { get; private set; }
    [HideInInspector]
    public List<Range> CoreIDS { get; private set; }

    public string getJSON()
    {
        return fullJSON.ToString();
    }

    public void Init()
    {
        fullJSON = new JObject();
        for (int i = 0; i < blocksDictionaries.Count; i++)
        {
            blocksDictionaries[i].saveConfigurationToObject(fullJSON);
        }
        // The allowed list must be built and sorted before the forbidden list, which is computed
        // from the gaps between consecutive allowed ranges.
        createAllowedIDsList();
        createForbiddenList();
        setCoreIDList();
        setLists();
    }

    public bool isBlockTypeOf(int id, string blockType)
    {
        for (int i = 0; i < blocksDictionaries.Count; i++)
        {
            // Only the first dictionary whose ranges contain the ID answers; later dictionaries
            // are not asked, even if they also define that ID.
            if (blocksDictionaries[i].isBlockInRange(id))
            {
                return blocksDictionaries[i].isBlockTypeOf(id, blockType);
            }
        }

        return false;
    }

    public string getBlockNameById(int id)
    {
        for (int i = 0; i < blocksDictionaries.Count; i++)
        {
            if (blocksDictionaries[i].isBlockInRange(id))
            {
                return blocksDictionaries[i].getBlockNameById(id);
            }
        }
        return null;
    }
    
    public List<int> getIDListByName(string name)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < blocksDictionaries.Count; i++)
        {
            // Each dictionary contributes at most one ID, its first block with that name, so the
            // result holds several IDs only when the same block appears in several dictionaries.
            int id = blocksDictionaries[i].getBlockIdByName(name);
            if (id != -1)
            {
                result.Add(id);
            }
        }

        return result;
    }

    private void setCoreIDList()
    {
        CoreIDS = new List<Range>();
        foreach (var dictionary in blocksDictionaries)
        {
            for (int i = 0; i < dictionary.coreIDs.Count; i++)
            {
                CoreIDS.Add(new Range(dictionary.coreIDs[i].left, dictionary.coreIDs[i].right));
            }
        }

        // Sorted by start only; List.Sort is unstable, so ranges with equal starts end up in no
        // fixed order.
        CoreIDS.Sort((Range r1, Range r2) =>
        {
            return r1.Begin.CompareTo(r2.Begin);
        });
    }

    private void createAllowedIDsList()
    {
        AllowedIDs = new List<Range>();
        foreach (var dictionary in blocksDictionaries)
        {
            for (int i = 0; i < dictionary.blocksRange.Count; i++)
            {
                AllowedIDs.Add(new Range(dictionary.blocksRange[i].left, dictionary.blocksRange[i].right));
            }
        }
        
        AllowedIDs.Sort((Range r1, Range r2) =>
        {
            return r1.Begin.CompareTo(r2.Begin);
        });
    }
    private void createForbiddenList()
    {
        ForbiddenList = new List<Range>();

        // Walks the sorted allowed ranges, adding a forbidden range for each gap before one. For
        // allowed 10-20 and 30-40 this gives 0-9, 21-29 and, below, 41-1023; adjacent ranges such
        // as 10-20 and 21-30 leave no gap because 21 is not below 21.
        int minRangeID = MIN_RANGE_VALUE;
        for (int i = 0; i < AllowedIDs.Count; i++)
        {
            if (minRangeID < AllowedIDs[i].Begin)
            {
                ForbiddenList.Add(new Range(minRangeID, AllowedIDs[i].Begin - 1));
            }
            minRangeID = AllowedIDs[i].End + 1;
        }

        // Adds the tail after the last allowed range; no tail is added when that range ends at
        // 1023 or above. With no allowed ranges, all of 0-1023 becomes forbidden.
        if (minRangeID <= MAX_RANGE_VALUE)
        {
            ForbiddenList.Add(new Range(minRangeID, MAX_RANGE_VALUE));
        }
    }

    private void setLists()
    {
        StartingIDS = new List<int>();
        EndIDS = new List<int>();
        foreach (var dictionary in blocksDictionaries)
        {
            // IDs repeated across dictionaries are kept as duplicates, not merged.
            StartingIDS.AddRange(dictionary.startingsIDs);
            EndIDS.AddRange(dictionary.endIDs);
        }

        StartingIDS.Sort((int r1, int r2) =>
        {
            return r1.CompareTo(r2);
        });
        EndIDS.Sort((int r1, int r2) =>
        {
            return r1.CompareTo(r2);
        });
    }
}
