/*
 * Carries out FORWARD and BACKWARD orders by sliding the character one tile over animationTime
 * seconds. CheckType remembers which of the two orders arrived, and getRaycastHits uses it to
 * probe ahead or behind, so CheckType must run before CanExecute. CanExecute detaches the
 * character from a beaver it rides, checks that the target is passable, and notes whether the
 * character will land on a beaver. Execute works out the snapped target, updates the beaver
 * animations, sets the animator's "isMoving" flag and plays a sound. Update slides the character,
 * clears the flag, runs interactions with the stored hits and advances the commander.
 */
using BlocksGrammarTranslator;
using AlvaLor;
using UnityEngine;

public class Move : OrderComponent
{
    public float animationTime = 1;
    private float elapsedTime = float.MaxValue;
    private Orders? order;
    private Vector2 startPosition;
    private Vector2 endPosition;
    private bool isMoving = false;
    /// <summary>
    /// Declared as Character but filled with the Scottie component, which is why the beaver fields
    /// are reached through casts to Scottie.
    /// </summary>
    private Character character;
    private RaycastHit2D[] hits;

    private bool moveOnBeaver;
    private bool moveOutBeaver;
    private Beaver beaverToSink;
    private Beaver beaverToUnsink;

    void Start()
    {
        Debug.Log("start");
        character = gameObject.GetComponent<Scottie>();
    }

    void Update()
    {
        if (isMoving)
        {
            if (elapsedTime < animationTime)
            {
                // A plain linear slide. With animationTime 1 and 0.25 s elapsed, the character is
                // a quarter of the way there.
                character.gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, elapsedTime / animationTime);
            }
            else
            {
                character.gameObject.transform.position = endPosition;
                isMoving = false;

                character.GetComponent<Animator>().SetBool("isMoving", false);
                // Interactions run before the next order is requested, so that order sees the
                // effects of the landing.
                character.doInteractions(hits);
                ExecuteNextOrder();
            }
            elapsedTime += Time.deltaTime;
        }
    }

    public override bool CanExecute(Orders? parameter)
    {
        // Leaving the beaver is recorded here. Execute un-sinks it through beaverToUnsink.
        if (((Scottie)character).onBeaver)
        {
            moveOutBeaver = true;
            beaverToUnsink = ((Scottie)character).beaver;
            ((Scottie)character).onBeaver = false;
            ((Scottie)character).beaver = null;
        }
        hits = getRaycastHits();
        // A tile with no hits counts as free.
        if (hits.Length == 0)
        {
            return true;
        }

        // The first passable hit decides whether the move lands on a beaver. If no hit is
        // passable, the move is refused.
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction interaction = hit.collider.GetComponent<RaycastInteraction>();
            if (interaction != null && interaction.isPassable())
            {
                beaverToSink = interaction.gameObject.GetComponent<Beaver>();
                if (beaverToSink != null)
                {
                    moveOnBeaver = true;
                }
                else
                {
                    moveOnBeaver = false;
                }
                return true;
            }
        }
        
        return false;
    }

    public override bool CheckType(Orders? order)
    {
        if (order == Orders.FORWARD || order == Orders.BACKWARD)
        {
            // The accepted order is kept as state, and later calls use it to choose the direction.
            this.order = order;
            return true;
        }
        return false;
    }

    public override void Execute(Orders? parameter)
    {
        startPosition = character.gameObject.transform.position;
        // Rounding to whole tiles drops fractional offsets, such as a hill landing, before one
        // unit is added.
        endPosition = new Vector2(Mathf.Round(startPosition.x), Mathf.Round(startPosition.y));
        if (order == Orders.FORWARD)
        {
            switch (character.direction)
            {
                case Utils.Direction.North:
                    endPosition.y += 1;
                    break;
                case Utils.Direction.East:
                    endPosition.x += 1;
                    break;
                case Utils.Direction.South:
                    endPosition.y -= 1;
                    break;
                case Utils.Direction.West:
                    endPosition.x -= 1;
                    break;
            }
        }
        else if (order == Orders.BACKWARD)
        {
            switch (character.direction)
            {
                case Utils.Direction.North:
                    endPosition.y -= 1;
                    break;
                case Utils.Direction.East:
                    endPosition.x -= 1;
                    break;
                case Utils.Direction.South:
                    endPosition.y += 1;
                    break;
                case Utils.Direction.West:
                    endPosition.x += 1;
                    break;
            }
        }

        // The old beaver is un-sunk before any new one is sunk, so leaving and entering can happen
        // in the same step.
        if (moveOutBeaver)
        {
            beaverToUnsink.GetComponent<Animator>().SetBool("sunk", false);
            moveOutBeaver = false;
        }

        if (moveOnBeaver)
        {
            beaverToSink.GetComponent<Animator>().SetBool("sunk", true);
            ((Scottie)character).onBeaver = true;
            ((Scottie)character).beaver = beaverToSink;
            moveOnBeaver = false;
        }

        elapsedTime = 0;
        isMoving = true;

        // Update sets this flag back to false when the slide ends.
        GetComponent<Animator>().SetBool("isMoving", true);
        
        Singleton<GeneralAudio>.instance.PlayMoveGrass();
    }

    RaycastHit2D[] getRaycastHits()
    {
        Vector3 from = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 to = new Vector3(0, 0, 1);
        // BACKWARD adds a half turn. A direction value of 3, which this switch steps to -x, plus 2
        // gives 5, and 5 % 4 = 1, so the +x tile behind the character is probed.
        int rotateDirection = (int) character.direction;
        if (order == Orders.BACKWARD)
        {
            rotateDirection += 2;
        }
        switch (rotateDirection % 4)
        {
            case 0:
                from.y += 1;
                break;
            case 1:
                from.x += 1;
                break;
            case 2:
                from.y -= 1;
                break;
            case 3:
                from.x -= 1;
                break;
        }

        return Physics2D.RaycastAll(from, to);
    }
}
