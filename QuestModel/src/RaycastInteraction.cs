/*
 * Gives a board tile or object its behaviour from inspector flags. Given the character, interact
 * checks a checkpoint, reports drawing off a draw tile, and hands the character to a conveyor,
 * trampoline, teleport or exit, in that order. Pick, Use and Leave carry out pick, toggle and drop
 * orders. Every change to isCheckedOrPicked goes through SetCheckedOrPicked so onStateChanged
 * fires, and collected items are added to or removed from the ObjectsPanel found by tag. Pick
 * hides an object half a second later, and Leave shows it again half a second after moving it.
 */
using System.Collections.Generic;
using BlocksGrammarTranslator;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using AlvaLor;

[RequireComponent(typeof(BoxCollider2D))]
public class RaycastInteraction : MonoBehaviour
{
    // flags whether object can be passed through by scotty
    [Header("Obstacle - cannot be passed")] public bool isObstacle;
    [Header("Water - only beaver can move")] public bool isWater;
    [Header("Hill - need to jump")] public bool isHill;
    [Header("Checkpoint - can be passed and checked")] public bool isCheckpoint;
    [Header("Pickable - can be picked up")] public bool isPickable;
    [Header("Leavable - can be left")] public bool isLeavable;
    [Header("Object size excluding scottie tile")] public int objectSize = 0; // = 0 means only one tile long 
    [Header("Actionable - can do an action on it")]
    public bool isActionable;
    [Header("Envelopes")] public bool isEnvelopeA = false;
    public bool isEnvelopeB = false;
    [Header("Special tiles")]
    public bool isConveyor;
    public bool isTrampoline;
    public bool isTeleport;
    public bool isExit;
    /// <summary>
    /// WinConditions reads this to judge its listed objects; change it only through
    /// SetCheckedOrPicked so listeners stay in step.
    /// </summary>
    [Header("Check for win conditions")] public bool isCheckedOrPicked;

    /// <summary>
    /// Checkpoints and planted seedlings put ActivatedTexture on their own renderer; lighthouses
    /// put these sprites on child renderers instead.
    /// </summary>
    [Header("Textures")] 
    public Sprite ActivatedTexture;
    public Sprite ActivatedLighthouseTopTexture;
    public Sprite DeactivatedTexture;
    public Sprite DeactivatedLighthouseTopTexture;
    
    /// <summary>
    /// Only the flags count: obstacles, hills, water and trampolines block a walk, and a tile with
    /// none of them set is passable.
    /// </summary>
    public bool isPassable()
    {
        if (isObstacle || isHill || isWater || isTrampoline)
            return false;

        return true;
    }

    /// <summary>
    /// Looser than isPassable: hills and trampolines allow a jump, and only obstacles and water
    /// stop one.
    /// </summary>
    public bool isJumpable()
    {
        if (isObstacle || isWater)
            return false;

        return true;
    }

    /// <summary>
    /// True exactly for water, the one tile kind this method lets through.
    /// </summary>
    public bool isPassableByBeaver()
    {
        return isWater ? true : false;
    }

