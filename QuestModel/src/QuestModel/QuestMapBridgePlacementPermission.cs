using System.Collections.Generic;
using UnityEngine;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;

namespace QuestModel
{

    public class QuestMapBridgePlacementPermission : QuestMapObjectPlacementPermission
    {

        /// <summary>
        /// Returns true, if permission applies to given questMapObject type
        /// </summary>
        /// <param name="questMapObject"></param>
        /// <returns></returns>
        public bool IsApplicableTo(QuestMapObject questMapObject)
        {
            return questMapObject is QuestMapBridge;
        }

        /// <summary>
        /// Returns true, if object is allowed to be placed and occupy the given position
        /// </summary>
        /// <param name="questMap">targeted quest map</param>
        /// <param name="position">tested position in targeted quest map</param>
        /// <param name="questMapObject">object to be placed at the tested position</param>
        /// <returns></returns>
        public bool IsGranted(QuestMap questMap, Vector2Int position, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null)
        {
            List<QuestMapTerrainTile> terrainTiles = new List<QuestMapTerrainTile>();
            // The bridge itself is excluded so re-checking an already placed bridge does not fail
            // on its own cells.
            List<QuestMapObject> excludedObjects = new List<QuestMapObject>() { questMapObject };
            if (ignoreExistenceOfObject != null)
            {
                excludedObjects.Add(ignoreExistenceOfObject);
            }

            RectInt boundaries = questMapObject.GetBoundariesRelativeTo(
                position
            );
            for (int x = boundaries.xMin; x < boundaries.xMax; x++)
            {
                for (int y = boundaries.yMin; y < boundaries.yMax; y++)
                {
                    terrainTiles.Add(questMap.GetTerrainTileAt(new Vector2Int(x, y)));
                    foreach (QuestMapObject registeredMapObject in questMap.GetObjectsAt(new Vector2Int(x, y)))
                    {
                        if (excludedObjects.Contains(registeredMapObject))
                        { continue; }

                        // Technically we can place character as part of the bridge
                        if (registeredMapObject is QuestMapCharacter)
                        {
                            if (registeredMapObject.GetSlotName() == QuestMapCharacter.Slot.Main.ToString())
                            { continue; }
                        }

                        // Any other object on the footprint blocks the bridge; only the main-slot
                        // character and the excluded objects may overlap.
                        return false;
                    }
                }
            }


            // Check wether terrain level is the same thorough whole bridge
            QuestMapTerrainTile terrainTileStart = terrainTiles[0];
            QuestMapTerrainTile terrainTileMiddle1 = terrainTiles[1];
            QuestMapTerrainTile terrainTileEnd = terrainTiles[2];

            // Both ends must stand above Lake on the same level, and the middle may be no higher
            // than the ends, e.g. Hill-Lake-Hill passes while Lake-x-Lake never does.
            if (terrainTileStart.GetLevel() > TerrainLevel.Lake
                && terrainTileStart.GetLevel() == terrainTileEnd.GetLevel()
                && terrainTileMiddle1.GetLevel() <= terrainTileStart.GetLevel()
            )
            {
                return true;
            }

            return false;
        }

    }

}
