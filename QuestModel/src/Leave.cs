/*
 * Carries out LEAVE orders by putting down the last leavable item in the character's inventory.
 * CanExecute collects the leavable items and probes the tiles the last one would cover. A wooden
 * log needs those tiles empty, a seedling needs an actionable object among them, and any other tag
 * is logged and refused. Execute calls the item's own Leave, removes it from the inventory,
 * refreshes the objects panel if one exists, and plays the activate animation. It then schedules
 * the next order after one second. Execute relies on the list CanExecute fills.
 */
using System.Linq;
using BlocksGrammarTranslator;
using UnityEngine;

public class Leave : OrderComponent
{
    private Scottie character;
    private RaycastHit2D[] hits;
    /// <summary>
    /// Rebuilt on each CanExecute. Its last element is what Execute drops.
    /// </summary>
    private System.Collections.Generic.List<RaycastInteraction> leavableObjects = new System.Collections.Generic.List<RaycastInteraction>();

    void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
        leavableObjects.Clear();
        bool hasLeavableObjects = false;
        foreach (GameObject obj in character.inventory)
        {
            RaycastInteraction interaction = obj.GetComponent<RaycastInteraction>();
            if (interaction != null && interaction.isLeavable)
            {
                leavableObjects.Add(interaction);
                hasLeavableObjects = true;
            }
        }
        

        bool hasFreeField = false;
        if (hasLeavableObjects)
        {
            // Only the leavable item that comes last in inventory order is checked and later left.
            var lastLeavableObject = leavableObjects[leavableObjects.Count - 1];
            GameObject go = lastLeavableObject.gameObject;
            RaycastHit2D[] hits = getRaycastHits(parameter, go, lastLeavableObject.objectSize);
            if (go.tag == "ObjectWoodenLog" && hits.Length == 0)
            {
                hasFreeField = true;
            }
            else if (go.tag == "ObjectSeedling")
            {
                // A seedling needs at least one actionable object among the hits. The first one
                // found is enough.
                for (int i = 0; i < hits.Length; i++)
                {
                    RaycastHit2D hit = hits[i];
                    RaycastInteraction interaction = hit.collider.GetComponent<RaycastInteraction>();
                    if (interaction != null && interaction.isActionable)
                    {
                        hasFreeField = true;
                        break;
                    }
                }
            }
            else 
            {
                // Other tags leave hasFreeField false, so the order is refused.
                Debug.Log("Leave can execute: " + go.gameObject.name + " " + hits.Length);
            }
        }

        return hasLeavableObjects && hasFreeField;
    }

    public override bool CheckType(Orders? order)
    {
        return order == Orders.LEAVE;
    }

    public override void Execute(Orders? parameter)
    {
        // Uses the list from the latest CanExecute, so the inventory must not change between the
        // two calls.
        RaycastInteraction interaction = leavableObjects[leavableObjects.Count - 1];
        interaction.Leave(character, parameter);

        // The item is removed after its own Leave has run, and then the panel is refreshed to show
        // the smaller inventory.
        character.inventory.Remove(interaction.gameObject);
        GameObject panel = GameObject.FindGameObjectWithTag("ObjectsPanel");
        if (panel != null)
        {
            panel.GetComponent<ObjectsPanel>().RefreshInventoryPanel();
        }

        GetComponent<Animator>().SetTrigger("activate");

        ExecuteNextOrderAfterDelay(1f);
    }

    /// <summary>
    /// For size 1, probes one tile: the character's own tile for HERE, otherwise the neighbour in
    /// the rotated direction. The facing value plus the parameter's table value is taken mod 4,
    /// where 0 steps +y, 1 steps +x, 2 steps -y and 3 steps -x. For example, a facing value of 1
    /// plus a table value of 1 gives 2, which probes one tile down.
    /// </summary>
    RaycastHit2D[] getRaycastHits(Orders? parameter, GameObject obj, int objectSize)
    {
        Vector3 from = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 to = new Vector3(0, 0, 1);

        if (objectSize == 1)
        {
            if (parameter != Orders.HERE)
            {
                
                int rotateDirection = (int) character.direction;
                rotateDirection += Utils.OrderDirectionParameterToInt[parameter];
                switch (rotateDirection % 4)
                {
                    case 0:
                        from.y += objectSize;
                        break;
                    case 1:
                        from.x += objectSize;
                        break;
                    case 2:
                        from.y -= objectSize;
                        break;
                    case 3:
                        from.x -= objectSize;
                        break;
                }
            }
            
            return Physics2D.RaycastAll(from, to);
        }
        else if (objectSize == 3)
        {
            // A log reaches two tiles out instead of three, so it covers the character's tile and
            // the tile two steps away.
            if (obj.tag == "ObjectWoodenLog")
            {
                objectSize -= 1;
            }

            RaycastHit2D[] first, second;

            // Outside HERE, one ray is cast at the character's own tile and one at the offset
            // tile. For example, a log with a rotation sum of 1 at (0,0) probes (0,0) and (2,0).
            if (parameter != Orders.HERE)
            {
                first = Physics2D.RaycastAll(from, to);
                int rotateDirection = (int) character.direction;
                rotateDirection += Utils.OrderDirectionParameterToInt[parameter];
                switch (rotateDirection % 4)
                {
                    case 0:
                        from.y += objectSize;
                        break;
                    case 1:
                        from.x += objectSize;
                        break;
                    case 2:
                        from.y -= objectSize;
                        break;
                    case 3:
                        from.x -= objectSize;
                        break;
                }
                second = Physics2D.RaycastAll(from, to);
            }
            else
            {
                // For HERE, the item is centred on the character, so the rays go one tile ahead of
                // and one tile behind its facing, not its own tile.
                Vector3 from2 = from;
                switch (character.direction)
                {
                    case Utils.Direction.North:
                        from.y += 1;
                        from2.y -= 1;
                        break;
                    case Utils.Direction.East:
                        from.x += 1;
                        from2.x -= 1;
                        break;
                    case Utils.Direction.South:
                        from.y -= 1;
                        from2.y += 1;
                        break;
                    case Utils.Direction.West:
                        from.x -= 1;
                        from2.x += 1;
                        break;
                }
                first = Physics2D.RaycastAll(from, to);
                second = Physics2D.RaycastAll(from2, to);
            }
            // Hits from both rays are joined into one array, so a collider seen by both rays
            // appears twice.
            return first.Concat(second).ToArray();
        } else
        {
            // Any other size logs an error and returns null.
            Debug.LogError("Can only leave objects with size 1 or 3.");
            return null;
        }
    }
}
