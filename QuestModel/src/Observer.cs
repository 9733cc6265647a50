/*
 * Abstract component whose MakeAction runs whenever an Observable that lists it switches.
 */
using UnityEngine;

public abstract class Observer : MonoBehaviour {
	public abstract void MakeAction();
}
