/*
 * Drives the jump order for the main character: CanExecute accepts every target the inherited move
 * rules accept and adds jump-only cases such as climbing a hill, reaching a bridge centre or
 * landing on an island. Execute sets the start and end points and the beaver state, and Update
 * animates the jump frame by frame. When the animation ends, Update snaps the character to the
 * target, runs interactions with whatever the target query hits, and hands control to the next
 * order. The target tile, the helpers and the shared movement fields come from MoveTestOrder.
 */
using UnityEngine;


using AlvaLor;
using QuestModel;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
using BlocksGrammarTranslator;

public class JumpTestOrder : MoveTestOrder
{
    public JumpTestOrder() { }

    /// <summary>
    /// Each frame moves the character between the two points, with the interpolation factor passed
    /// through Utils.LinearWithBounds with 0.3 and 0.7. The position is set before elapsedTime
    /// grows, so the first frame sits exactly at startPosition.
    /// </summary>
    private void Update() {
        if (!isMoving) return;

        if (elapsedTime < animationTime)
        {
            character.gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, Utils.LinearWithBounds(elapsedTime / animationTime, 0.3f, 0.7f));
            elapsedTime = elapsedTime + Time.deltaTime;
        }
        else {
            // Snapping to endPosition closes any gap left by the last partial frame before
            // interactions and the next order run.
            character.gameObject.transform.position = endPosition;
            isMoving = false;
            character.doInteractions(GetRaycastHits());
            ExecuteNextOrder();
        }
    }

    public override bool CheckType(Orders? order) {
        return (order == Orders.JUMP);
    }

    public override bool CanExecute(Orders? parameter) {
        // Any move the base rules allow is also a valid jump; the checks below only add cases on
        // top of it.
        if (base.CanExecute(parameter)) return true;

        Vector2Int position = mainCharacter.GetPosition();
        // GetTargetPosition reads the order field, which this CheckType override never assigns.
        Vector2Int targetPosition = GetTargetPosition();

        if (!questMap.CheckPosition(targetPosition))
        {
            return false;
        }

        if (IsBarrier(questMap.FindOneAtPosition(targetPosition)))
        {
            return false;
        }
        
        TerrainLevel mainCharacterLevel = mainCharacter.GetTerrainLevel();
        TerrainLevel destinationLevel = questMap.GetTerrainTileAt(targetPosition).GetLevel();

        QuestMapBridge bridgeAtMainCharacterPosition = FindActualBridgeWithCenterAtPosition(position);
        QuestMapBridge bridgeAtTargetPosition = FindActualBridgeWithCenterAtPosition(targetPosition);

        // Get to the highest bridge
        if (bridgeAtTargetPosition != null)
        {
            // A bridge counts only if it is an actual bridge with its middle on the target tile;
            // its orientation is not checked here, unlike in a plain move.
            return true;
        }

        // Get off the bridge
        if (bridgeAtMainCharacterPosition != null && !bridgeAtMainCharacterPosition.IsParallel(mainCharacter.GetDirection()) && destinationLevel > TerrainLevel.Sea)
        {
            // Leaving a bridge that lies across the facing direction is allowed only onto a tile
            // above sea level.
            return true;
        }

        // climb up the hill
        if (mainCharacterLevel == TerrainLevel.Normal && destinationLevel == TerrainLevel.Hill)
        {
            return true;
        }

        // Its not possible to go down a hill, but if we want to jump to a diamond, that lays on a hill, so the avatar needs to jump down,
        // We have this if-clause here.
        if (questMap.FindOneAtPosition(targetPosition, typeof(QuestMapIsland)) != null)
        {
            // Any island object at the target allows the jump whatever the two terrain levels are.
            return true;
        }
        
        // Example: a Normal tile to a Sea tile with no character, bridge or island there fails
        // every case above, so the jump is refused.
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
        // Only passable hits count, and the last passable hit decides: if it is not a beaver,
        // beaverInFront ends as null and no beaver is sunk.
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
            // Storing the sunk beaver on Scottie lets the next move or jump find it through
            // onBeaver and raise it again.
            beaverInFront.GetComponent<Animator>().SetBool("sunk", true);

            ((Scottie)character).onBeaver = true;
            ((Scottie)character).beaver = beaverInFront;
            beaverAtNextTile = false;
        }


        elapsedTime = 0f;
        isMoving = true;
        // The jump uses a one-shot trigger instead of the isMoving flag the base move sets, so
        // Update has no Animator state to reset at the end.
        character.GetComponent<Animator>().SetTrigger("jump");

        Singleton<GeneralAudio>.instance.PlayMoveGrass();
    }

    private RaycastHit2D[] GetRaycastHits()
    {
        // Queries 2D colliders at the target tile's coordinates; the same results feed both the
        // beaver search and the end-of-jump interactions.
        var target3D = new Vector3(GetTargetPosition().x, GetTargetPosition().y, -10);
        var direction = new Vector3(0, 0, 1);
        return Physics2D.RaycastAll(target3D, direction);
    }
}
