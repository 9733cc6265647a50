/*
 * A dialog that Show activates. Each wired button hides it and then fires its own event, so on a
 * click onHide runs before onAccept or onCancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using I2.Loc;

public class ConfirmationDialogBox : MonoBehaviour
{
    [SerializeField]
    protected Button acceptButton = null;
    [SerializeField]
    protected Button cancelButton = null;

    public UnityEvent onHide = null;
    public UnityEvent onAccept = null;
    public UnityEvent onCancel = null;

    /// <summary>
    /// Either button may be left unassigned. A missing one just gets no listener, and Show and Hide
    /// still work from code.
    /// </summary>
    private void Awake()
    {
        if (acceptButton != null)
        {
            acceptButton.onClick.AddListener(() =>
            {
                Hide();
                onAccept.Invoke();
            });
        }

        if (cancelButton != null)
        {
            cancelButton.onClick.AddListener(() =>
            {
                Hide();
                onCancel.Invoke();
            });
        }
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        onHide.Invoke();
    }
}
