/*
 * Scottie, the player character: it keeps its sprite in step with its facing, applies every
 * RaycastInteraction it is given, and at start detects whether it stands on a beaver.
 * doInteractions receives raycast hits and reports an error through Commander when drawing over an
 * empty cell.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

/// <summary>
/// Lets Start run in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class Scottie: Character {

    public Sprite FrontTexture;
    public Sprite RightTexture;
    public Sprite BackTexture;
    public Sprite LeftTexture;

    [HideInInspector]
    public bool onBeaver = false;
    [HideInInspector]
    public Beaver beaver = null;
    public List<GameObject> inventory = new List<GameObject>();
    
    private void Start()
    {
		gameObject.GetComponent<Animator>().Rebind();
        // The animator takes the facing as its integer enum value.
        gameObject.GetComponent<Animator>().SetInteger("direction", (int)direction);
        CheckIfStartingOnBeaver();
    }

    private void OnValidate()
    {
        UpdateSprite();
    }

    public void UpdateSprite()
    {
        switch (direction)
        {
            case Utils.Direction.North:
                GetComponent<SpriteRenderer>().sprite = BackTexture;
                break;
            case Utils.Direction.East:
                GetComponent<SpriteRenderer>().sprite = RightTexture;
                break;
            case Utils.Direction.South:
                GetComponent<SpriteRenderer>().sprite = FrontTexture;
                break;
            case Utils.Direction.West:
                GetComponent<SpriteRenderer>().sprite = LeftTexture;
                break;
        }
    }

    public override void doInteractions(RaycastHit2D[] hits)
    {
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction raycastInteraction = hit.collider.GetComponent<RaycastInteraction>();

            if (raycastInteraction != null)
            {
                raycastInteraction.interact(this);
            }
        }

        // An empty cell while drawing ends the program with an error popup; any interactions have
        // already been applied by then.
        if (hits.Length == 0 && GetComponent<Draw>().isDrawing)
        {
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().ShowPopupError(ScriptLocalization.Popup_Lose.CannotDraw);
        }

    }


    private void CheckIfStartingOnBeaver()
    {
        Vector3 origin = new Vector3(transform.position.x, transform.position.y, -10f);
        Vector3 direction = new Vector3(0f, 0f, 1f);

        RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction);

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastInteraction raycastInteraction = hits[i].collider.GetComponent<RaycastInteraction>();
            // beaver is overwritten on each hit, so after the loop it is non-null only when a
            // beaver was found and onBeaver is true.
            beaver = raycastInteraction != null ? raycastInteraction.GetComponent<Beaver>() : null;

            if (raycastInteraction != null && beaver != null)
            {
                onBeaver = true;
                // Marks the beaver as sunk in its animator when the level starts with Scottie
                // standing on it.
                beaver.GetComponent<Animator>().SetBool("sunk", true);
                break;
            }
        }
    }
}
