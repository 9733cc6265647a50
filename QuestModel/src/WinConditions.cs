/*
 * Judges a finished run and reports it through the result popup. Init must run first: it finds the
 * popup, command list, blocks manager and objects panel, and fills the panel with the level's
 * objects. checkConditions tests the final position, then the listed objects. On success it scores
 * one to three stars from the program's line count and required block usage, shows a win window
 * and saves a LevelResult. On failure it picks a lose message from the first unfinished object's
 * name or, for a wrong position, from the game version and module number. While TestAllLevels is
 * testing, a win shows and saves nothing.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using BlocksGrammarTranslator;
using Newtonsoft.Json;
using AlvaLor;
using UnityEngine;

public class WinConditions : MonoBehaviour {

    public Scottie player;
    public ObjectsPanel objectsPanel;
    private CommandList commandList;

    private GameResultPanelController popup;

    [Header("Final position")]
    public bool checkPositionFlag = true;
    public List<GameObject> positions = new List<GameObject>();

    [Header("Objects to check or collect")]
    public bool checkObjectsFlag;
    /// <summary>
    /// To win, each of these needs a RaycastInteraction whose isCheckedOrPicked is true; the first
    /// one in array order that is not decides the lose message.
    /// </summary>
    public GameObject[] objects;

    [Header("Required markers")]
    public bool checkRequiredMarkersFlag;
    /// <summary>
    /// requiredVariables and requiredFunctions count distinct kinds used (variables X and Y,
    /// functions A to C); the loop and branch requirements count block occurrences.
    /// </summary>
    public int requiredVariables;
    /// <summary>
    /// REPEAT and REPEAT_WHILE blocks both count towards this as well as towards reqRepeat or
    /// reqWhile.
    /// </summary>
    public int requiredLoops;
    public int requiredFunctions;

    public int reqRepeat;
    public int reqWhile;
    public int reqIf;
    public int reqElseIf;
    public int reqElse;

    [Header("Max lines to get 3 stars")]
    public int threshold3stars;
    [Header("Max lines to get 2 stars")]
    public int threshold2stars;

    private BlocksManager blocksManager;

    /// <summary>
    /// Set by checkObjects on failure and never cleared, so it is meaningful only right after a
    /// failed object check.
    /// </summary>
    private string notCollectedObjectName = string.Empty;
    /// <summary>
    /// Rebuilt on each checkRequiredMarkers call and left empty when all requirements are met.
    /// </summary>
    private string markersErrorInfo = string.Empty;
    /// <summary>
    /// Function ids being expanded right now; each is removed in a finally once its body is done,
    /// so the set is empty between checks.
    /// </summary>
    private HashSet<int> expandingFunctionIds = new HashSet<int>();

    /// <summary>
    /// Must run before checkConditions, which relies on popup, commandList and blocksManager. A tag
    /// lookup that finds no object makes the following GetComponent call throw.
    /// </summary>
    public void Init()
    {
        popup = GameObject.FindGameObjectWithTag("GameResultPanel").GetComponent<GameResultPanelController>();
        commandList = GameObject.FindGameObjectWithTag("CommandList").GetComponent<CommandList>();        
        blocksManager = Translator.instance.blocksManager;

        if (objectsPanel == null)
        {
            //let the objectsPanel be found automatically and stay public just in case 
            objectsPanel = GameObject.FindGameObjectWithTag("ObjectsPanel").GetComponent<ObjectsPanel>();
        }

        if (checkObjectsFlag)
        {
            // set object panel (enable objects)
            objectsPanel.setPanel(objects);
        }
        else
        {
            //let the cloud know that there are no objects
            objectsPanel.SetCloudSizeAndEnablePanels(0);
        }
    }

    /// <summary>
    /// Position is checked before objects, so a run ending on the wrong tile gets the position
    /// message even when objects are also missing.
    /// </summary>
    public virtual void checkConditions()
    {
        int stars = 0;

        if (checkPosition())
        {
            if (checkObjects())
            {
                //stars string
                string stackDesc = commandList.markersNamesToString("  ");
                // The line count drives the stars; the block count and markers text are only
                // stored in the saved result.
                int linesCount = commandList.markersLineCount;
                int blocksCount = commandList.markersCount;

                //player won, calculate how many stars player have earned
                stars = 1; //at least 1 star because the player won

                // With the requirement check off reqMarkers is true; otherwise
                // checkRequiredMarkers decides and also fills markersErrorInfo for the popup.
                bool reqMarkers = !checkRequiredMarkersFlag ? reqMarkers = true : reqMarkers = checkRequiredMarkers();
                if (reqMarkers)
                {
                    // Example: threshold2stars 8, threshold3stars 5 and 6 lines give 1 + 1 = 2
                    // stars; with requirements unmet the result stays 1 whatever the line count.
                    if (linesCount <= threshold2stars) stars++;
                    if (linesCount <= threshold3stars) stars++;
                }

                if(TestAllLevels.isTesting == false) // disable popup if we are testing all levels
                {
                    // Three stars gets congratulations, met requirements get a hint naming
                    // threshold3stars as the line goal, and unmet requirements list the missing
                    // blocks.
                    if (stars == 3)
                    {
                        popup.ShowWinWindow(ScriptLocalization.Popup_Win.Gratulations, stars);
                    }
                    else if (reqMarkers)
                    {
                        popup.ShowWinWindow(ScriptLocalization.Popup_Win.CanBeDoneWithLessMarkers2.Replace("{lineCount}", threshold3stars.ToString()), stars);
                    }
                    else
                    {
                        popup.ShowWinWindow(ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2
                                .Replace("{MainPart}", ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2MainPart)
                                .Replace("{BlocksPart}", markersErrorInfo)
                            , stars);
                    }

                    // The result records scene index and name, the local time as text, the markers
                    // joined by two spaces, the block and line counts, and the stars.
                    LevelResult levelResult = new LevelResult(
                        UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex,
                        UnityEngine.SceneManagement.SceneManager.GetActiveScene().name,
                        System.DateTime.Now.ToString(),
                        stackDesc,
                        blocksCount,
                        linesCount,
                        stars
                    );

                    ResultsManager.instance.SaveNewLevelResult(levelResult);
                }

            }
            else
            {
                //player haven't yet collected all objects to win

                //decide parameters of display win window which type to be shown
                string loseTitle;
                bool playLoseSound;
                bool showRunAgainButton;

                // Matched by substring of the object's name, in this order; a name matching none
                // logs a warning and shows no popup at all.
                if (notCollectedObjectName.Contains("iks"))
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedToGoThroughX;
                    playLoseSound = true;
                    showRunAgainButton = true;

                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else if (notCollectedObjectName.Contains("slimak") ||
                         notCollectedObjectName.Contains("pioro") ||
                         notCollectedObjectName.Contains("zloto") ||
                         notCollectedObjectName.Contains("bambus") ||
                         notCollectedObjectName.Contains("srubka") ||
                         notCollectedObjectName.Contains("diamond")
                         )
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedCollectObjects;
                    playLoseSound = true;
                    showRunAgainButton = true;

                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else if (notCollectedObjectName.Contains("latarnia"))
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedTurnOnLighthouses;
                    playLoseSound = true;
                    showRunAgainButton = true;

                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else if (notCollectedObjectName.Contains("zwirek"))
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedToBuildRoad;
                    playLoseSound = true;
                    showRunAgainButton = true;

                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else if (notCollectedObjectName.Contains("sadzonka"))
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedToPlantPlants;
                    playLoseSound = true;
                    showRunAgainButton = true;
                    
                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else if(notCollectedObjectName.Contains("rysowanie"))
                {
                    loseTitle = ScriptLocalization.Popup_Lose_WinConditions.NeedToDrawAllPaths;
                    playLoseSound = true;
                    showRunAgainButton = true;
                    
                    popup.ShowLoseWindow(loseTitle, playLoseSound, showRunAgainButton);
                }
                else 
                {
                    Debug.LogWarning("Unsupported gameobject name: " + notCollectedObjectName);
                }
            }
        }
        else
        {
            //DOJO
            if(GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.DOJO)
            {
                // Returning here means a DOJO scene's name is never parsed below.
                popup.ShowLoseWindow(string.Empty, true, true);
                return;
            }

            // This assumes scene names hold a two-digit module number at characters 1 and 2; any
            // other name makes int.Parse throw.
            int moduleNumber = int.Parse(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Substring(1,2));
            //ABC
            if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.ABC && moduleNumber == 2)
            {
                // Only ABC module 2 and HOME module 7 get a specific position message.
                popup.ShowLoseWindow(ScriptLocalization.Popup_Lose_WinConditions.NeedGoToDestinationTiles,true,true);
            }
            //HOME
            else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.HOME && moduleNumber == 7)
            {
                popup.ShowLoseWindow(ScriptLocalization.Popup_Lose_WinConditions.NeedGoToTheEndOfTheRoadHOME, true, true);
            }
            //LAB
            else if (GameConfigManager.instance.GameConfig.GameVersion == GameConfig.GameVersions.LABYRINTH)
            {
                //nothing
            }
            else
            {
                // Any other version or module logs a warning and shows a lose window with an empty
                // title, while LABYRINTH shows no popup at all on a position failure.
                Debug.LogWarning("Unsupported lose condition!");
                popup.ShowLoseWindow(string.Empty, true, true);
            }
        }
    }

    /// <summary>
    /// Compares the exact float x and y of the player with each target; z is ignored and there is
    /// no tolerance, so the player must sit exactly on a target's coordinates.
    /// </summary>
    bool checkPosition()
    {
        if (checkPositionFlag)
        {
            Vector3 playerPosition = player.gameObject.transform.position;

            for(int i=0;i < positions.Count;i++)
            {
                if (playerPosition.x == positions[i].transform.position.x)
                {
                    if (playerPosition.y == positions[i].transform.position.y)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        else
        {
            return true;
        }
    }

    bool checkObjects()
    {
        if (checkObjectsFlag)
        {    
            foreach (GameObject item in objects)
            {
                // Stops at the first object not yet checked or picked and remembers its name for
                // the lose message.
                if (!item.gameObject.GetComponent<RaycastInteraction>().isCheckedOrPicked)
                {
                    notCollectedObjectName = item.name;
                    return false;
                }
            }
            return true;
        }
        else
            return true;
    }

    /// <summary>
    /// Counts block kinds in the translated program, with called functions expanded, against the
    /// required numbers. Each counter starts at its requirement and drops by one per use, and a
    /// requirement is met once its counter is 0 or less. Example: requiredLoops 2, reqRepeat 1,
    /// reqWhile 0 with one REPEAT and one REPEAT_WHILE leave loops 0, repeat 0 and while -1, all
    /// met.
    /// </summary>
    private bool checkRequiredMarkers()
    {
        List<int> markers = new List<int>();
        // With no translator or program the list stays empty, so only requirements of zero are
        // met.
        if (Translator.instance != null && Translator.instance.Program != null) {
            Add2DArrayToMarkersList(markers, Translator.instance.Program);
        }

        int notUsedRequiredVariables = requiredVariables;
        int notUsedRequiredLoops = requiredLoops;

        int notUsedRequiredWhile = reqWhile;
        int notUsedRequiredRepeat = reqRepeat;
        int notUsedRequiredIf = reqIf;
        int notUsedRequiredElseIf = reqElseIf;
        int notUsedRequiredElse = reqElse;

        int notUsedRequiredFunctions = requiredFunctions;

        int variableXCount = 0;
        int variableYCount = 0;
        int functionACount = 0;
        int functionBCount = 0;
        int functionCCount = 0;

        for (int i = 0; i < markers.Count; i++)
        {
            int markerId = markers[i];

            // The else-if chain gives each marker one kind at most; markers of other types are
            // ignored.
            if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.VARIABLE_X.ToString()))
            {
                variableXCount++;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.VARIABLE_Y.ToString()))
            {
                variableYCount++;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.REPEAT_WHILE.ToString()))
            {
                notUsedRequiredWhile--;
                notUsedRequiredLoops--;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.REPEAT.ToString()))
            {
                notUsedRequiredRepeat--;
                notUsedRequiredLoops--;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.IF.ToString()))
            {
                notUsedRequiredIf--;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.ELSE_IF.ToString()))
            {
                notUsedRequiredElseIf--;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.ELSE.ToString()))
            {
                notUsedRequiredElse--;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.FUNCTION_A.ToString()))
            {
                functionACount++;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.FUNCTION_B.ToString()))
            {
                functionBCount++;
            }
            else if (blocksManager.isBlockTypeOf(markerId, BlockLocalizeConfig.Blocks.FUNCTION_C.ToString()))
            {
                functionCCount++;
            }
        }

        // Variables and functions count distinct kinds, not uses: three X variables and no Y lower
        // the requirement by one.
        if(variableXCount > 0)
        {
            notUsedRequiredVariables--;
        }
        if (variableYCount > 0)
        {
            notUsedRequiredVariables--;
        }
        if(functionACount > 0)
        {
            notUsedRequiredFunctions--;

        }
        if (functionBCount > 0)
        {
            notUsedRequiredFunctions--;

        }
        if (functionCCount > 0)
        {
            notUsedRequiredFunctions--;
        }

        // Cleared first so text from an earlier failed check never carries into this one.
        markersErrorInfo = string.Empty;
        if (notUsedRequiredVariables <= 0 && notUsedRequiredLoops <= 0 && notUsedRequiredWhile <= 0 &&
            notUsedRequiredRepeat <= 0 && notUsedRequiredIf <= 0 && notUsedRequiredElseIf <= 0 && 
            notUsedRequiredElse <= 0 && notUsedRequiredFunctions <= 0)
        {
            return true;
        }

        // Each unmet requirement adds one localized fragment, joined by commas, with the full
        // required count rather than the shortfall; the popup inserts the result into its message.
        if (notUsedRequiredVariables > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.Variable)
                                .Replace("{count}", requiredVariables.ToString());
        }
        if (notUsedRequiredLoops > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks.Loop)
                                .Replace("{count}", requiredLoops.ToString());
        }
        if (notUsedRequiredWhile > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.RepeatUntil)
                                .Replace("{count}", reqWhile.ToString());
        }
        if (notUsedRequiredRepeat > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.Repeat)
                                .Replace("{count}", reqRepeat.ToString());
        }
        if (notUsedRequiredIf > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.If)
                                .Replace("{count}", reqIf.ToString());
        }
        if (notUsedRequiredElseIf > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.ElseIf)
                                .Replace("{count}", reqElseIf.ToString());
        }
        if (notUsedRequiredElse > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks_Title.Else)
                                .Replace("{count}", reqElse.ToString());
        }
        if (notUsedRequiredFunctions > 0)
        {
            markersErrorInfo += (markersErrorInfo != string.Empty ? ", " : string.Empty) +
                                ScriptLocalization.Popup_Win.NeedUseRequiredMarkers2BlocksPart
                                .Replace("{blockName}", ScriptLocalization.Blocks.Function)
                                .Replace("{count}", requiredFunctions.ToString());
        }

        return false;
    }

    /// <summary>
    /// Appends markers row by row and recurses into a called function's body right after its call
    /// block, so the body is counted as if written inline; the marker naming the function is still
    /// added on the next step. Nested calls recurse the same way.
    /// </summary>
    private void Add2DArrayToMarkersList(List<int> markers, int[][] markersStrings)
    {
        // A null array adds nothing, which ends that branch of the expansion.
        if (markersStrings == null) return;

        for (int i = 0; i < markersStrings.Length; i++)
        {
            for (int j = 0; j < markersStrings[i].Length; j++)
            {
                markers.Add(markersStrings[i][j]);

                if (blocksManager.isBlockTypeOf(markersStrings[i][j], BlockLocalizeConfig.Blocks.CALL_FUNCTION.ToString()))
                {
                    // The marker after a call block is taken as the function's name. A function
                    // already being expanded on the current call path is not expanded again.
                    int functionMarkerId = markersStrings[i][j+1];
                    if (expandingFunctionIds.Add(functionMarkerId))
                    {
                        try
                        {
                            Add2DArrayToMarkersList(markers, commandList.getFunction(CommandList.getMarkerStringById(functionMarkerId)));
                        }
                        finally
                        {
                            // The finally removes the id even if the expansion throws, so no id is
                            // left to block a later check.
                            expandingFunctionIds.Remove(functionMarkerId);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws a red wire sphere of radius 0.5 at each target position in the Scene view.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        for(int i=0;i<positions.Count;i++)
        {
            Gizmos.DrawWireSphere(positions[i].transform.position, 0.5f);
        }
    }
}
