/*
 * Activates the actionable objects on the tiles next to the character, leaving out one offset
 * chosen by the character's facing value. CanExecute casts a ray through each remaining neighbour
 * tile and stores every actionable hit. Execute calls Use on each stored object and schedules the
 * next order one second later.
 */
using UnityEngine;
using System.Collections.Generic;
using BlocksGrammarTranslator;

public class Use : OrderComponent
{
    private Scottie character;
    private List<RaycastInteraction> activableObjects = new List<RaycastInteraction>();
    RaycastHit2D[] hits;
    /// <summary>
    /// Each offset's index is compared with the character's direction value in CanExecute, and the
    /// offset whose index equals it is skipped.
    /// </summary>
    Vector3[] directions = new Vector3[] { new Vector3 (0,-1,0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0),new Vector3(1,0,0) };

    // Use this for initialization
    void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
        bool result = false;
        // A new list is made on each check, so results from an earlier check are dropped.
        activableObjects = new List<RaycastInteraction>();
        // This local list hides the field of the same name; for example, with direction value 2,
        // offsets 0, 1 and 3 are checked.
        List<Vector3> directions = new List<Vector3>();
        for (int i = 0; i < this.directions.Length; i++)
        {
            if ((int)character.direction != i)
            {
                directions.Add(this.directions[i]); 
            }
        }

        for (int i = 0; i < directions.Count; i++)
        {
            hits = getRaycastHits(directions[i]);
            for (int j = 0; j < hits.Length; j++)
            {
                RaycastHit2D hit = hits[j];
                RaycastInteraction raycast = hit.collider.GetComponent<RaycastInteraction>();
                if (raycast != null && raycast.isActionable)
                {
                    activableObjects.Add(raycast);
                    result = true;
                }
            }

        }

        return result;
    }

    public override bool CheckType(Orders? order)
    {
        if (order == Orders.USE)
            return true;
        else
            return false;
    }

    public override void Execute(Orders? parameter)
    {
        foreach (RaycastInteraction raycast in activableObjects)
        {
            raycast.Use();
        }
        ExecuteNextOrderAfterDelay(1f);
    }

    RaycastHit2D[] getRaycastHits(Vector3 direction)
    {
        // The origin is one tile over from the character at z = -10, and the ray runs along +z
        // through that tile.
        Vector3 origin = new Vector3(character.transform.position.x + direction.x, character.transform.position.y + direction.y, -10f);
        Vector3 normalAxis = new Vector3(0, 0, 1);
        return Physics2D.RaycastAll(origin, normalAxis);
    }
}
