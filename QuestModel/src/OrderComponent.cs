/*
 * Base class for order handlers. Subclasses say which Orders they accept, whether they can run now
 * and how to run. The helpers route back through the shared commander to go on to the next order
 * or show an error, and the delayed helpers run the commander's coroutines on this component.
 */
using BlocksGrammarTranslator;
using UnityEngine;

public abstract class OrderComponent : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before any helper runs, because every helper calls through it.
    /// </summary>
    [HideInInspector]
    public Commander commander;

    public abstract bool CheckType(Orders? order);
    public abstract bool CanExecute(Orders? parameter);
    public abstract void Execute(Orders? parameter);

    protected void ExecuteNextOrder()
    {
        commander.ExecuteOrder();
    }

    protected void ExecuteNextOrderAfterDelay(float delay)
    {
        StartCoroutine(commander.ExecuteOrderAfterDelay(delay));
    }

    protected void ShowPopupError(string text)
    {
        commander.ShowPopupError(text);
    }
    
    protected void ShowPopupErrorAfterDelay(string text, float delay)
    {
        StartCoroutine(commander.ShowPopupErrorAfterDelay(text, delay));
    }
}
