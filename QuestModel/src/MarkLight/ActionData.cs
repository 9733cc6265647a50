using UnityEngine;
using UnityEngine.Events;

namespace MarkLight
{
    // The data container that corresponds to the data transmitted by the ClickAction event on the view.
	public class ActionData
	{
	}
}
