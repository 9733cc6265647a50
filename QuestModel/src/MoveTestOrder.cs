/*
 * Implements forward and backward moves of the main character by one tile. CheckType records which
 * of the two orders is active and GetTargetPosition reads that record, so CheckType must run
 * before CanExecute and Execute. CanExecute applies the movement rules for map bounds, barriers,
 * bridges and terrain levels, and Execute prepares the animation and the beaver state. Update
 * interpolates the position each frame and, at the end, runs interactions on the target tile and
 * starts the next order. The helpers and shared fields are protected so JumpTestOrder can reuse
 * them.
 */
using UnityEngine;
using AlvaLor;
using QuestModel;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
using BlocksGrammarTranslator;

public class MoveTestOrder : OrderComponent, IQuestMapObjectAware
{
    protected QuestSceneBuilder questSceneBuilder;
    protected Quest quest;
    protected QuestMap questMap;
    protected QuestMapCharacter mainCharacter;

    /// <summary>
    /// Last order passed to CheckType; BACKWARD reverses the step direction, and any other value
    /// steps forward.
    /// </summary>
    protected Orders? order;

    /// <summary>
    /// Both ends are Vector2, so assigning the interpolated point to the transform sets z to 0.
    /// </summary>
    protected Vector2 startPosition;
    protected Vector2 endPosition;
    protected bool isMoving = false;
    protected Character character;
    /// <summary>
    /// Duration of one move animation, in seconds.
    /// </summary>
    public float animationTime = 1.0f;
    protected float elapsedTime = float.MaxValue;

    public MoveTestOrder() { }

    public void BindQuestMapObject(QuestSceneBuilder questSceneBuilder, Quest quest, QuestMapObject questMapObject, Vector2Int tilePosition)
    {
        this.questSceneBuilder = questSceneBuilder;
        this.quest = quest;
        questMap = quest.GetQuestMap();
        mainCharacter = (QuestMapCharacter)questMapObject;
    }

    protected void Start()
    {
        character = gameObject.GetComponent<Scottie>();
    }

