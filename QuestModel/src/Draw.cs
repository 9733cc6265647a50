/*
 * Toggles the drawing flag on each DRAW order, which can always run, and then passes control
 * straight back to the commander.
 */
using BlocksGrammarTranslator;
using UnityEngine;

public class Draw : OrderComponent
{
    public bool isDrawing;
    
    public override bool CanExecute(Orders? parameter)
    {
        return true;
    }

    public override bool CheckType(Orders? order)
    {
        return order == Orders.DRAW;
    }

    public override void Execute(Orders? parameter)
    {
        isDrawing = !isDrawing;
        ExecuteNextOrder();
    }
}
