/*
 * Carries out FORWARD and BACKWARD orders for a beaver by sliding it one tile. It carries the
 * object tagged "Scottie" along when that object stands on the beaver's spot, and pushes a
 * trampoline when one blocks the way. CheckType stores the order, which sets the probe direction.
 * CanExecute refuses a target tile with no hits. Any interaction the beaver cannot pass blocks the
 * move, unless it is a trampoline whose next tile holds only water. Execute chooses the target and
 * the trampoline offset. Update moves the beaver, rider and trampoline together, then snaps the
 * beaver, clears the carry flags, runs interactions and advances the commander.
 */
using BlocksGrammarTranslator;
using UnityEngine;

public class MoveBeaver : OrderComponent
{
    public float animationTime = 1;
    private float elapsedTime = float.MaxValue;
    private Orders? order;
    private Vector2 startPosition;
    private Vector2 endPosition;
    private bool isMoving = false;
    private Character character;
    private Scottie scottie;
    /// <summary>
    /// Decided afresh in each Execute and cleared when the slide ends.
    /// </summary>
    private bool moveScottie;

    private GameObject trampoline;
    private bool moveTrampoline;
    /// <summary>
    /// One unit in the direction of travel, so the trampoline stays one tile ahead of the beaver
    /// while it moves.
    /// </summary>
    private Vector3 trampolineOffset;

    private RaycastHit2D[] hits;

    void Start()
    {
        character = gameObject.GetComponent<Beaver>();
        // Needs an object tagged "Scottie" in the scene when this component starts.
        scottie = GameObject.FindGameObjectWithTag("Scottie").GetComponent<Scottie>();
    }

    void Update()
    {
        if (isMoving)
        {
            if (elapsedTime < animationTime)
            {
                Vector3 newPosition = Vector3.Lerp(startPosition, endPosition, elapsedTime / animationTime);
                character.gameObject.transform.position = newPosition;
                // The rider is placed at exactly the beaver's interpolated position each frame.
                if (moveScottie)
                {
                    scottie.gameObject.transform.position = newPosition;
                }
                
                if (moveTrampoline)
                {
                    trampoline.gameObject.transform.position = character.gameObject.transform.position + trampolineOffset;
                }
            }
            else
            {
                character.gameObject.transform.position = endPosition;
                // Both carry flags are cleared here, so the next move must set them again.
                moveTrampoline = false;
                moveScottie = false;

                isMoving = false;
                character.doInteractions(hits);
                ExecuteNextOrder();
            }

            elapsedTime += Time.deltaTime;
        }
    }

    public override bool CanExecute(Orders? parameter)
    {
        hits = getRaycastHits(false);
        
        // Unlike Move, a target tile with no hits refuses the move.
        if (hits.Length == 0)
        {
            Debug.Log("Beaver can NOT move");
            return false;
        }

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction interaction = hit.collider.GetComponent<RaycastInteraction>();
            // Hits without a RaycastInteraction are skipped. The first interaction the beaver
            // cannot pass decides the outcome: a pushable trampoline allows the move, and anything
            // else refuses it. If every interaction is passable, the move is allowed.
            if (interaction != null && !interaction.isPassableByBeaver())
            {
                if (interaction.isTrampoline && CanMoveTrampoline())
                {
                    trampoline = interaction.gameObject;
                    moveTrampoline = true;
                    return true;
                }
                
                return false;
            }
        }

        return true;
    }

    public override bool CheckType(Orders? order)
    {
        if (order == Orders.FORWARD || order == Orders.BACKWARD)
        {
            this.order = order;
            return true;
        }
        return false;
    }

    public override void Execute(Orders? parameter)
    {
        // Unity's Vector3 == compares approximately and includes z, so the character is carried
        // only when it sits on the beaver's spot.
        if (gameObject.transform.position == scottie.transform.position)
        {
            moveScottie = true;
        }

        startPosition = character.gameObject.transform.position;
        // Rounding to whole tiles removes fractional drift before the one-tile step.
        endPosition = new Vector2(Mathf.Round(startPosition.x), Mathf.Round(startPosition.y));
        if (order == Orders.FORWARD)
        {
            switch (character.direction)
            {
                case Utils.Direction.North:
                    endPosition.y += 1;
                    trampolineOffset = new Vector3(0, 1, 0);
                    break;
                case Utils.Direction.East:
                    endPosition.x += 1;
                    trampolineOffset = new Vector3(1, 0, 0);
                    break;
                case Utils.Direction.South:
                    endPosition.y -= 1;
                    trampolineOffset = new Vector3(0, -1, 0);
                    break;
                case Utils.Direction.West:
                    endPosition.x -= 1;
                    trampolineOffset = new Vector3(-1, 0, 0);
                    break;
            }
        }
        else if (order == Orders.BACKWARD)
        {
            switch (character.direction)
            {
                case Utils.Direction.North:
                    endPosition.y -= 1;
                    trampolineOffset = new Vector3(0, -1, 0);
                    break;
                case Utils.Direction.East:
                    endPosition.x -= 1;
                    trampolineOffset = new Vector3(-1, 0, 0);
                    break;
                case Utils.Direction.South:
                    endPosition.y += 1;
                    trampolineOffset = new Vector3(0, 1, 0);
                    break;
                case Utils.Direction.West:
                    endPosition.x += 1;
                    trampolineOffset = new Vector3(1, 0, 0);
                    break;
            }
        }

        elapsedTime = 0;
        isMoving = true;
    }

    /// <summary>
    /// doubleDistance probes two tiles out instead of one. For example, a beaver at (1,1) with a
    /// rotation sum of 0 probes (1,3) rather than (1,2). A BACKWARD order turns the direction by a
    /// half turn, as in Move.
    /// </summary>
    RaycastHit2D[] getRaycastHits(bool doubleDistance)
    {
        Vector3 from = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 to = new Vector3(0, 0, 1);
        int rotateDirection = (int) character.direction;
        if (order == Orders.BACKWARD)
        {
            rotateDirection += 2;
        }
        switch (rotateDirection % 4)
        {
            case 0:
                from.y += doubleDistance ? 2 : 1;
                break;
            case 1:
                from.x += doubleDistance ? 2 : 1;
                break;
            case 2:
                from.y -= doubleDistance ? 2 : 1;
                break;
            case 3:
                from.x -= doubleDistance ? 2 : 1;
                break;
        }

        return Physics2D.RaycastAll(from, to);
    }

    /// <summary>
    /// A trampoline can be pushed only if the tile two ahead has at least one hit and every
    /// RaycastInteraction there is water. Hits with no RaycastInteraction do not block it.
    /// </summary>
    bool CanMoveTrampoline()
    {
        RaycastHit2D[] features = getRaycastHits(true);
        if (features.Length == 0)
        {
            return false;
        }

        for (int i = 0; i < features.Length; i++)
        {
            RaycastHit2D hit = features[i];
            RaycastInteraction interaction = hit.collider.GetComponent<RaycastInteraction>();

            if (interaction != null && !interaction.isWater)
            {
                return false;
            }
        }

        return true;
    }
}
