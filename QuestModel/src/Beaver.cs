/*
 * Sets the beaver's sprite from its facing direction and passes that direction to its Animator.
 * Raycast hits are accepted but cause no action.
 */
using UnityEngine;

public class Beaver : Character
{
    public Sprite FrontTexture;
    public Sprite RightTexture;
    public Sprite BackTexture;
    public Sprite LeftTexture;

    private void Start()
    {
        // Rebind resets the Animator before the direction is set, so the first state is chosen
        // from the current facing. The enum is cast to its int value for the "direction"
        // parameter.
        gameObject.GetComponent<Animator>().Rebind();
        gameObject.GetComponent<Animator>().SetInteger("direction", (int) direction);
    }

    private void OnValidate()
    {
        // OnValidate runs in the editor whenever inspector values change, so the sprite follows
        // edits to direction without entering play mode.
        UpdateSprite();
    }
    
    public void UpdateSprite()
    {
        // A direction outside the four listed cases leaves the current sprite in place.
        switch(direction)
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
            
    }
}
