/*
 * Launches the character one tile in its facing direction with a jump animation, landing on a hill
 * (raised by Jump.hillOffset) or on a beaver that sinks. CanJumpCharacter must be called first: it
 * stores the character and sets jumpOnHill, jumpOnBeaver and beaverToSink from a ray at the target
 * tile, which JumpCharacter then uses. Update moves the character along an eased lerp for
 * animationTime. Once the commander is not paused, it snaps the character to the end, clears
 * isInteracting, runs interactions at the landing tile, deactivates this object and raises
 * onDeactivate. Meanwhile, the trampoline sprite fades out over fadeOutDuration.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine;

public class Trampoline : MonoBehaviour
{
    private Vector2 startPosition;
    private Vector2 endPosition;

    public float animationTime = 1f;
    private float elapsedTime = float.MaxValue;
    private bool isMoving = false;

    private Scottie character;
    private bool jumpOnHill = false;
    private bool jumpOnBeaver = false;
    private Beaver beaverToSink;

    public UnityEvent onDeactivate = new UnityEvent();
    private Commander commander;
    private bool fadeOut = false;
    private float fadeOutElapsedTime = float.MaxValue;
    public float fadeOutDuration = 1f;

    private void Awake()
    {
        // The commander is looked up by polling across frames, since the tagged object may not
        // exist yet at Awake.
        StartCoroutine(getCommander());
    }

    private IEnumerator getCommander()
    {
        // WaitUntil re-runs this lambda every frame. It returns false on the frame it finds the
        // commander and true on the next frame, which ends the coroutine.
        yield return new WaitUntil( () => 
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
            return true ;
        } );
    }

    void Update()
    {

		if (isMoving)
		{
			if (elapsedTime < animationTime)
			{
				// Progress is elapsedTime / animationTime, for example 0.5 halfway through a
				// one-second jump, and Utils.LinearWithBounds reshapes it before the lerp.
				character.gameObject.transform.position = Vector3.Lerp (startPosition, endPosition, Utils.LinearWithBounds(elapsedTime / animationTime, 0.3f, 0.7f));
			}
            else if (!commander.isPaused)
            {
                character.gameObject.transform.position = endPosition;
                isMoving = false;
                character.GetComponent<OrderController>().isInteracting = false;
                // Passing true casts the ray at the landing tile itself rather than one tile
                // ahead.
                character.doInteractions(getRaycastHits(true));
                // Once the object is inactive, Update stops running, so any remaining fade-out
                // frames are not played.
                gameObject.SetActive(false);
                onDeactivate.Invoke();
            }
            elapsedTime += Time.deltaTime;
		}

        if (fadeOut && this.fadeOutElapsedTime < this.fadeOutDuration)
        {
            float alfaColor = Mathf.Lerp(1f, 0f, this.fadeOutElapsedTime / this.fadeOutDuration);
            GetComponentInChildren<SpriteRenderer>().color = new Color(1f, 1f, 1f, alfaColor);
            this.fadeOutElapsedTime += Time.deltaTime;
        }
    }

    public bool CanJumpCharacter(Scottie character)
    {
        this.character = character;
        RaycastHit2D[] hits = getRaycastHits(false);
        // An empty target tile counts as jumpable.
        if (hits.Length == 0)
            return true;
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];
            RaycastInteraction raycast = hit.collider.GetComponent<RaycastInteraction>();
            if (raycast != null && raycast.isHill)
                jumpOnHill = true;
            // The first jumpable hit decides the result. A non-empty tile with no jumpable hit
            // returns false.
            if (raycast != null && raycast.isJumpable())
            {
                beaverToSink = raycast.gameObject.GetComponent<Beaver>();
                if (beaverToSink != null)
                    jumpOnBeaver = true;
                else
                    jumpOnBeaver = false;
                return true;
            }
        }
        return false;
    }

	public void JumpCharacter()
    {
        startPosition = character.gameObject.transform.position;
        // The start is rounded to the grid, so a slightly off position still lands on a whole
        // tile: for example, (2.96, 4.02) facing East ends at (4, 4).
        endPosition = new Vector2 (Mathf.Round (startPosition.x), Mathf.Round (startPosition.y));
        switch (character.direction)
        {
            case Utils.Direction.North:
                endPosition.y ++;
                break;
            case Utils.Direction.East:
                endPosition.x += 1;
                break;
            case Utils.Direction.South:
                endPosition.y --;
                break;
            case Utils.Direction.West:
                endPosition.x -= 1;
                break;
        }

		if (jumpOnHill)
		{
			endPosition.y += Jump.hillOffset;
		}

        if (jumpOnBeaver)
        {
            // The beaver sinks as the jump starts, and the character is marked as riding it.
            beaverToSink.GetComponent<Animator>().SetBool("sunk", true);
            character.onBeaver = true;
            character.beaver = beaverToSink;
            jumpOnBeaver = false;
        }

        elapsedTime = 0f;
        isMoving = true;

        character.GetComponent<Animator>().SetTrigger("jump");

        // The fade restarts from zero on each jump.
        fadeOutElapsedTime = 0f;
        fadeOut = true;
    }

    RaycastHit2D[] getRaycastHits (bool inPlace)
    {
        Vector3 origin = new Vector3(character.transform.position.x, character.transform.position.y, -10f);
        Vector3 direction = new Vector3(0, 0, 1);
        // When not in place, the origin moves one tile in the facing direction; CanJumpCharacter
        // uses this to inspect the target tile.
        if (!inPlace) {
			switch (character.direction)
			{
				case Utils.Direction.North:
					origin.y += 1;
					break;
				case Utils.Direction.East:
					origin.x += 1;
					break;
				case Utils.Direction.South:
					origin.y -= 1;
					break;
				case Utils.Direction.West:
					origin.x -= 1;
					break;
			}
		}
        return Physics2D.RaycastAll(origin, direction);
    }
}
