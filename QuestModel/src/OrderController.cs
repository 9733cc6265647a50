/*
 * Passes an order to the first OrderComponent on this object whose CheckType accepts it. Init must
 * run first, because it fills the component list, links each component to the commander and caches
 * the animator. If the chosen component cannot execute, move and jump orders trigger a bounce
 * animation and a delayed error popup, other orders show an immediate popup, and a bounce sound
 * plays. If no component accepts the order, the commander shows the cannot-execute error.
 */
using System.Collections.Generic;
using UnityEngine;
using BlocksGrammarTranslator;


public class OrderController : MonoBehaviour
{
	List<OrderComponent> orders;
	Commander commander;
    [HideInInspector]
    public bool isInteracting = false;
    private Animator characterAnimator;

    public void Init()
    {

        commander = GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>();

        // Components are collected once here, so components added to the object later are not in
        // the list.
        orders = new List<OrderComponent>(gameObject.GetComponents<OrderComponent>());
        for (int i = 0; i < orders.Count; i++)
		{
			orders[i].commander = commander;
		}
        characterAnimator = GetComponent<Animator>();
    }

	public void Execute (Orders? parameter, Orders? order)
	{
		for (int i = 0; i < orders.Count; i++)
		{	
			if (orders[i].CheckType(order))
			{
				if (orders[i].CanExecute(parameter))
				{
				    orders [i].Execute (parameter);
                }
				else
                {
					if (order == Orders.FORWARD || order == Orders.BACKWARD || order == Orders.JUMP)
					{
						characterAnimator.SetTrigger("bounce");
						if (order == Orders.JUMP)
							StartCoroutine(commander.ShowPopupErrorAfterDelay (I2.Loc.ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}",I2.Loc.ScriptLocalization.Popup_Lose_Orders.Jump), 1.5f));
						else
							StartCoroutine(commander.ShowPopupErrorAfterDelay (I2.Loc.ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}",I2.Loc.ScriptLocalization.Popup_Lose_Orders.Move), 1.5f));
                    }
					else
						commander.ShowPopupErrorCantExecuteOrder (order);
					AlvaLor.Singleton<GeneralAudio>.instance.PlayBounce();
				}
				// Returning here means only the first accepting component is ever used, whether or
				// not it could execute.
				return;
			}
		}
		commander.ShowPopupErrorCantExecuteOrder (order);
    }
}
