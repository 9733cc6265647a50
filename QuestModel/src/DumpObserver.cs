/*
 * Reacts to a lever switch by toggling the Conveyor on this object.
 */
using UnityEngine;

public class DumpObserver : Observer {
	public override void MakeAction()
    {
        GetComponent<Conveyor>().SwitchState();	
	}
}
