namespace QuestModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// QuestMap is a board contains QuestMapObject
    /// </summary>
    public class QuestMap
    {
        /// <summary>
        /// Upper limit of #rows.
        /// </summary>
        public const int MAX_ROWS = 10;
        /// <summary>
        /// Upper limit of #cols.
        /// </summary>
        public const int MAX_COLS = 14;

        protected int cols;
        protected int rows;

        /// <summary>
        /// Two dimensions array stores the terrain tile of QuestMap.
        /// </summary>
        protected QuestMapTerrainTile[,] terrainTiles;
        /// <summary>
        /// Stores the Validation Rules of QuestMap.
        /// </summary>
        protected QuestMapValidationRules validationRules;

        /// <summary>
        /// Stores the QuestMapObjects of QuestMap.
        /// </summary>
        protected List<QuestMapObject> objects = new List<QuestMapObject>();

        /// <summary>
        /// Stores the listeners bound to each QuestMapObject.
        /// </summary>
        protected Dictionary<QuestMapObject, UnityAction[]> objectListeners = new Dictionary<QuestMapObject, UnityAction[]>();

        /// <summary>
        /// Event called after a terrain tile has been changed.
        /// </summary>
        public QuestMapTerrainEvent onTerrainTileChanged = new QuestMapTerrainEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been added to the QuestMap.
        /// </summary>
        public QuestMapObjectEvent onObjectAdded = new QuestMapObjectEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been removed from the QuestMap.
        /// </summary>
        public QuestMapObjectEvent onObjectRemoved = new QuestMapObjectEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been changed its state.
        /// </summary>
        public QuestMapObjectEvent onObjectStateChanged = new QuestMapObjectEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been changed its rotation.
        /// </summary>
        public QuestMapObjectEvent onObjectRotationChanged = new QuestMapObjectEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been changed its position.
        /// </summary>
        public QuestMapObjectEvent onObjectPositionChanged = new QuestMapObjectEvent();
        /// <summary>
        /// Event called after a QuestMapObject has been changed its size.
        /// </summary>
        public QuestMapObjectEvent onObjectSizeChanged = new QuestMapObjectEvent();

        /// <summary>
        /// Event called after some changes happened to the QuestMap.
        /// </summary>
        public UnityEvent onChange = new UnityEvent();

        /// <summary>
        /// Takes 2 params for defining the QuestMap size.
        /// </summary>
        /// <param name="rows">Rows of the QuestMap</param>
        /// <param name="cols">Cols of the QuestMap</param>
        public QuestMap(int rows, int cols)
        {
            // check valid parameters
            if (rows < 1 || rows > QuestMap.MAX_ROWS)
            {
                throw new Exception("Invalid rows value");
            }

            // Both bounds are inclusive: rows must lie in 1..MAX_ROWS and cols in 1..MAX_COLS, so
            // a 10 x 14 map is accepted and an 11 x 14 map throws.
            if (cols < 1 || cols > QuestMap.MAX_COLS)
            {
                throw new Exception("Invalid cols value");
            }

            this.rows = rows;
            this.cols = cols;

            // prepare validation rules manager
            this.validationRules = new QuestMapValidationRules();

            // init terrain array
            this.terrainTiles = new QuestMapTerrainTile[cols, rows];

            // fill terrain array with plain tiles
            this.FillTerrainArea(new RectInt(0, 0, cols, rows), new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Primary));
        }

        /// <summary>
        /// Return the #cols of QuestMap.
        /// </summary>
        /// <returns>#col of this QuestMap</returns>
        public int GetCols()
        {
            return this.cols;
        }

        /// <summary>
        /// Return the #rows of QuestMap.
        /// </summary>
        /// <returns>#rows of this QuestMap</returns>
        public int GetRows()
        {
            return this.rows;
        }

        /// <summary>
        /// Check if a rectangle area can be filled with a terrain tile.
        /// </summary>
        /// <param name="area">RectInt area in the QuestMap</param>
        /// <param name="terrainTile">QuestMapTerrainTile will be check</param>
        /// <returns>a boolean value indicates if a terrain tile can be attached to the QuestMap</returns>
        public bool CanFillTerrainArea(RectInt area, QuestMapTerrainTile terrainTile)
        {
            // check args validity
            if (area.xMax < area.xMin || area.yMax < area.yMin)
            {
                return false;
            }

            // assign terrainTile to each position
            for (int x = area.xMin; x < area.xMax; x++)
            {
                // The first failing cell stops the scan. Each cell is tested against the current
                // map, not against cells earlier in the same area, because nothing is written
                // here.
                for (int y = area.yMin; y < area.yMax; y++)
                {
                    if (!this.CanSetTerrainTile(new Vector2Int(x, y), terrainTile))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Put a terrain tile into a rectangle area in the QuestMap.
        /// </summary>
        /// <param name="area">RectInt area in the QuestMap</param>
        /// <param name="terrainTile">QuestMapTerrainTile will be put into the QuestMap</param>
        public void FillTerrainArea(RectInt area, QuestMapTerrainTile terrainTile)
        {
            // check args validity
            if (area.xMax < area.xMin || area.yMax < area.yMin)
            {
                throw new Exception("Invalid end position");
            }

            // assign terrainTile to each position
            for (int x = area.xMin; x < area.xMax; x++)
            {
                for (int y = area.yMin; y < area.yMax; y++)
                {
                    // Insert terrain tile by SetTerrainTile
                    this.SetTerrainTile(new Vector2Int(x, y), terrainTile);
                }
            }
        }

        /// <summary>
        /// Check if a QuestMapTerrainTile can be attached to position in the QuestMap.
        /// </summary>
        /// <param name="position">Position in the QuestMap</param>
        /// <param name="terrainTile">QuestMapTerrainTile will be checked</param>
        /// <returns>a boolean value indicates if terrainTile can be attached to position</returns>
        public bool CanSetTerrainTile(Vector2Int position, QuestMapTerrainTile terrainTile)
        {
            // don't allow setting tiles outside QuestMap
            if (!this.CheckPosition(position))
            {
                return false;
            }

            // don't allow setting tiles on invalid QuestMap
            if (!this.IsValid(true))
            {
                return false;
            }

            // backup
            QuestMapTerrainTile backupTerrainTile = this.terrainTiles[position.x, position.y];

            // override backup
            this.terrainTiles[position.x, position.y] = terrainTile;

            // validate
            bool isValid = this.IsValid(true);

            // revert backup
            this.terrainTiles[position.x, position.y] = backupTerrainTile;

            return isValid;
        }

        /// <summary>
        /// Put a QuestMapTerrainTile into a position in the QuestMap.
        /// </summary>
        /// <param name="position">Posotion in the QuestMap</param>
        /// <param name="terrainTile">QuestMapTerrainTile</param>
        public void SetTerrainTile(Vector2Int position, QuestMapTerrainTile terrainTile)
        {
            // don't allow setting inconsistent tiles
            if (!this.CanSetTerrainTile(position, terrainTile))
            {
                throw new Exception("Cannot set terrain " + terrainTile.GetType().Name + " at position: " + position);
            }

            // save old tile
            QuestMapTerrainTile oldTerrainTile = this.terrainTiles[position.x, position.y];

            // set new tile
            this.terrainTiles[position.x, position.y] = terrainTile;

            // emit if tile type or slot is different
            if (oldTerrainTile == null || !oldTerrainTile.GetType().Equals(terrainTile.GetType()) || !oldTerrainTile.GetSlot().Equals(terrainTile.GetSlot()))
            {
                this.onTerrainTileChanged.Invoke(position);
                this.onChange.Invoke();
            }
        }

        /// <summary>
        /// Return QuestMapTerrainTile at a position in the QuestMap.
        /// </summary>
        /// <param name="position">Position in the QuestMap</param>
        /// <returns>QuestMapTerrainTile</returns>
        public QuestMapTerrainTile GetTerrainTileAt(Vector2Int position)
        {
            // check position
            if (!this.CheckPosition(position))
            {
                throw new Exception("Invalid tile position");
            }

            return this.terrainTiles[position.x, position.y];
        }

        /// <summary>
        /// Check if QuestMapObject can be attached to position in QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="questMapObject"></param>
        /// <param name="ignoreExistenceOfObject"></param>
        /// <returns>a boolean value actives a QuestMapObject can be attached to QuestMap</returns>
        public bool CanBePlacedAt(Vector2Int position, QuestMapObject questMapObject, QuestMapObject ignoreExistenceOfObject = null)
        {
            // outside quest map
            if (!this.CheckBoundaries(questMapObject.GetBoundariesRelativeTo(position)))
            {
                return false;
            }

            // break instance limit rule
            if (!this.validationRules.CheckInstanceLimitRequirements(this, questMapObject, ignoreExistenceOfObject))
            {
                return false;
            }

            // break placement permission rule
            if (!this.validationRules.CheckPlacementPermissions(this, position, questMapObject, ignoreExistenceOfObject))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Put a QuestMapObject to the QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="questMapObject"></param>
        /// <param name="force"></param>
        public void AddObject(Vector2Int position, QuestMapObject questMapObject, bool force = false)
        {
            // check already in map
            if (this.objects.Contains(questMapObject))
            {
                throw new Exception("QuestMap already contains this object.");
            }

            // check errors
            if (!force && !this.CanBePlacedAt(position, questMapObject))
            {
                throw new Exception("Object cannot be placed at this position");
            }

            // refer object to map
            questMapObject.questMap = this;
            questMapObject.position = position;

            #region bind events
            UnityAction positionListener = () => this.OnObjectPositionChanged(questMapObject);
            UnityAction rotationListener = () => this.OnObjectRotationChanged(questMapObject);
            UnityAction sizeListener = () => this.OnObjectSizeChanged(questMapObject);
            UnityAction stateListener = () => this.OnObjectStateChanged(questMapObject);
            questMapObject.onPositionChanged.AddListener(positionListener);
            questMapObject.onRotationChanged.AddListener(rotationListener);
            questMapObject.onSizeChanged.AddListener(sizeListener);
            questMapObject.onStateChanged.AddListener(stateListener);
            // The four listeners are kept in a fixed order (position, rotation, size, state).
            // RemoveObject depends on that index order to detach the exact delegates it added.
            this.objectListeners[questMapObject] = new UnityAction[] { positionListener, rotationListener, sizeListener, stateListener };
            #endregion

            // add new object, make sure activator's are first
            if (questMapObject.GetType() == typeof(QuestMapActivator))
            {
                this.objects.Insert(0, questMapObject);
            }
            else
            {
                this.objects.Add(questMapObject);
            }


            // emit event
            this.onObjectAdded.Invoke(questMapObject);
            this.onChange.Invoke();
        }

        /// <summary>
        /// Remove QuestMapObject from the QuestMap.
        /// </summary>
        /// <param name="questMapObject"></param>
        public void RemoveObject(QuestMapObject questMapObject)
        {
            // check existence
            if (!this.objects.Contains(questMapObject))
            {
                throw new Exception("QuestMap doesn't contain this object.");
            }

            // unbind events
            questMapObject.UnbindFromQuestMap();

            // unbind events
            UnityAction[] listeners;
            if (this.objectListeners.TryGetValue(questMapObject, out listeners))
            {
                questMapObject.onStateChanged.RemoveListener(listeners[3]);
                questMapObject.onPositionChanged.RemoveListener(listeners[0]);
                questMapObject.onRotationChanged.RemoveListener(listeners[1]);
                questMapObject.onSizeChanged.RemoveListener(listeners[2]);
                this.objectListeners.Remove(questMapObject);
            }

            this.objects.Remove(questMapObject);

            this.onObjectRemoved.Invoke(questMapObject);
            this.onChange.Invoke();
        }

        /// <summary>
        /// Return a ReadOnlyCollection contain all QuestMapObjects in the QuestMap.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<QuestMapObject> GetAllObjects()
        {
            return this.objects.AsReadOnly();
        }

        /// <summary>
        /// Return a list of QuestMapObjects at a position in the QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <returns>a List of all QuestMapObjects at a position</returns>
        public List<QuestMapObject> GetObjectsAt(Vector2Int position)
        {
            if (!this.CheckPosition(position))
            {
                throw new Exception("Invalid position");
            }

            List<QuestMapObject> objectsAtPosition = new List<QuestMapObject>();

            foreach (QuestMapObject questMapObject in this.GetAllObjects())
            {
                // This uses each object's full footprint, so a bridge or conveyor is found from
                // any cell it covers, not only from its anchor position.
                if (questMapObject.GetBoundaries().Contains(position))
                {
                    objectsAtPosition.Add(questMapObject);
                }
            }
            return objectsAtPosition;
        }

        /// <summary>
        /// Return a list of QuestMapObjects and QuestMapTerrain at a position in the QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <returns>a List of all QuestMapObjects and QuestMapTerrain at a position</returns>
        public List<QuestMapElement> GetElementsAt(Vector2Int position)
        {
            List<QuestMapElement> elementsAtPosition = new List<QuestMapElement>();

            foreach (QuestMapObject obj in this.GetObjectsAt(position))
            {
                elementsAtPosition.Add(obj);
            }

            // The terrain tile is always added last, after all objects, so callers can treat the
            // final element as the ground.
            elementsAtPosition.Add(this.GetTerrainTileAt(position));

            return elementsAtPosition;
        }

        /// <summary>
        /// Check if a position exists in the QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool CheckPosition(Vector2Int position)
        {
            // check bounds
            if (position.x < 0 || position.x >= cols)
            {
                return false;
            }

            // check bounds
            if (position.y < 0 || position.y >= rows)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if some positions exist in the QuestMap.
        /// </summary>
        /// <param name="boundaries"></param>
        /// <returns></returns>
        public bool CheckBoundaries(RectInt boundaries)
        {
            // check all corner tiles exist
            if (!this.CheckPosition(new Vector2Int(boundaries.xMin, boundaries.yMin)))
            {
                return false;
            }
            if (!this.CheckPosition(new Vector2Int(boundaries.xMax - 1, boundaries.yMin)))
            {
                return false;
            }
            if (!this.CheckPosition(new Vector2Int(boundaries.xMin, boundaries.yMax - 1)))
            {
                return false;
            }
            if (!this.CheckPosition(new Vector2Int(boundaries.xMax - 1, boundaries.yMax - 1)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if a QuestMap is valid.
        /// </summary>
        /// <param name="ignoreInstanceLimitRequirements"></param>
        /// <returns>a boolean which actives a QuestMap is valid</returns>
        public bool IsValid(bool ignoreInstanceLimitRequirements = false)
        {
            // check individual constraints
            foreach (QuestMapObject questMapObject in this.objects)
            {
                // Each object is rechecked at its own position with itself ignored, which applies
                // per-object instance limits and placement permissions to the current terrain.
                if (!this.CanBePlacedAt(questMapObject.GetPosition(), questMapObject, questMapObject))
                {
                    return false;
                }
            }

            // check whole board constraints
            if (!ignoreInstanceLimitRequirements && !this.validationRules.CheckInstanceLimitRequirementsForWholeQuestMap(this))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Return a QuestMapObject at a position.
        /// QuestMapObjectClass filter and QuestMapObjectSlot filter allow to get a specific object in the QuestMap.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="objectClassFilter">Filter QuestMapObjectClasss</param>
        /// <param name="objectSlotFilter">Filter QuestMapObjectSlot</param>
        /// <returns></returns>
        public QuestMapObject FindOneAtPosition(Vector2Int position, Type objectClassFilter = null, Enum objectSlotFilter = null)
        {
            // iterate objects
            foreach (QuestMapObject questMapObject in this.GetObjectsAt(position))
            {
                // return without filter
                if (objectClassFilter == null && objectSlotFilter == null)
                {
                    return questMapObject;
                }

                if (questMapObject.IsInstanceOf(objectClassFilter, objectSlotFilter))
                {
                    return questMapObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Return a List of QuestMapObject in the QuestMap.
        /// QuestMapObjectClass filter and QuestMapObjectSlot filter allow to get a specific List of QuestMapObject in the QuestMap.
        /// </summary>
        /// <param name="questMapObjectClass">Filter QuestMapObjectClasss</param>
        /// <param name="questMapObjectSlot">Filter QuestMapObjectSlot</param>
        /// <returns></returns>
        public List<QuestMapObject> FindObjectsOfClass(Type questMapObjectClass, Enum questMapObjectSlot = null)
        {
            return new List<QuestMapObject>(
                this.objects.Where(t => t.IsInstanceOf(questMapObjectClass, questMapObjectSlot))
            );
        }

        /// <summary>
        /// Return a list of required QuestMapObject in the QuestMap by filtering.
        /// </summary>
        /// <param name="objectClassFilter"></param>
        /// <param name="objectSlotFilter"></param>
        /// <returns></returns>
        public List<QuestMapObject> FindRequiredObjects(Type objectClassFilter = null, Enum objectSlotFilter = null)
        {
            return new List<QuestMapObject>(
                this.objects.Where(t =>
                    t is RequireableQuestMapObject &&
                    ((RequireableQuestMapObject)t).IsRequired() &&
                    (objectClassFilter == null || t.IsInstanceOf(objectClassFilter, objectSlotFilter))
                )
            );
        }

        /// <summary>
        /// Return a list of final destination QuestMapObject in the QuestMap.
        /// </summary>
        /// <param name="byClassFilter"></param>
        /// <param name="bySlotFilter"></param>
        /// <returns></returns>
        public List<QuestMapObject> FindFinalDestinationObjects(Type byClassFilter = null, Enum bySlotFilter = null)
        {
            return new List<QuestMapObject>(
                this.objects.Where(t =>
                    t is DestinationableQuestMapObject &&
                    ((DestinationableQuestMapObject)t).IsFinalDestination() &&
                    (byClassFilter == null || t.IsInstanceOf(byClassFilter, bySlotFilter))
                )
            );
        }

        /// <summary>
        /// Comply odd rules for changing position of a QuestMapObject.
        /// </summary>
        /// <param name="questMapObject"></param>
        protected void OnObjectPositionChanged(QuestMapObject questMapObject)
        {
            this.onObjectPositionChanged.Invoke(questMapObject);
            this.onChange.Invoke();
        }

        /// <summary>
        /// Comply odd rules for changing rotation of a QuestMapObject.
        /// </summary>
        /// <param name="questMapObject"></param>
        protected void OnObjectRotationChanged(QuestMapObject questMapObject)
        {
            this.onObjectRotationChanged.Invoke(questMapObject);
            this.onChange.Invoke();
        }

        /// <summary>
        /// Comply odd rules for changing size of a QuestMapObject.
        /// </summary>
        /// <param name="questMapObject"></param>
        protected void OnObjectSizeChanged(QuestMapObject questMapObject)
        {
            this.onObjectSizeChanged.Invoke(questMapObject);
            this.onChange.Invoke();
        }

        /// <summary>
        /// Comply odd rules for changing state of a QuestMapObject.
        /// </summary>
        /// <param name="questMapObject"></param>
        protected void OnObjectStateChanged(QuestMapObject questMapObject)
        {
            this.onObjectStateChanged.Invoke(questMapObject);
            this.onChange.Invoke();
        }
    }
}