    [Header("Events")] public UnityEvent onChecked = new UnityEvent();
    public UnityEvent onPicked = new UnityEvent();
    /// <summary>
    /// Carries the tile the object was left on and the direction number Leave computed, cast to
    /// Utils.Direction.
    /// </summary>
    public PositionalEvent onLeaved = new PositionalEvent();
    public UnityEvent onActivated = new UnityEvent();
    public UnityEvent onDeactivated = new UnityEvent();
    public UnityEvent onStateChanged = new UnityEvent();
    public class PositionalEvent : UnityEvent<Vector2Int, Utils.Direction?> { }

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so a tile with several flags runs every matching
    /// branch in this order. Conveyor, trampoline, teleport and exit set isInteracting on the
    /// character's OrderController before acting, even when the move then fails with an error
    /// popup.
    /// </summary>
    public void interact(Scottie character)
    {
        if (isCheckpoint && !isCheckedOrPicked)
        {
            // A draw tile counts only while the character draws; this return also skips every
            // later branch for that tile.
            if (gameObject.tag == "TileDraw" && character.GetComponent<Draw>().isDrawing == false)
            {
                return;
            }
            else
            {
                // Once set, isCheckedOrPicked keeps this branch from running again on later
                // visits.
                SetCheckedOrPicked(true);
                
                gameObject.GetComponent<SpriteRenderer>().sprite = ActivatedTexture;

                GameObject.FindGameObjectWithTag("ObjectsPanel")
                    .GetComponent<ObjectsPanel>()
                    .collectObject(gameObject);

                GeneralAudio.instance.PlayObjectPick();

                onChecked.Invoke();
            }
        }
        // Runs for any tile, checkpoint or not: drawing on a tile that is not a draw tile raises
        // an error, yet the branches below still run.
        if (character.GetComponent<Draw>().isDrawing == true && gameObject.tag != "TileDraw")
        {
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>()
                        .ShowPopupError(ScriptLocalization.Popup_Lose.CannotDraw);
        }
        // A conveyor whose isEnabled is false is passed over with no error and no isInteracting
        // flag.
        if (isConveyor && this.GetComponent<Conveyor>().isEnabled == true)
        {
            character.GetComponent<OrderController>().isInteracting = true;
            if (this.GetComponent<Conveyor>().CanMoveCharacter(character))
            {
                this.GetComponent<Conveyor>().MoveCharacter();
            }
            else
            {
                GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>()
                   .ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Move));
            }
        }
        if (isTrampoline)
        {
            character.GetComponent<OrderController>().isInteracting = true;
            if (this.GetComponent<Trampoline>().CanJumpCharacter(character))
            {
                this.GetComponent<Trampoline>().JumpCharacter();
            }
            else
            {
                GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>()
                    .ShowPopupError(ScriptLocalization.Popup_Lose.CannotExecuteOrder2.Replace("{orderName}", ScriptLocalization.Popup_Lose_Orders.Jump));
            }
        }
        if (isTeleport)
        {
            character.GetComponent<OrderController>().isInteracting = true;
            this.GetComponent<Teleport>().TeleportCharacter(character);
        }
        // An exit ends the whole program through the Commander.
        if(isExit)
        {
            character.GetComponent<OrderController>().isInteracting = true;
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().EndProgram();
        }
    }

    /// <summary>
    /// Deactivation is queued for 0.5 s with Invoke, so the object is still active while onPicked
    /// and the sound run. Calling this on a non-pickable object only logs an error.
    /// </summary>
    public void Pick()
    {
        if (isPickable)
        {
            Invoke("DisableObject",0.5f);
            // Seedlings do not count on pickup; they count once planted, in EnableObject.
            if(gameObject.tag != "ObjectSeedling")
            {
                SetCheckedOrPicked(true);
                // add item to object bar
                GameObject panel = GameObject.FindGameObjectWithTag("ObjectsPanel");
                // Without an ObjectsPanel-tagged object the item is still marked picked, just not
                // shown in the bar.
                if (panel != null)
                {
                    panel.GetComponent<ObjectsPanel>()
                        .collectObject(gameObject);
                }
            }

            onPicked.Invoke();

            // play pick sound
            GeneralAudio.instance.PlayObjectPick();
        }
        else
        {
            Debug.LogError("Cannot pick non-pickable object!");
        }
    }
 
     /// <summary>
     /// Only lighthouses and levers change state, each as a toggle; any other actionable object
     /// only plays the use sound, and a non-actionable one does nothing, without the error Pick
     /// logs.
     /// </summary>
     public void Use()
     {
        if (isActionable)
        {
            if(gameObject.tag == "ObjectLighthouse")
            {
                // Switching a lit lighthouse off also removes it from the panel and clears its
                // flag, so a second use undoes its win condition.
                if (isCheckedOrPicked)
                {
                    SetCheckedOrPicked(false);
                    onDeactivated.Invoke();
                    Transform childObject = gameObject.transform.GetChild(0);
                    if(childObject != null)
                        childObject.gameObject.GetComponent<SpriteRenderer>().sprite = DeactivatedTexture;
                    else
                        Debug.Log("Cannot find child on lighthouse " + gameObject.name + " at " + gameObject.transform.position);
                    childObject = gameObject.transform.GetChild(1);
                    if(childObject != null)
                        childObject.gameObject.GetComponent<SpriteRenderer>().sprite = DeactivatedLighthouseTopTexture;
                    else
                        Debug.Log("Cannot find child on lighthouse " + gameObject.name + " at " + gameObject.transform.position);

                    GameObject panel = GameObject.FindGameObjectWithTag("ObjectsPanel");
                    if (panel != null)
                    {
                        panel.GetComponent<ObjectsPanel>()
                            .decollectObject(gameObject);
                    }
                }
                else
                {
                    SetCheckedOrPicked(true);
                    onActivated.Invoke();
                    Transform childObject = gameObject.transform.GetChild(0);
                    if(childObject != null)
                        childObject.gameObject.GetComponent<SpriteRenderer>().sprite = ActivatedTexture;
                    else
                        Debug.Log("Cannot find child on lighthouse " + gameObject.name + " at " + gameObject.transform.position);
                    childObject = childObject.gameObject.transform.GetChild(0);
                    if(childObject != null)
                        childObject.gameObject.GetComponent<SpriteRenderer>().sprite = ActivatedLighthouseTopTexture;
                    else
                        Debug.Log("Cannot find child on lighthouse " + gameObject.name + " at " + gameObject.transform.position);

                    GameObject panel = GameObject.FindGameObjectWithTag("ObjectsPanel");
                    if (panel != null)
                    {
                        panel.GetComponent<ObjectsPanel>()
                            .collectObject(gameObject);
                    }
                }
            }
            else if(gameObject.tag == "ObjectLever")
            {
                // The animator's IsOn mirrors the new state, and the lever's observers are told on
                // both the on and the off switch.
                if (isCheckedOrPicked)
                {
                    SetCheckedOrPicked(false);
                    gameObject.GetComponent<Animator>().SetBool("IsOn", false);
                    onDeactivated.Invoke();
                }
                else
                {
                    SetCheckedOrPicked(true);
                    gameObject.GetComponent<Animator>().SetBool("IsOn", true);
                    onActivated.Invoke();
                }
                gameObject.GetComponent<Observable>().SwitchLever();
            }
            
            // play pick sound
            GeneralAudio.instance.PlayObjectUse();
        }
     }
     
    /// <summary>
    /// Moves a carried object onto the character's tile or a neighbour, rotates wooden logs to
    /// match, and reactivates the object 0.5 s later, after Pick hid it.
    /// </summary>
    public void Leave(Scottie character, BlocksGrammarTranslator.Orders? parameter)
    {
        Vector3 tmpPos = character.transform.position;
        // Only y is rounded here; x keeps the character's exact value until onLeaved rounds both.
        tmpPos.y = Mathf.Round(tmpPos.y);
        Vector3 newPos = tmpPos;

        int newDirection = (int)character.direction;

        // A null parameter, like HERE, leaves the object on the character's own tile.
        if (parameter.GetValueOrDefault() != Orders.HERE && parameter.HasValue)
        {
            // Example: facing 3 (left) with a parameter mapped to 2 gives (3 + 2) % 4 = 1, so the
            // object lands one tile right, at x + 1.
            newDirection += Utils.OrderDirectionParameterToInt[parameter];
            newDirection %= 4;
        
            switch (newDirection)
            {
                case 0: // forward
                    newPos.y += 1;
                    break;
                case 1: // right
                    newPos.x += 1;  
                    break;
                case 2: // backward
                    newPos.y -= 1;     
                    break;
                case 3: // left
                    newPos.x -= 1;
                    break; 
            }
        }
       
        // rotate wooden log to be placed horizontally or vertically
        if (gameObject.tag == "ObjectWoodenLog")
        {

            // Directions 0 and 2 get a 270 degree turn and 1 and 3 none; with no direction
            // parameter the log follows the character's own facing.
            switch (newDirection)
            {
                case 0: // forward
                    gameObject.transform.rotation = Quaternion.Euler(0, 0, 270);
                    break;
                case 1: // right
                    gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case 2: // backward
                    gameObject.transform.rotation = Quaternion.Euler(0, 0, 270);
                    break;
                case 3: // left
                    gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
            }
        }

        // Besides the computed x and y, the object also takes the character's z.
        gameObject.transform.position = newPos;

        Invoke("EnableObject", 0.5f);

        // let the layout know, we left the object somewhere
        onLeaved.Invoke(new Vector2Int(Mathf.RoundToInt(newPos.x), Mathf.RoundToInt(newPos.y)),(Utils.Direction)newDirection);
    }

    /// <summary>
    /// Run by name from the Invoke call in Pick, so its name must match that string.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Run by name from the Invoke call in Leave. For seedlings this is the planting step: the
    /// seedling counts as done, shows its activated sprite, switches off mold and activation tiles
    /// found at its spot, and joins the panel.
    /// </summary>
    private void EnableObject()
    {
        gameObject.SetActive(true);

        if (gameObject.tag == "ObjectSeedling")
        {
            SetCheckedOrPicked(true);
            gameObject.GetComponent<SpriteRenderer>().sprite = ActivatedTexture;
            RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10),
                new Vector3(0, 0, 1));

            foreach (RaycastHit2D hit in hits)
            {
                if(hit.collider.tag == "TileMold" || hit.collider.tag == "TileActivation")
                {
                    hit.collider.gameObject.SetActive(false);
                }
            }

            // Clearing isPickable stops Pick from taking a planted seedling up again.
            isPickable = false;
            onChecked.Invoke();

            GameObject panel = GameObject.FindGameObjectWithTag("ObjectsPanel");
            if (panel != null)
            {
                panel.GetComponent<ObjectsPanel>()
                    .collectObject(gameObject);
            }
        }
    }

    //Call SetCheckedOrPicked() when modifying the underlying data structures; otherwise the TestAllLevels view won't be consistent with game state.
    public void SetCheckedOrPicked(bool newState)
    {
        isCheckedOrPicked = newState;
        // onStateChanged fires on every call, even when newState equals the current value.
        onStateChanged.Invoke();
    }
}
