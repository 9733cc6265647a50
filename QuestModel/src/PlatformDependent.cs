using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Disables the object at start on any platform not in the list. An empty list hides it everywhere.
/// </summary>
public class PlatformDependent : MonoBehaviour
{
    public List<RuntimePlatform> platforms;

    // Start is called before the first frame update
    void Start()
    {
        if (!platforms.Contains(Application.platform))
        {
            gameObject.SetActive(false);
        }
    }
}
