/*
 * Carries out JUMP orders by hopping the character one tile in its facing direction over
 * animationTime seconds. CanExecute probes the target tile. It records whether that tile holds a
 * hill or a beaver, and detaches the character from any beaver it is riding. Execute works out the
 * snapped target, updates the beaver animations, and triggers the jump animation and sound. Update
 * moves the character and, on arrival, runs interactions using the hits kept from CanExecute, then
 * asks the commander for the next order. Execute relies on the flags CanExecute leaves, so
 * CanExecute must run first.
 */
using BlocksGrammarTranslator;
using AlvaLor;
using UnityEngine;

public class Jump : OrderComponent
{
    /// <summary>
    /// Added to the landing y on a hill. It is static, so every Jump instance shares one value.
    /// </summary>
    [HideInInspector] public static float hillOffset = 0.2f;

    public float animationTime = 1;
    private float elapsedTime = float.MaxValue;
    private Vector2 startPosition;
    private Vector2 endPosition;
    private bool isMoving = false;
    private Scottie character;
    /// <summary>
    /// Filled by CanExecute and reused when the jump lands, so interactions see the target tile as
    /// it was probed before the jump.
    /// </summary>
    private RaycastHit2D[] hits;

    private bool jumpOnHill;
    private bool jumpOnBeaver;
    private bool jumpOutBeaver;
    private Beaver beaverToSink;
    private Beaver beaverToUnsink;

    void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    void Update()
    {
        if (isMoving)
        {
            if (elapsedTime < animationTime)
            {
                character.gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, Utils.LinearWithBounds(elapsedTime / animationTime, 0.3f, 0.7f));
            }
            else
            {
                character.gameObject.transform.position = endPosition;
                isMoving = false;

                character.doInteractions(hits);
                ExecuteNextOrder();
            }

            elapsedTime += Time.deltaTime;
        }
    }

    public override bool CanExecute(Orders? parameter)
    {
        // Leaving a beaver is recorded here. Execute later un-sinks it through beaverToUnsink.
        if (character.onBeaver)
        {
            jumpOutBeaver = true;
            beaverToUnsink = character.beaver;
            character.onBeaver = false;
            character.beaver = null;
        }
        hits = getRaycastHits();
        // Reset on every call. jumpOnBeaver, by contrast, is only written when a jumpable hit is
        // found.
        jumpOnHill = false;
        if (hits.Length == 0)
        {
            return true;
        }

        // A hill flag can come from any hit up to and including the first jumpable one. The first
        // jumpable hit ends the scan with true, and if none is jumpable the jump is refused.
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction interaction = hit.collider.GetComponent<RaycastInteraction>();

            if (interaction != null && interaction.isHill)
            {
                jumpOnHill = true;
            }

            if (interaction != null && interaction.isJumpable())
            {
                beaverToSink = interaction.gameObject.GetComponent<Beaver>();
                if (beaverToSink != null)
                {
                    jumpOnBeaver = true;
                }
                else
                {
                    jumpOnBeaver = false;
                }
                return true;
            }
        }
        
        return false;
    }

    public override bool CheckType(Orders? order)
    {
        return order == Orders.JUMP;
    }

    public override void Execute(Orders? parameter)
    {
        startPosition = character.gameObject.transform.position;
        // Rounding drops leftover offsets such as a previous hill landing. From (4, 3.2) facing
        // North, the target is (4, 4), or (4, 4.2) if the next tile is a hill.
        endPosition = new Vector2(Mathf.Round(startPosition.x), Mathf.Round(startPosition.y));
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

        if (jumpOnHill)
        {
            endPosition.y += hillOffset;
        }

        // The beaver left behind is un-sunk before any new beaver is sunk.
        if (jumpOutBeaver)
        {
            beaverToUnsink.GetComponent<Animator>().SetBool("sunk", false);
            jumpOutBeaver = false;
        }

        if (jumpOnBeaver)
        {
            beaverToSink.GetComponent<Animator>().SetBool("sunk", true);
            character.onBeaver = true;
            character.beaver = beaverToSink;
            jumpOnBeaver = false;
        }

        elapsedTime = 0;
        isMoving = true;

        GetComponent<Animator>().SetTrigger("jump");
        
        Singleton<GeneralAudio>.instance.PlayMoveGrass();
    }

    /// <summary>
    /// Probes the tile one unit ahead in the character's facing direction.
    /// </summary>
    RaycastHit2D[] getRaycastHits()
    {
        Vector3 from = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 to = new Vector3(0, 0, 1);
        switch (character.direction)
        {
            case Utils.Direction.North:
                from.y += 1;
                break;
            case Utils.Direction.East:
                from.x += 1;
                break;
            case Utils.Direction.South:
                from.y -= 1;
                break;
            case Utils.Direction.West:
                from.x -= 1;
                break;
        }
        
        return Physics2D.RaycastAll(from, to);
    }
}