    void Update()
    {

        if (!isMoving) return;

        // elapsedTime grows before the lerp, so the last animated frame may use a factor above 1;
        // Vector3.Lerp clamps it to the end point.
        if (elapsedTime < animationTime)
        {
            elapsedTime = elapsedTime + Time.deltaTime;
            character.gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, elapsedTime / animationTime);
        }
        else
        {
            // The order of steps matters: the character is placed, the Animator walk flag is
            // cleared, interactions run on the target tile, and only then does the next order
            // begin.
            isMoving = false;
            character.gameObject.transform.position = endPosition;
            character.GetComponent<Animator>().SetBool("isMoving", isMoving);
            character.doInteractions(GetRaycastHits());
            ExecuteNextOrder();
        }
    }

    public override bool CheckType(Orders? order) {
        // Storing the order here is a side effect that GetTargetPosition depends on.
        this.order = order;
        return (order == Orders.FORWARD || order == Orders.BACKWARD);
    }

    public override bool CanExecute(Orders? parameter) {

        Vector2Int position = mainCharacter.GetPosition();
        Vector2Int targetPosition = GetTargetPosition();

        if (!questMap.CheckPosition(targetPosition))
        {
            return false;
        }

        // FindOneAtPosition without a type returns a single object, so only that object is tested;
        // obstacles, activable checkpoints and activators block the move.
        if (IsBarrier(questMap.FindOneAtPosition(targetPosition)))
        {
            return false;
        }

        TerrainLevel mainCharacterLevel = mainCharacter.GetTerrainLevel();
        TerrainLevel destinationLevel = questMap.GetTerrainTileAt(targetPosition).GetLevel();

        // Only actual bridges with their middle on a tile count; a bridge across the facing
        // direction blocks both stepping onto it and stepping off it.
        QuestMapBridge bridgeAtMainCharacterPosition = FindActualBridgeWithCenterAtPosition(position);
        QuestMapBridge bridgeAtTargetPosition = FindActualBridgeWithCenterAtPosition(targetPosition);

        // disallow going to cross bridges
        if (bridgeAtTargetPosition != null && !bridgeAtTargetPosition.IsParallel(mainCharacter.GetDirection()))
        {
            return false;
        }

        // disallow leaving of cross bridges
        if (bridgeAtMainCharacterPosition != null && !bridgeAtMainCharacterPosition.IsParallel(mainCharacter.GetDirection()))
        {
            return false;
        }

        // Same level
        if (mainCharacterLevel == destinationLevel)
        {
            return true;
        }

        // climb down
        if (mainCharacterLevel == TerrainLevel.Hill && destinationLevel == TerrainLevel.Normal)
        {
            // Stepping down from a hill is allowed but stepping up is not; for example, Normal to
            // Hill falls through to false unless a character or a matching bridge is on the
            // target.
            return true;
        }

        // there is an avatar 
        if (questMap.FindOneAtPosition(targetPosition, typeof(QuestMapCharacter)) != null)
        {
            // A character on the target tile allows the move whatever the terrain levels are.
            return true;
        }

        if (bridgeAtTargetPosition != null && bridgeAtTargetPosition.IsParallel(mainCharacter.GetDirection()) && bridgeAtTargetPosition.GetTerrainLevel() == mainCharacterLevel)
        {
            // A bridge parallel to the facing direction can be entered only at the character's own
            // terrain level.
            return true;
        }

        return false;
    }

    public override void Execute(Orders? parameter) {

        bool beaverAtNextTile = false;
        bool beaverAtCurrentTile = false;

        Beaver beaverInFront = null;
        Beaver beaverAtCurrentTileReference = null;

        startPosition = character.gameObject.transform.position;
        endPosition = GetTargetPosition();

        // Output the avatar 0.2f higher, because the hill is higher than the normal tiles
        if (GetMaxTerrainLevelAt(GetTargetPosition()) == TerrainLevel.Hill)
        {
            endPosition.y = endPosition.y + 0.2f;
        }

        // Check if avatar sits on a beaver
        if (((Scottie)character).onBeaver)
        {
            beaverAtCurrentTile = true;
            beaverAtCurrentTileReference = ((Scottie)character).beaver;

            ((Scottie)character).onBeaver = false;
            ((Scottie)character).beaver = null;
        }

        // Check for beaver directly infront of the avatar
        RaycastHit2D[] raycastHits = GetRaycastHits();
        // Only passable hits count, and the last one decides whether a beaver is in front; the
        // beaver under the character, if any, is raised before the new one is sunk.
        foreach (var hit in raycastHits)
        {
            RaycastInteraction interactableComponent = hit.collider.GetComponent<RaycastInteraction>();
            if (interactableComponent != null && interactableComponent.isPassable())
            {
                beaverInFront = interactableComponent.gameObject.GetComponent<Beaver>();
                if (beaverInFront != null)
                {
                    beaverAtNextTile = true;
                }
                else
                {
                    beaverAtNextTile = false;
                }
            }
        }

        // unsink beaver at current position
        if (beaverAtCurrentTile)
        {
            beaverAtCurrentTileReference.GetComponent<Animator>().SetBool("sunk", false);
            beaverAtCurrentTile = false;
        }

        // sink the beaver under the avatar and set references in Scottie-class
        if (beaverAtNextTile)
        {
            beaverInFront.GetComponent<Animator>().SetBool("sunk", true);

            ((Scottie)character).onBeaver = true;
            ((Scottie)character).beaver = beaverInFront;
            beaverAtNextTile = false;
        }


        elapsedTime = 0f;
        isMoving = true;
        // The Animator's isMoving flag is set here and cleared in Update when the move ends.
        character.GetComponent<Animator>().SetBool("isMoving", isMoving);

        Singleton<GeneralAudio>.instance.PlayMoveGrass();
    }

    /// <summary>
    /// Returns the highest level among the terrain tile and every object on it, using the enum
    /// order; for example, a Normal tile holding an object at Hill level gives Hill.
    /// </summary>
    protected TerrainLevel GetMaxTerrainLevelAt(Vector2Int position) {
        TerrainLevel maxTerrainLevel = questMap.GetTerrainTileAt(position).GetLevel();
        foreach (QuestMapObject questMapObject in questMap.GetObjectsAt(position)) {
            if (questMapObject.GetTerrainLevel() > maxTerrainLevel) {
                maxTerrainLevel = questMapObject.GetTerrainLevel();
            }
        }

        return maxTerrainLevel;
    }

    protected Vector2Int GetTargetPosition()
    {
        // One tile along the facing direction, reversed for BACKWARD; for example, at (3,4) with
        // Dir2Vec giving (1,0), BACKWARD targets (2,4).
        return mainCharacter.GetPosition() + Utilities.Dir2Vec(mainCharacter.GetDirection()) * (order == Orders.BACKWARD ? -1 : 1);
    }

    protected bool IsBarrier(QuestMapObject questMapObject)
    {
        if (questMapObject is QuestMapObstacle)
        {
            return true;
        }

        if (questMapObject is QuestMapActivableCheckpoint)
        {
            return true;
        }

        if (questMapObject is QuestMapActivator)
        {
            return true;
        }

        return false;
    }

    protected QuestMapBridge FindActualBridgeWithCenterAtPosition(Vector2Int position)
    {
        // Only the first bridge found at the position is considered; it must be an actual bridge
        // with its middle on this tile, otherwise null is returned.
        QuestMapBridge result = (QuestMapBridge)questMap.FindOneAtPosition(position, typeof(QuestMapBridge));

        if (result == null)
        {
            return null;
        }

        if (!result.IsActualBridge())
        {
            return null;
        }

        if (!result.IsMiddle(position))
        {
            return null;
        }

        return result;
    }

    private RaycastHit2D[] GetRaycastHits()
    {
        // Queries 2D colliders at the target tile's coordinates, used both for the beaver check in
        // Execute and for the end-of-move interactions.
        var target3D = new Vector3(GetTargetPosition().x, GetTargetPosition().y, -10);
        var direction = new Vector3(0, 0, 1);
        return Physics2D.RaycastAll(target3D, direction);
    }
}
