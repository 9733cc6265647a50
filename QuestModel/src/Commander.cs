/*
 * Runs the translated program one order at a time across Scottie and the beavers. ExecuteOrder
 * only raises a flag. Update consumes that flag on a later frame, once the current character is
 * not interacting and the game is not paused. ExecuteOrderBody then reads the next order from the
 * Translator singleton and either switches character, ends the program, shows an error or hands
 * the order to the current character. The character-switch branches call ExecuteOrder themselves;
 * after a character order, the loop goes on only when something calls ExecuteOrder again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using BlocksGrammarTranslator;
using I2.Loc;

public class Commander : MonoBehaviour
{
    /// <summary>
    /// Index into characters of the one now receiving orders; Init puts Scottie at index 0.
    /// </summary>
    private int currentCharacter = 0;
    /// <summary>
    /// Direction parameter for the next character order. It is kept between orders, so an order not
    /// preceded by a direction or by LEAVE reuses the last one.
    /// </summary>
    private Orders? parameter;

    [HideInInspector]
    public bool isPaused = false;
    [HideInInspector]
    public bool isRunning = false;

    //GUI references
    [Header("GUI references")]
    public GameObject pauseButton;
    public GameObject stopButton;
    public GameObject accelerationButton;
    public GameResultPanelController popup;
    //endGUI refs

    //ExecutionFlow
    private bool executeFlag = false;
    /// <summary>
    /// Set by ShowPopupError; once it is true, every later ExecuteOrder call is ignored.
    /// </summary>
    private bool errorFlag = false;
    //endExecutionFlow

    //Characters
    public List<OrderController> characters = new List<OrderController>();

    //Win conditions event
    public UnityEvent onOrderExecution = new UnityEvent();
    public UnityEvent onShowSummaryRequest = new UnityEvent();

    public void Init()
    {
        // Scottie is added first, so index 0, used by SCOTTIE and EndProgram, refers to it.
        // Beavers follow in the order FindGameObjectsWithTag returns them.
        characters.Add(GameObject.FindGameObjectWithTag("Scottie").GetComponent<Scottie>().GetComponent<OrderController>());
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Beaver");
        foreach (GameObject singleObject in objects)
        {
            characters.Add(singleObject.GetComponent<OrderController>());
        }
    }

    void Update()
    {
        // Clearing the flag before running the body means each ExecuteOrder call runs exactly one
        // body.
        if (executeFlag && !characters[currentCharacter].isInteracting && !isPaused)
        {
            executeFlag = false;
            ExecuteOrderBody();
        }
    }

    public void StartExecutingProgram()
    {
        pauseButton.SetActive(true);
        stopButton.SetActive(true);
        accelerationButton.SetActive(true);
        isRunning = true;
        ExecuteOrder();
    }

    public void ExecuteOrder()
    {
        if(!errorFlag)
        {
            onOrderExecution.Invoke();
            executeFlag = true;
        }
    }

    public IEnumerator ExecuteOrderAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ExecuteOrder();
    }

    private void ExecuteOrderBody()
    {
        Orders? order = AlvaLor.Singleton<Translator>.instance.NextOrder();

        if (order == Orders.FINISH)
        {
            EndProgram();
        }
        else if (order == Orders.SCOTTIE)
        {
            currentCharacter = 0;
            ExecuteOrder();
        }
        else if (order == Orders.BEAVER_1 || order == Orders.BEAVER_2 || order == Orders.BEAVER_3)
        {

            bool areAnyBeavers = false;

            for (int i = 0; i < characters.Count; i++)
            {
                // Beavers are matched by GameObject name, not by list position; if several share a
                // name, the last one wins.
                if (
                    (order == Orders.BEAVER_1 && characters[i].name == "Beaver1") ||
                    (order == Orders.BEAVER_2 && characters[i].name == "Beaver2") ||
                    (order == Orders.BEAVER_3 && characters[i].name == "Beaver3")
                )
                {
                    areAnyBeavers = true;
                    currentCharacter = i;
                }
            }

            if (areAnyBeavers)
            {
                ExecuteOrder();
            }
            else
            {
                ShowPopupError(ScriptLocalization.Popup_Lose.CannotControlBeaver);
            }
        }
        else if (order == Orders.ERROR)
        {
            ShowPopupError(AlvaLor.Singleton<Translator>.instance.getMessageError());
        }
        else
        {
            // A direction order is a prefix: it becomes the parameter, and the order read after it
            // is the one executed. For FRONT followed by a move order, the character receives
            // parameter FRONT and that move.
            if (order == Orders.FRONT || order == Orders.RIGHT || order == Orders.BACK || order == Orders.LEFT || order == Orders.HERE)
            {
                parameter = order;
                order = AlvaLor.Singleton<Translator>.instance.NextOrder();
            }
            else if (order == Orders.LEAVE)
            {
                // After LEAVE, the following order is read as its parameter, while LEAVE itself is
                // what gets executed.
                parameter = AlvaLor.Singleton<Translator>.instance.NextOrder();
            }

            characters[currentCharacter].Execute(parameter, order);
        }
    }

    public void EndProgram()
    {
        isRunning = false;
        // The time scale is reset only outside the all-levels test run.
        if (!TestAllLevels.isTesting)
        {
            FindObjectOfType<AccelerationManager>().ResetTimeScale();
        }
        characters[0].GetComponent<Animator>().SetTrigger("activate");
        AlvaLor.Singleton<GeneralAudio>.instance.PlayFinish();
        // Waits 1.5 seconds so the finish animation can play before win conditions are checked and
        // the summary is requested.
        StartCoroutine(CheckWinCondtionsAfterDelay(1.5f));
    }

    public void ShowPopupError(string text)
    {
        isRunning = false;
        errorFlag = true;
        popup.ShowLoseWindow(text, true, true);
    }

    public IEnumerator ShowPopupErrorAfterDelay(string text, float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowPopupError(text);
    }

    public void ShowPopupErrorCantExecuteOrder(Orders? order)
    {
        isRunning = false;
        if (order == Orders.PICK)
        {
            ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Pick));
        }
        else if (order == Orders.LEAVE)
        {
            ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Leave));
        }
        else if (order == Orders.USE)
        {
            ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Use));
        }
        else if (order == Orders.JUMP)
        {
            ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Jump));
        }
        else
        {
            // Orders without a localized name fall back to the enum member's name.
            ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", order.ToString()));
        }

    }

    public GameObject GetCurrectCharacterObject()
    {
        return characters[currentCharacter].gameObject;
    }

    //Delay for last animation
    private IEnumerator CheckWinCondtionsAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject.FindGameObjectWithTag("WinConditions").GetComponent<WinConditions>().checkConditions();
        onShowSummaryRequest.Invoke();
        yield break;
    }
}
