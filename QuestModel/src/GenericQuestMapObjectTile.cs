/*
 * Places a bound object tile in the scene and moves its sprites between sorting layers depending
 * on whether the object stands on hill terrain. After binding it refreshes once, then refreshes
 * again whenever the map reports a terrain tile change or the object reports a position change.
 * The terrain subscription is dropped on rebinding and on destroy.
 */
using UnityEngine;
using QuestModel;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
using UnityEngine.Events;

public class GenericQuestMapObjectTile : AbstractQuestMapObjectTile
{

    private const float HillOffset = .15f;

    private UnityEvent<Vector2Int> terrainChangedEvent;

    public GenericQuestMapObjectTile() : base() { }

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();
        RefreshPosition();

        // Unsubscribe from the previously bound map first, so that rebinding to another map leaves
        // no listener on the old one.
        if (terrainChangedEvent != null)
        { terrainChangedEvent.RemoveListener(OnTerrainTileChanged); }
        terrainChangedEvent = questMap.onTerrainTileChanged;
        terrainChangedEvent.AddListener(OnTerrainTileChanged);

        questMapObject.onPositionChanged.AddListener(RefreshPosition);
    }

    private void OnTerrainTileChanged(Vector2Int pos)
    {
        // Signal hasn't allowed to pass terrain level in case of deleting (in such case nothing changed)
        RefreshPosition();
    }

    private void OnDestroy()
    {
        if (terrainChangedEvent != null)
        { terrainChangedEvent.RemoveListener(OnTerrainTileChanged); }
    }

    protected void RefreshPosition()
    {
        // An object that is not placed on a map has no terrain level to read, so nothing is
        // updated.
        if (questMapObject.questMap == null)
        { return; }

        bool onHill = (questMapObject.GetTerrainLevel() == TerrainLevel.Hill);

        // Manage z-index of associated sprite (objects or objects on hills have to be render on different layers)
        foreach(SpriteRenderer questTileSpriteComponent in transform.GetComponentsInChildren<SpriteRenderer>())
        {
            // The three checks run in sequence on the same sprite, so a sprite on "Bottom of
            // Obstacles" is first moved to "Objects" and, on a hill, moves on to "Objects on
            // hills" in the same pass.
            if (questTileSpriteComponent.sortingLayerName == "Bottom of Obstacles")
            {
                questTileSpriteComponent.sortingLayerName = "Objects";
            }
            if (questTileSpriteComponent.sortingLayerName == "Objects" && onHill)
            {
                questTileSpriteComponent.sortingLayerName = "Objects on hills";
            }
            if (questTileSpriteComponent.sortingLayerName == "Objects on hills" && !onHill)
            {
                questTileSpriteComponent.sortingLayerName = "Objects";
            }
        }

        // Manage position of associated sprite
        float hillOffset = onHill ? HillOffset : 0;

        // x and y come from the tile's grid position, with y raised by 0.15 on hills; the existing
        // z is kept.
        transform.localPosition = new Vector3(
            GetTilePosition().x,
            GetTilePosition().y + hillOffset,
            transform.localPosition.z
        );
    }

}
