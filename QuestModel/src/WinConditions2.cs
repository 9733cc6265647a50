/*
 * Replaces the condition check with a single FINISH log message.
 */
using UnityEngine;

public class WinConditions2 : WinConditions
{
    public override void checkConditions()
    {
        Debug.Log("FINISH");
    }

    
}
