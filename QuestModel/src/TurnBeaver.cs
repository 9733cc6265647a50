/*
 * Turns the beaver a quarter turn right or left. If Scottie stands at the same spot, within 0.1 on
 * both x and y, Scottie is turned the same way first. As in Turn, CheckType stores the turn and
 * Execute reads it.
 */
using UnityEngine;
using BlocksGrammarTranslator;

public class TurnBeaver : OrderComponent
{
    Orders? order;
    Character character;
    Scottie scottie;

    // Use this for initialization
    void Start()
    {
        character = gameObject.GetComponent<Beaver>();
        // Scottie is looked up by tag only once, at Start.
        scottie = GameObject.FindGameObjectWithTag("Scottie").GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
        return true;
    }

    public override bool CheckType(Orders? order)
    {
        if (order == Orders.TURN_RIGHT || order == Orders.TURN_LEFT)
        {
            this.order = order;
            return true;
        }
        else
            return false;
    }

    public override void Execute(Orders? parameter)
    {

		// A 0.1 tolerance is used instead of exact equality because the positions are floats.
		bool equalsPositions = Mathf.Abs(gameObject.transform.position.x - scottie.transform.position.x) < 0.1f &&
							   Mathf.Abs(gameObject.transform.position.y - scottie.transform.position.y) < 0.1f;
		
		if (equalsPositions)
		{
			int scottieDirection = (int)(scottie.direction);
			// This is the same arithmetic as for the beaver: +1 for right, and +3 (one step back
			// modulo 4) for left.
			scottieDirection += (order == Orders.TURN_RIGHT) ? 1 : 3;
			scottieDirection %= 4;
			scottie.direction = (Utils.Direction)scottieDirection;
            scottie.UpdateSprite();
			scottie.gameObject.GetComponent<Animator>().SetInteger("direction", scottieDirection);
		}
		
		
        int direction = (int)(character.direction);
        direction += (order == Orders.TURN_RIGHT) ? 1 : 3;
        direction %= 4;
        character.direction = (Utils.Direction)direction;
        gameObject.GetComponent<Animator>().SetInteger("direction", (int)character.direction);
        ((Beaver)character).UpdateSprite();
        ExecuteNextOrderAfterDelay(1f);
    }
}
