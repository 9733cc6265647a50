using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.ObjectModel;

namespace QuestModel
{
    /**
     * Sets up game objects based on the quest. Does not implement quest state specific
     * behavior (because state is not available here) - see GameController for that.
     **/
    public class QuestSceneBuilder : MonoBehaviour
    {
        /* assign in Unity editor */
        public Transform tilesContainer;
        public Transform objectsContainer;
        public Transform inventoryContainer;

        /* assign in Unity editor */
        public WinConditions winConditionsComponent;

        protected Quest quest;

        protected Dictionary<QuestMapObject, List<GameObject>> questMapObjectsGOs = new Dictionary<QuestMapObject, List<GameObject>>();

        /**
         * Instantiates quest scene based on given quest.
         * 
         * It will build a map, lava, dynamite and any target objects that are defined in the
         * quest and will also setup the player within the scene. It's safe to call this method
         * over and over again, the same scene object can also be reused for different quests.
         *
         * Pass followQuestChanges = true (default) so scene is updated automatically based
         * on quest changes (tiles or objects added or removed). Hence you don't need to call
         * BuildAll() explicitly if the scene gets new objects, etc.
         */
        public void SetQuest(Quest quest, bool followQuestChanges = true)
        {
            // Listeners of the previously set quest are removed before new ones are added, so
            // only the current quest drives this scene and each map change is handled once.
            if (this.quest != null)
            {
                QuestMap oldMap = this.quest.GetQuestMap();
                oldMap.onTerrainTileChanged.RemoveListener(RebuildTerrainTile);
                oldMap.onObjectAdded.RemoveListener(BuildObject);
                oldMap.onObjectRemoved.RemoveListener(RemoveObject);
                oldMap.onObjectSizeChanged.RemoveListener(RebuildObject);
            }
            this.quest = quest;
            if (followQuestChanges == true)
            {
                /* notion: changes from the UI modify the quest.Map object, e.g. adding a tile or changing an object, etc. */
                quest.GetQuestMap().onTerrainTileChanged.AddListener(RebuildTerrainTile);
                // An added object is built on its own; win conditions and the player's inventory
                // are not refreshed here, only BuildAll or BuildInventory and UpdateWinConditions
                // do that.
                quest.GetQuestMap().onObjectAdded.AddListener(BuildObject);
                quest.GetQuestMap().onObjectRemoved.AddListener(RemoveObject);
                // A size change destroys every game object of the object and builds new ones,
                // because multi-tiled objects get one game object per covered cell.
                quest.GetQuestMap().onObjectSizeChanged.AddListener(RebuildObject);

            }
        }

        /**
         * Find game object representation of a quest map object (if quest map object exists in quest map).
         * 
         * Note that a quest map object can be represented by more than one game object
         * that's why we return a list of game objects here.
         */
        public ReadOnlyCollection<GameObject> FindQuestMapObjectGOs(QuestMapObject questMapObject)
        {
            // Returns null rather than an empty list when the object has no game objects, so
            // callers that iterate the result must check for null first.
            if (questMapObjectsGOs.ContainsKey(questMapObject) == false)
            {
                return null;
            }

            return questMapObjectsGOs[questMapObject].AsReadOnly();
        }

        /**
         * Returns the current quest environment describing graphics and dynamic.
         **/
        public QuestEnvironment GetQuestEnvironment()
        {
            return quest.GetQuestEnvironment();
        }

        /**
         * Builds entire quest scene: tiles, objects, inventory, etc.
         **/
        public void BuildAll()
        {
            // Order matters: the player is found among the objects, so objects must exist before
            // the inventory is handed to the player and before win conditions read the player and
            // the required objects.
            BuildTerrain();
            BuildObjects();
            BuildInventory();
            UpdateWinConditions();
        }

        /**
         * Builds terrain tiles.
         **/
        public void BuildTerrain()
        {
            QuestMap map = GetQuestMap();

            // Destroy is deferred to the end of the frame, so old tiles are still children while
            // the new ones are added during the same call.
            ClearContainer(tilesContainer);
            // Iterates columns as x and rows as y; a 3-column, 2-row map builds 6 tiles at (0,0)
            // through (2,1).
            for (int i = 0; i < map.GetCols(); i++)
            {
                for (int j = 0; j < map.GetRows(); j++)
                {
                    BuildTerrainTile(new Vector2Int(i, j));
                }
            }
        }

