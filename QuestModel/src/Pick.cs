/*
 * Picks up everything pickable under the character's own tile and moves it into the inventory.
 * CanExecute casts one ray through the tile and fills pickableObjects. Execute relies on that
 * list, so CanExecute must run first, as OrderController does. A wooden log is left out whenever
 * the same ray also hits water.
 */
using UnityEngine;
using System.Collections.Generic;
using BlocksGrammarTranslator;

public class Pick : OrderComponent
{
    private Scottie character;
    private List<RaycastInteraction> pickableObjects = new List<RaycastInteraction>();
    RaycastHit2D[] hits;

    // Use this for initialization
    void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    public override bool CanExecute(Orders? parameter)
    {
		// The list is cleared on each check so objects from an earlier check are not picked again.
		pickableObjects.Clear();
		hits = getRaycastHits();
		// This first pass only looks for water, so the log rule in the second pass does not depend
		// on the order of the hits.
		bool existWater = false;
		for (int i = 0; i < hits.Length; i++)
		{
			RaycastHit2D hit = hits[i];
			RaycastInteraction raycast = hit.collider.GetComponent<RaycastInteraction>();
            if (raycast != null && raycast.isWater)
                existWater = true;
		}
        bool result = false;
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction raycast = hit.collider.GetComponent<RaycastInteraction>(); 
            if (raycast != null && raycast.isPickable)
            {
                // For example, a log over water is skipped, while a log on dry ground or any other
                // pickable object is added.
                if ((raycast.gameObject.tag != "ObjectWoodenLog") || !existWater)
                {
                    pickableObjects.Add(raycast);
                    result = true;
                }
            }
        }
        return result;
    }

    public override bool CheckType (Orders? order)
	{
		if (order == Orders.PICK)
			return true;
		else
			return false;
	}

    public override void Execute(Orders? parameter)
    {
        foreach (RaycastInteraction raycast in pickableObjects)
        {
            raycast.Pick();
            character.inventory.Add(raycast.gameObject);
        }
        GameObject objectsPanelObject = GameObject.FindGameObjectWithTag("ObjectsPanel");
        if (objectsPanelObject != null)
        {
            ObjectsPanel objectsPanel = objectsPanelObject.GetComponent<ObjectsPanel>();
            objectsPanel.RefreshInventoryPanel();
        }

        character.GetComponent<Animator>().SetTrigger("activate");

        // The next order is scheduled one second later, after the activate animation is triggered.
        ExecuteNextOrderAfterDelay(1f);
    }

	RaycastHit2D[] getRaycastHits ()
	{
		// The origin sits at z = -10 and the ray points toward +z, so it passes through every 2D
		// collider at the character's x and y.
		Vector3 origin = new Vector3 (character.transform.position.x, character.transform.position.y , -10f);
		Vector3 direction = new Vector3 (0, 0, 1);
		return Physics2D.RaycastAll (origin, direction);
    }
}
