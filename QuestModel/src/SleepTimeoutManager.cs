/*
 * Keeps the device screen from sleeping once this object wakes.
 */
using UnityEngine;

public class SleepTimeoutManager : MonoBehaviour 
{
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
