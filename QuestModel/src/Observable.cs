/*
 * Forwards a lever switch to each listed Observer, calling MakeAction in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class Observable : MonoBehaviour {

	public List<Observer> observers;

	public void SwitchLever()
    {
		foreach(Observer observer in observers)
        {
			observer.MakeAction();
        }
    }	  	
}
