/*
 * Decides whether a sprite rule applies to a map element at a tile by testing its four neighbours
 * and, optionally, the tile itself. A neighbour set to This must hold an element of the same
 * runtime type and slot name as the given element, NotThis must not, and DontCare is skipped.
 * Positions outside the map count as empty. HereExistsAlso can then name a further element class
 * that must also be on the tile.
 */
using QuestModel;
using System;
using UnityEngine;

[Serializable]
public class RuleSpriteTileNeighborhoodRule
{
    public enum TileType
    {
        This,
        NotThis,
        DontCare
    }
    public string name;
    public System.Collections.Generic.List<Sprite> sprites;
    public System.Collections.Generic.List<Sprite> activatedSprites;

    public TileType northNeighbor = TileType.DontCare;
    public TileType eastNeighbor = TileType.DontCare;
    public TileType southNeighbor = TileType.DontCare;
    public TileType westNeighbor = TileType.DontCare;

    [Tooltip("Quest Map terrain tile or Quest Map object class name without QuestMap prefix. Optionally slot name after # (e.g. TerrainPlain#Path).")]
    public string HereExistsAlso = string.Empty;

    public bool IsMatch(
        Vector2Int tilePosition, 
        QuestMap questMap, 
        QuestMapElement questMapElement
    )
    {
        // Vector2Int.up is +y, so north is the row above; the checks stop at the first mismatch.
        if(northNeighbor != TileType.DontCare
            && DoesExist(tilePosition + Vector2Int.up, questMap, questMapElement) != (northNeighbor == TileType.This)
        )
        {
            return false;
        }
        if (eastNeighbor != TileType.DontCare
            && DoesExist(tilePosition + Vector2Int.right, questMap, questMapElement) != (eastNeighbor == TileType.This)
        )
        {
            return false;
        }
        if (southNeighbor != TileType.DontCare
            && DoesExist(tilePosition + Vector2Int.down, questMap, questMapElement) != (southNeighbor == TileType.This)
        )
        {
            return false;
        }
        if (westNeighbor != TileType.DontCare
            && DoesExist(tilePosition + Vector2Int.left, questMap, questMapElement) != (westNeighbor == TileType.This)
        )
        {
            return false;
        }

        if(HereExistsAlso != string.Empty
            && ! DoesExist(tilePosition, questMap, HereExistsAlso)
        )
        {
            return false;
        }

        return true;
    }

    protected bool DoesExist(Vector2Int position, QuestMap questMap, QuestMapElement questMapElement)
    {
        if (! questMap.CheckPosition(position))
        {
            return false;
        }

        foreach(var otherElement in questMap.GetElementsAt(position))
        {
            // Both the type and the slot name must match, and a subclass of the given type does
            // not count.
            if(otherElement.GetType() == questMapElement.GetType())
            {
                if(otherElement.GetSlotName() == questMapElement.GetSlotName())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// "TerrainPlain#Path" becomes the type name "QuestMapTerrainPlain" with slot "Path"; without
    /// '#' the slot is null and any slot matches. Only the short type name is compared,
    /// case-sensitively, and any text after a second '#' is ignored.
    /// </summary>
    protected bool DoesExist(Vector2Int position, QuestMap questMap, string questMapElementClass)
    {
        if (!questMap.CheckPosition(position))
        {
            return false;
        }
        var parts = questMapElementClass.Split('#');
        string questMapElementClassName = "QuestMap" + parts[0];
        string slotName = parts.Length > 1 ? parts[1] : null;


        foreach (var otherElement in questMap.GetElementsAt(position))
        {
            if (questMapElementClassName.Equals(otherElement.GetType().Name))
            {
                if (slotName == null || slotName == otherElement.GetSlotName())
                {
                    return true;
                }
            }
        }
        return false;
    }
}
