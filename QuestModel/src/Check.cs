/*
 * Answers yes/no queries about the grid around a character. CheckType accepts one of seven query
 * orders and remembers it. Execute then runs that query, passes the boolean to the Translator
 * singleton and continues with ExecuteNextOrder. Each query casts a ray along +z through either
 * the character's own cell or the neighbouring cell chosen by the direction parameter, and reads
 * the RaycastInteraction flags on whatever it hits. The stored order links the two calls, so
 * CheckType must succeed before Execute.
 */
using UnityEngine;
using BlocksGrammarTranslator;

public class Check : OrderComponent
{
    /// <summary>
    /// The query accepted by the last successful CheckType; a rejected order leaves the previous
    /// value in place.
    /// </summary>
    private Orders? order;
    private Scottie character;

    private void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
        // Queries have no precondition, so every parameter is accepted.
        return true;
    }

    public override bool CheckType(Orders? order)
    {
        if (order == Orders.IS_EMPTY ||
            order == Orders.IS_OBSTACLE ||
            order == Orders.IS_PICKABLE ||
            order == Orders.IS_ACTIONABLE ||
            order == Orders.ENVELOPE_A ||
            order == Orders.ENVELOPE_B ||
            order == Orders.HILL)
        {
            this.order = order;
            return true;
        }

        return false;
    }

    public override void Execute(Orders? parameter)
    {
        // If order holds none of the seven queries, no response is set, but the next order still
        // runs.
        switch (order)
        {
            case Orders.IS_EMPTY:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsEmpty(parameter));
                break;
            case Orders.IS_OBSTACLE:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsObstacle(parameter));
                break;
            case Orders.IS_PICKABLE:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsPickableObject(parameter));
                break;
            case Orders.IS_ACTIONABLE:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsActionable(parameter));
                break;
            case Orders.ENVELOPE_A:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsEnvelopeA(parameter));
                break;
            case Orders.ENVELOPE_B:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsEnvelopeB(parameter));
                break;
            case Orders.HILL:
                AlvaLor.Singleton<Translator>.instance.SetResponse(CheckIsHill(parameter));
                break;
        }

        ExecuteNextOrder();
    }

    private bool CheckIsEmpty(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        // Any collider at all makes the cell non-empty, whether or not it has a
        // RaycastInteraction.
        if (hits.Length == 0)
        {
            return true;
        }

        return false;
    }

    private bool CheckIsObstacle(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            // Colliders without a RaycastInteraction are skipped, and a single matching hit is
            // enough for true. The other flag checks below follow the same pattern with a
            // different flag.
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isObstacle)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIsPickableObject(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isPickable)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIsActionable(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isActionable)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIsEnvelopeA(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isEnvelopeA)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIsEnvelopeB(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isEnvelopeB)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckIsHill(Orders? parameter)
    {
        RaycastHit2D[] hits = getRaycastHits(parameter);

        foreach (RaycastHit2D hit in hits)
        {
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null && raycastInteraction.isHill)
            {
                return true;
            }
        }

        return false;
    }

    private RaycastHit2D[] getRaycastHits(Orders? parameter)
    {
        // Starts the ray in front of the scene at z -10 and points it along +z, so RaycastAll
        // returns every 2D collider lying under that x,y point.
        Vector3 origin = new Vector3(transform.position.x, transform.position.y, -10f);
        Vector3 direction = new Vector3(0f, 0f, 1f);

        // HERE keeps the ray on the character's own cell; any other parameter moves it one unit to
        // a neighbouring cell.
        if (parameter != Orders.HERE)
        {
            int newDirection = (int)character.direction;
            // Adds the parameter's offset to the facing, and mod 4 maps the sum to 0 up, 1 right,
            // 2 down, 3 left in world axes. For facing 3 and offset 2, 5 % 4 is 1, so the ray
            // moves one unit along +x. A negative sum gives a negative remainder in C#, which
            // matches no case and leaves the ray on the character's own cell.
            newDirection += Utils.OrderDirectionParameterToInt[parameter];

            switch (newDirection % 4)
            {
                case 0:
                    origin.y += 1;
                    break;
                case 1:
                    origin.x += 1;
                    break;
                case 2:
                    origin.y -= 1;
                    break;
                case 3:
                    origin.x -= 1;
                    break;
            }
        }

        return Physics2D.RaycastAll(origin, direction);
    }
}