        /**
         * Builds all quest objects in quest map (not inventory).
         **/
        public void BuildObjects()
        {
            QuestMap map = GetQuestMap();

            // The cache is cleared first, so objects still pending destruction from the previous
            // build can no longer be found through it.
            questMapObjectsGOs.Clear();
            ClearContainer(objectsContainer);

            foreach (QuestMapObject obj in map.GetAllObjects())
            {
                BuildObject(obj);
            }
        }

        /**
         * Builds all quest inventory items.
         **/
        public void BuildInventory()
        {
            // The player is searched under objectsContainer, so BuildObjects must have run; before
            // that, the inventory game objects are built but no player receives them.
            Scottie player = FindPlayer();
            if(player != null)
            {
                player.inventory.Clear();
            }

            ClearContainer(inventoryContainer);
            foreach (QuestMapObject questMapObject in quest.GetInventory().GetAllItems())
            {
                GameObject inventoryGO = BuildInventoryObject(questMapObject);

                if (player != null && inventoryGO != null)
                {
                    player.inventory.Add(inventoryGO);
                }
            }
        }

        // ---------------- internal ------------------

        protected void RemoveTerrainTile(Vector2Int position)
        {
            // A tile is matched by comparing its local position with exact floats; this works
            // because tiles are placed at whole-number coordinates.
            foreach (Transform child in tilesContainer)
            {
                if (child.transform.localPosition.x == position.x && child.transform.localPosition.y == position.y)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
        }

        protected void BuildTerrainTile(Vector2Int position)
        {
            QuestMapTerrainTile questMapTerrainTile = GetQuestMap().GetTerrainTileAt(position);
            GameObject tilePrefab = GetQuestEnvironment().GetPrefabForQuestMapElement(questMapTerrainTile);

            InstantiatePrefab(tilePrefab, tilesContainer, position, questMapTerrainTile);
        }

        protected void RebuildTerrainTile(Vector2Int position)
        {
            RemoveTerrainTile(position);
            BuildTerrainTile(position);
        }

        protected void RemoveObject(QuestMapObject questMapObject)
        {
            if (questMapObjectsGOs.ContainsKey(questMapObject))
            {
                foreach (GameObject go in FindQuestMapObjectGOs(questMapObject))
                {
                    GameObject.Destroy(go);
                }

                questMapObjectsGOs.Remove(questMapObject);
            }
        }

        protected void BuildObject(QuestMapObject questMapObject)
        {
            // Conveyors and tracks cover a rectangle and get one game object per cell; every other
            // object gets a single game object at its position.
            if (questMapObject is QuestMapConveyor)
            {
                BuildMultiTiledObject(questMapObject);
            }
            else if (questMapObject is QuestMapTrack)
            {
                BuildMultiTiledObject(questMapObject);
            }
            else
            {
                BuildSingleTiledObject(questMapObject);
            }
        }

        protected void RebuildObject(QuestMapObject questMapObject)
        {
            RemoveObject(questMapObject);
            BuildObject(questMapObject);
        }

        protected GameObject BuildInventoryObject(QuestMapObject questMapObject)
        {
            GameObject objectPrefab = GetQuestEnvironment().GetPrefabForQuestMapElement(questMapObject);
            GameObject go = InstantiatePrefab(objectPrefab, inventoryContainer, Vector2Int.zero, questMapObject);
            // Inventory items are created inactive at the origin, so they stay invisible until
            // something in the game activates them.
            if (go != null)
            {
                go.SetActive(false);
            }

            return go;
        }

        protected GameObject BuildSingleTiledObject(QuestMapObject questMapObject)
        {
            GameObject prefab = GetQuestEnvironment().GetPrefabForQuestMapElement(questMapObject);
            return InstantiatePrefab(prefab, objectsContainer, questMapObject.position, questMapObject);
        }

        protected List<GameObject> BuildMultiTiledObject(QuestMapObject questMapObject)
        {
            GameObject prefab = GetQuestEnvironment().GetPrefabForQuestMapElement(questMapObject);
            RectInt boundaries = questMapObject.GetBoundaries();

            List<GameObject> gos = new List<GameObject>();

            // The xMax and yMax bounds are exclusive: a boundary at (2,3) with size 2x1 gives
            // cells (2,3) and (3,3).
            for (int i = boundaries.xMin; i < boundaries.xMax; i++)
            {
                for (int j = boundaries.yMin; j < boundaries.yMax; j++)
                {
                    gos.Add(InstantiatePrefab(prefab, objectsContainer, new Vector2Int(i, j), questMapObject));
                }
            }

            return gos;
        }

        protected GameObject InstantiatePrefab(GameObject prefab, Transform parent, Vector2Int position, QuestMapElement questMapElement)
        {
            // A missing prefab is logged and the element gets no game object.
            if (prefab == null)
            {
                Debug.Log("No prefab for: " + questMapElement.GetType() + " " + questMapElement.GetSlot());
                return null;
            }

            GameObject go = GameObject.Instantiate(prefab, parent);
            // Keeps the prefab's own z so that depth layering set in the prefab stays as it is
            // while x and y follow the grid cell.
            go.transform.localPosition = new Vector3(position.x, position.y, prefab.transform.localPosition.z);

            // Only map objects are cached and given the tile component; terrain tiles are
            // QuestMapElements that are not QuestMapObjects.
            if(questMapElement is QuestMapObject)
            {
                QuestMapObject questMapObject = (QuestMapObject)questMapElement;

                /* add this to cache so we can find gos from a given questMapObject later */
                if(questMapObjectsGOs.ContainsKey(questMapObject) == false)
                {
                    questMapObjectsGOs[questMapObject] = new List<GameObject>();
                }
                questMapObjectsGOs[questMapObject].Add(go);

                /* add component to GO so it can be removed automatically once quest map object is removed physically */
                go.AddComponent<GenericQuestMapObjectTile>();

                /* notify generic quest map object aware listeners  */
                IQuestMapObjectAware[] objectAwareComponents = go.GetComponents<IQuestMapObjectAware>();
                foreach (IQuestMapObjectAware objectAwareComponent in objectAwareComponents)
                {
                    // Object-aware components are bound before element-aware ones, and both are
                    // bound after the game object is placed and cached.
                    objectAwareComponent.BindQuestMapObject(this, quest, questMapObject, position);
                }
            }

            /* notify quest map element aware listeners */
            IQuestMapElementAware[] elementAwareComponents = go.GetComponents<IQuestMapElementAware>();
            foreach (IQuestMapElementAware elementAwareComponent in elementAwareComponents)
            {
                elementAwareComponent.BindQuestMapElement(quest.GetQuestMap(), questMapElement, position);
            }

            return go;
        }

        protected QuestMap GetQuestMap()
        {
            if (quest == null)
            {
                // Throws when no quest has been set; SetQuest must be called before any build
                // method.
                throw new Exception(string.Empty);
            }

            return quest.GetQuestMap();
        }

        protected void ClearContainer(Transform container)
        {
            foreach (Transform child in container)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Returns the first Scottie among the currently built objects under objectsContainer, or null when the map has none.
        /// </summary>
        protected Scottie FindPlayer()
        {
            foreach (List<GameObject> gos in questMapObjectsGOs.Values)
            {
                foreach (GameObject go in gos)
                {
                    if (go != null && go.transform.IsChildOf(objectsContainer))
                    {
                        Scottie player = go.GetComponentInChildren<Scottie>();
                        if (player != null)
                        {
                            return player;
                        }
                    }
                }
            }
            return null;
        }

        protected List<GameObject> FindRequiredQuestMapObjectGOs()
        {
            List<GameObject> result = new List<GameObject>();

            List<QuestMapObject> requiredObjects = GetQuestMap().FindRequiredObjects();
            foreach (QuestMapObject questMapObject in requiredObjects)
            {
                result.AddRange(FindQuestMapObjectGOs(questMapObject));
            }

            return result;
        }

        protected List<GameObject> FindFinalDestinationQuestMapObjectGOs()
        {
            List<GameObject> result = new List<GameObject>();

            List<QuestMapObject> finalDestinationObjects = GetQuestMap().FindFinalDestinationObjects();
            foreach (QuestMapObject questMapObject in finalDestinationObjects)
            {
                result.AddRange(FindQuestMapObjectGOs(questMapObject));
            }

            return result;
        }

        protected void UpdateWinConditions()
        {
            // With no win conditions component, no win conditions are written.
            if(winConditionsComponent == null)
            {
                /* game scene may not be a game at all, e.g. an "editor helper scene" where winning doesn't make sense */
                return;
            }

            winConditionsComponent.player = FindPlayer();

            // Each find runs twice; the flag turns on only when at least one required or final
            // destination game object exists.
            winConditionsComponent.checkObjectsFlag = FindRequiredQuestMapObjectGOs().Count > 0;
            winConditionsComponent.objects = FindRequiredQuestMapObjectGOs().ToArray();

            winConditionsComponent.checkPositionFlag = FindFinalDestinationQuestMapObjectGOs().Count > 0;            
            winConditionsComponent.positions = FindFinalDestinationQuestMapObjectGOs();
        }
    }
}
