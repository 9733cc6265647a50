/*
 * Turns the character a quarter turn right or left. CheckType stores which turn was asked for and
 * Execute reads it, so CheckType must run before Execute.
 */
using UnityEngine;
using BlocksGrammarTranslator;

public class Turn : OrderComponent
{
    Orders? order;
    Character character;

    // Use this for initialization
    void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
        return true;
    }

    public override bool CheckType (Orders? order)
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
		int direction = (int)(character.direction);
		// Adding 3 modulo 4 is one step back, so from direction 0 a right turn gives 1 and a left
		// turn gives 3.
		direction += (order == Orders.TURN_RIGHT) ? 1 : 3;
		direction %= 4;
		character.direction = (Utils.Direction)direction;
        gameObject.GetComponent<Animator>().SetInteger("direction", (int)character.direction);
        ((Scottie)character).UpdateSprite();
		ExecuteNextOrderAfterDelay(1f);
	}
}
