using UnityEngine;
using System.Collections.Generic;

namespace QuestModel
{
    /// <summary>
    /// Class representing the permission of the placement of QuestMapObject based on the terrain on the QuestMap that has been chosen.
    /// </summary>
    public class QuestMapObjectTerrainPermission : QuestMapObjectPlacementPermission
    {
        protected System.Type subjectQuestMapObjectClass;
        protected System.Enum subjectQuestMapObjectSlot;
        protected System.Type requiredQuestMapObjectClass;
        protected System.Enum requiredQuestMapObjectSlot;
        /// <summary>
        /// This always holds exactly the one terrain given to the constructor.
        /// </summary>
        protected List<System.Type> acceptableTerrains = new List<System.Type>();

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="requiredQuestMapObjectClass">Set it to null if no object can be on the same slot.</param>
        public QuestMapObjectTerrainPermission(System.Type subjectQuestMapObjectClass, System.Enum subjectQuestMapObjectSlot, System.Type requiredTerrainClass, System.Type requiredQuestMapObjectClass = null, System.Enum requiredQuestMapObjectSlot = null)
        {
            this.subjectQuestMapObjectClass = subjectQuestMapObjectClass;
            this.subjectQuestMapObjectSlot = subjectQuestMapObjectSlot;
            this.requiredQuestMapObjectClass = requiredQuestMapObjectClass;
            this.requiredQuestMapObjectSlot = requiredQuestMapObjectSlot;

            // Other permissions for the same object cover other terrains.
            this.acceptableTerrains = new List<System.Type>() { requiredTerrainClass };
        }

        public bool IsApplicableTo(QuestMapObject questMapObject)
        {
            return questMapObject.IsInstanceOf(this.subjectQuestMapObjectClass, this.subjectQuestMapObjectSlot);
        }

        /// <summary>
        /// Returns "true" if the placement permission is granted for the object placement on selected position.
        /// </summary>
        /// <param name="ignoreExistenceOfObject">This QuestMapObject will be ignored in the case that it already exists in the QuestMap, so it won't collide with itself.</param>
        public bool IsGranted(QuestMap questMap, Vector2Int position, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null)
        {
            if (!this.IsApplicableTo(questMapObject)) {
                return false;
            }

            // The object itself is always ignored, so moving it onto tiles it already covers is
            // not treated as a collision.
            List<QuestMapObject> ignoringObjects = new List<QuestMapObject>() { questMapObject };
            if (ignoreExistenceOfObject != null) {
                ignoringObjects.Add(ignoreExistenceOfObject);
            }

            bool satisfiedRequirement = false;
            // Every tile the object would cover is checked, so multi-tile objects such as tracks
            // need the right terrain on all of them.
            RectInt relativeBoundaries = questMapObject.GetBoundariesRelativeTo(position);
            for (int positionX = relativeBoundaries.xMin; positionX < relativeBoundaries.xMax; positionX++) {
                for (int positionY = relativeBoundaries.yMin; positionY < relativeBoundaries.yMax; positionY++) {
                    System.Type terrainType = questMap.GetTerrainTileAt(new Vector2Int(positionX, positionY)).GetType();
                    // The exact runtime type is compared, so a subclass of an accepted terrain
                    // does not match.
                    if (!this.acceptableTerrains.Contains(terrainType)) {
                        return false;
                    }

                    foreach (QuestMapObject existingQuestMapObject in questMap.GetObjectsAt(new Vector2Int(positionX, positionY))) {
                        if (ignoringObjects.Contains(existingQuestMapObject)) {
                            continue;
                        }

                        // With no required type, any other object on a covered tile refuses
                        // placement.
                        if (this.requiredQuestMapObjectClass == null) {
                            return false;
                        }

                        // With a required type, any other object that does not match it refuses
                        // placement, even if a matching one is also present.
                        if (this.requiredQuestMapObjectClass != null && !existingQuestMapObject.IsInstanceOf(this.requiredQuestMapObjectClass, this.requiredQuestMapObjectSlot)) {
                            return false;
                        }

                        if (this.requiredQuestMapObjectClass != null && existingQuestMapObject.IsInstanceOf(this.requiredQuestMapObjectClass, this.requiredQuestMapObjectSlot)) {
                            satisfiedRequirement = true;
                        }
                    }
                }
            }

            // At least one covered tile must hold the required object. An empty footprint does not
            // satisfy the requirement.
            if (this.requiredQuestMapObjectClass != null) {
                return satisfiedRequirement;
            }

            return true;
        }
    }
}
