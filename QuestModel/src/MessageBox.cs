/*
 * A general dialog box. Show sets the title and message and rebuilds the button row from
 * per-button prefabs, in the order given. A click hides the box, which fires onHide; it then
 * records the result and fires onResult and the matching per-button event. Callers either yield
 * WaitUntilResult and then read GetResult, or listen to the events. Each Show resets the result to
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageBox : MonoBehaviour
{
    public enum MessageBoxButtons
    {
        Abort,
        OK,
        OKCancel,
        RetryCancel,
        YesNo,
        YesNoCancel
    }
    public enum MessageBoxButton
    {
        Abort,
        OK,
        Cancel,
        Retry,
        Yes,
        No
    }

    [System.Serializable]
    public class MessageBoxEvent : UnityEvent<MessageBoxButton> { }

    public List<MessageBoxButton> buttons = null;

    [Header("GUI - references")]
    public Text title = null;
    public Text message = null;
    public GameObject buttonsGroup = null;

    [Header("GUI - buttons prefabs")]
    public Button abortButton = null;
    public Button oKButton = null;
    public Button cancelButton = null;
    public Button retryButton = null;
    public Button yesButton = null;
    public Button noButton = null;

    [Header("Events")]
    public UnityEvent onAbort = null;
    public UnityEvent onOK = null;
    public UnityEvent onCancel = null;
    public UnityEvent onRetry = null;
    public UnityEvent onYes = null;
    public UnityEvent onNo = null;
    public UnityEvent onHide = null;
    public MessageBoxEvent onResult = null;
    protected MessageBoxButton? result = null;

    /// <summary>
    /// Maps each of the six MessageBoxButton values to its prefab. It is filled in Awake, so any
    /// enum value can be instantiated.
    /// </summary>
    protected Dictionary<MessageBoxButton, Button> buttonPrefabs = new Dictionary<MessageBoxButton, Button>();

    private void Awake()
    {
        buttonPrefabs[MessageBoxButton.Abort] = abortButton;
        buttonPrefabs[MessageBoxButton.OK] = oKButton;
        buttonPrefabs[MessageBoxButton.Cancel] = cancelButton;
        buttonPrefabs[MessageBoxButton.Retry] = retryButton;
        buttonPrefabs[MessageBoxButton.Yes] = yesButton;
        buttonPrefabs[MessageBoxButton.No] = noButton;
    }

    public void Show(string title, string message, MessageBoxButtons buttons)
    {
        // Each preset expands to a button list. The values are distinct, so at most one branch
        // runs, and a value outside the enum shows nothing.
        if (buttons == MessageBoxButtons.Abort)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.Abort
            });
        }
        if (buttons == MessageBoxButtons.OK)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.OK
            });
        }
        if (buttons == MessageBoxButtons.OKCancel)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.OK,
                MessageBoxButton.Cancel
            });
        }
        if (buttons == MessageBoxButtons.RetryCancel)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.Retry,
                MessageBoxButton.Cancel
            });
        }
        if (buttons == MessageBoxButtons.YesNo)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.Yes,
                MessageBoxButton.No
            });
        }
        if (buttons == MessageBoxButtons.YesNoCancel)
        {
            Show(title, message, new List<MessageBoxButton>()
            {
                MessageBoxButton.Yes,
                MessageBoxButton.No,
                MessageBoxButton.Cancel
            });
        }
    }

    public void Show(string title, string message, List<MessageBoxButton> buttons)
    {
        this.title.text = title;
        this.message.text = message;
        this.buttons = buttons;
        Show();
    }

    public void Show()
    {
        result = null;
        // Activating before rebuilding ensures Awake has run and buttonPrefabs is filled, even
        // when the instance started inactive.
        gameObject.SetActive(true);
        RecreateButtonsGroup();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        onHide.Invoke();
    }

    public IEnumerator WaitUntilResult()
    {
        // Checks every frame until a button is chosen. If the box is never clicked, the waiting
        // coroutine stays suspended.
        yield return new WaitUntil(() => GetResult() != null);
    }

    public MessageBoxButton? GetResult()
    {
        return result;
    }

    protected void RecreateButtonsGroup()
    {
        // destroy existing
        foreach (Transform existingButton in buttonsGroup.transform)
        {
            // Destroy is deferred to the end of the frame, so the old buttons remain alongside the
            // new ones until then.
            Destroy(existingButton.gameObject);
        }

        // create new
        foreach (var msgButton in buttons)
        {
            // The list order is the on-screen order, and duplicate entries produce duplicate
            // buttons. Each lambda captures its own iteration value of msgButton.
            GameObject button = Instantiate(buttonPrefabs[msgButton], buttonsGroup.transform).gameObject;
            button.GetComponent<Button>().onClick.AddListener(() => {
                OnButtonSelected(msgButton);
            });
        }
    }

    protected void OnButtonSelected(MessageBoxButton button)
    {
        // Hide runs first, so onHide listeners, such as a self-destroy hook, run while result is
        // still unset.
        Hide();
        result = button;
        onResult.Invoke(button);

        // Only one per-button event fires, and it comes after onResult.
        switch(button)
        {
            case MessageBoxButton.Abort: 
                onAbort.Invoke();
                break;
            case MessageBoxButton.OK: 
                onOK.Invoke();
                break;
            case MessageBoxButton.Cancel: 
                onCancel.Invoke();
                break;
            case MessageBoxButton.Retry: 
                onRetry.Invoke();
                break;
            case MessageBoxButton.Yes: 
                onYes.Invoke();
                break;
            case MessageBoxButton.No:
                onNo.Invoke();
                break;
        }
    }
}
