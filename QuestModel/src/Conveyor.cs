/*
 * Moves a character one grid unit in a fixed direction as a timed slide. A caller first asks
 * CanMoveCharacter, which remembers the character and probes the next tile, then calls
 * MoveCharacter, which sets the start and end points and arms Update. Update moves the position a
 * little each frame. Once the time is up and the commander found by the Awake coroutine is not
 * paused, it snaps to the target, runs the character's interactions on its new tile and syncs the
 * quest model. The direction also sets the sprite's rotation in the editor, and isEnabled drives
 * the animator's "IsOn" flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Conveyor : MonoBehaviour
{
    public float animationTime = 2f;
    /// <summary>
    /// Starts past any animationTime. MoveCharacter resets it to zero before each slide.
    /// </summary>
    private float elapsedTime = float.MaxValue;
    private Vector2 startPosition;
    private Vector2 endPosition;
    private bool isMoving = false;

    private Scottie character;
    public Utils.Direction direction;
    /// <summary>
    /// Set by CanMoveCharacter and used and cleared by MoveCharacter, so the two calls must come in
    /// that order for the same character.
    /// </summary>
    private bool moveOnBeaver;
    private Beaver beaverToSink;

    public bool isEnabled;

    private Commander commander;

    private void Awake()
    {
        StartCoroutine(getCommander());
    }

    /// <summary>
    /// Polls once per frame for the object tagged "Commander". On the frame it is found, the lambda
    /// still returns false, so the wait ends on the next frame at the earliest.
    /// </summary>
    private IEnumerator getCommander()
    {
        yield return new WaitUntil(() =>
        {
            if (commander == null)
            {
                GameObject commanderObject = GameObject.FindGameObjectWithTag("Commander");
                if (commanderObject != null)
                {
                    commander = commanderObject.GetComponent<Commander>();
                }

                return false;
            }

            return true;
        });
    }

    /// <summary>
    /// East is the zero rotation, and each further direction adds 90 degrees about z: North 90,
    /// West 180, South 270. UpdateState then syncs the animator with isEnabled.
    /// </summary>
    void OnValidate()
    {
        switch (direction)
        {
            case Utils.Direction.North:
                transform.localEulerAngles = new Vector3(0, 0, 90);
                break;
            case Utils.Direction.East:
                transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case Utils.Direction.South:
                transform.localEulerAngles = new Vector3(0, 0, 270);
                break;
            case Utils.Direction.West:
                transform.localEulerAngles = new Vector3(0, 0, 180);
                break;
        }
        
        UpdateState();
    }
    
    /// <summary>
    /// Looks up the Animator on every call, so this object needs one.
    /// </summary>
    void UpdateState()
    {
        Animator animator = gameObject.GetComponent<Animator>();
        animator.SetBool("IsOn", isEnabled);
    }

    public void SwitchState()
    {
        isEnabled = !isEnabled;
        UpdateState();
    }

    void Update()
    {
        if (isMoving)
        {
            // The fraction is elapsedTime / animationTime. With animationTime 2, after 0.5 s the
            // character is a quarter of the way there. elapsedTime grows after this check, so the
            // first frame shows the start point.
            if (elapsedTime < animationTime)
            {
                character.gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, elapsedTime / animationTime);
            }
            else if (!commander.isPaused)
            {
                character.gameObject.transform.position = endPosition;
                isMoving = false;

                character.GetComponent<OrderController>().isInteracting = false;
                // The ray is in place here, so the interactions act on the tile the character has
                // just reached.
                character.doInteractions(getRaycastHits(true));
                character.GetComponent<QuestMapCharacterTile>().SyncQuestModel();
            }
            elapsedTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Stores the character as a side effect, and MoveCharacter and Update act on it. Returns true
    /// for a tile with no hits, or at the first hit whose RaycastInteraction is passable. That hit
    /// alone decides whether the move lands on a beaver. It returns false if no hit is passable.
    /// </summary>
    public bool CanMoveCharacter(Scottie character)
    {
        this.character = character;

        RaycastHit2D[] hits = getRaycastHits(false);
        
        if (hits.Length == 0)
        {
            return true;
        }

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

    /// <summary>
    /// Unlike Move and Jump, the start is not rounded, so the target is exactly one unit from the
    /// current position. For example, (2.0, 3.0) heading South gives (2.0, 2.0).
    /// </summary>
    public void MoveCharacter()
    {
        startPosition = character.gameObject.transform.position;
        endPosition = startPosition;
        switch (direction)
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

        // Sinks the beaver on the target tile and records that the character now rides it.
        if (moveOnBeaver)
            {
                beaverToSink.GetComponent<Animator>().SetBool("sunk", true);
                character.onBeaver = true;
                character.beaver = beaverToSink;
                moveOnBeaver = false;
            }

        // Zeroing elapsedTime and setting isMoving hands the rest of the slide to Update.
        elapsedTime = 0;
        isMoving = true;
    }

    /// <summary>
    /// Probes the character's own tile when inPlace, otherwise the adjacent tile in the conveyor's
    /// direction. For example, a character at (3,5) on a West conveyor gives a probe at (2,5).
    /// Callers read the hits as the contents of that tile.
    /// </summary>
    RaycastHit2D[] getRaycastHits(bool inPlace)
    {
        Vector3 from = new Vector3(character.transform.position.x, character.transform.position.y, -10);
        Vector3 to = new Vector3(0, 0, 1);

        if (!inPlace)
        {
            switch (direction)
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
        }
        
        return Physics2D.RaycastAll(from, to);
    }
}
