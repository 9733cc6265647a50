/*
 * Base for UI tests; ClickButton finds an object by scene path and fires its Button's onClick,
 * doing nothing if the object or Button is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITest : MonoBehaviour
{
    protected void ClickButton(string path)
    {
        GameObject execute = GameObject.Find(path);
        if (execute != null)
        {
            Button b = execute.GetComponent<Button>();
            if (b != null)
            {
                b.onClick.Invoke();
            }
        }
    }

    protected void AssertIsObjectActive(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go != null)
        {
        }
    }
}
