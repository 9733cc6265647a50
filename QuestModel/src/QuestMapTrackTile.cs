/*
 * Picks a track tile's sprite and rotation from where the tile lies relative to the track origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestMapTrackTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapTrack questMapTrack;

    public List<Sprite> startingLinePositionSprite = new List<Sprite>();
    public List<Sprite> trackSprites = new List<Sprite>();

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapTrack = (QuestModel.QuestMapTrack) questMapObject;
        Refresh();
    }

    protected void Refresh()
    {
        // The row with relative y equal to 0 gets the starting-line sprite indexed by relative x.
        // Other rows get a random sprite, since the integer Random.Range excludes
        // trackSprites.Count.
        if (GetTilePositionRelativeToTrack().y == 0)
        {
            GetComponent<SpriteRenderer>().sprite = startingLinePositionSprite[GetTilePositionRelativeToTrack().x];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = trackSprites[Random.Range(0,trackSprites.Count)];
        }

        // The tile is rotated to the track direction's angle minus 90 degrees.
        transform.localEulerAngles = new Vector3(0, 0, QuestModel.Utilities.GetAngle(questMapTrack.GetDirection()) - 90);
    }

    /// <summary>
    /// Turns the tile's offset from the track origin into the track's own frame, with x across the
    /// track and y along it. For East with origin (3, 5), tile (3, 4) gives (5 - 4, 3 - 3) = (1,
    /// 0), so it uses starting sprite 1. Tile (4, 5) gives (0, 1), a plain track row.
    /// </summary>
    protected Vector2Int GetTilePositionRelativeToTrack()
    {
        Vector2Int tilePosition = GetTilePosition();

        if (questMapTrack.GetDirection() == Utils.Direction.North)
        {
            return tilePosition - questMapTrack.GetPosition();
        }
        else if (questMapTrack.GetDirection() == Utils.Direction.South)
        {
            return questMapTrack.GetPosition() - tilePosition;
        }
        else if (questMapTrack.GetDirection() == Utils.Direction.East)
        {
            return new Vector2Int(questMapTrack.GetPosition().y - tilePosition.y, tilePosition.x - questMapTrack.GetPosition().x);
        }
        else if (questMapTrack.GetDirection() == Utils.Direction.West)
        {
            return new Vector2Int(tilePosition.y - questMapTrack.GetPosition().y, questMapTrack.GetPosition().x - tilePosition.x);
        }

        // Any other direction returns (1, 1), which takes the random-sprite branch.
        return Vector2Int.one;
    }
}
