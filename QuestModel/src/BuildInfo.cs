/*
 * Shows a build label on a UI text: the game version, then the assembly's build and revision
 * numbers, then a build timestamp derived from those two numbers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuildInfo : MonoBehaviour
{
    public Text BuildInfoText;
    private Version version;
    private DateTime startDate;
    private TimeSpan span;
    private DateTime buildDate;
    private GameVersionManager gvm;
    void Start()
    {
        gvm = FindObjectOfType<GameVersionManager>();

        version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        startDate = new DateTime(2000, 1, 1, 0, 0, 0);
        // Build is taken as days and Revision as two-second steps since 2000-01-01; e.g. Build 2,
        // Revision 100 gives 2000-01-03T00:03:20 with the sortable "s" format.
        span = new TimeSpan(version.Build, 0, 0, version.Revision * 2);
        buildDate = startDate.Add(span);

        BuildInfoText.text = "Build: " + gvm.GameVersion.ToString() + "." + version.Build + "."  + version.Revision + " " + string.Format("{0:s}", buildDate);
    }
}
