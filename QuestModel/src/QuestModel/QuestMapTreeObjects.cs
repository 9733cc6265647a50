/*
 * Defines the kinds of objects placed on a QuestMap board and the behaviour they share. The
 * abstract base keeps a slot, a grid position, a back-reference to its map and a set of
 * UnityEvents; QuestMap.AddObject fills in the reference and position and subscribes to four of
 * those events, so every state, position, rotation or size change an object raises comes back out
 * of the map as its own events. Tile coverage comes from GetBoundaries, which QuestMap uses for
 * bounds checks and tile lookups. Moves, rotations and conveyor resizing ask the map's
 * CanBePlacedAt before changing anything; rotation and resizing test a throwaway copy and pass the
 * real object as the one to ignore.
 */
namespace QuestModel
{
    using System;
    using UnityEngine.Events;
    using UnityEngine;
    using System.Linq;
    using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
    using static Utils;

    /// <summary>
    /// Pairs an object class with one of its slot values so a kind of object can be described and
    /// compared as one value; the slot name is computed once here, so a null slot makes this
    /// constructor throw.
    /// </summary>
    public struct QuestMapObjectType
    {
        public readonly Type objectClass;
        public readonly Enum objectSlot;
        public readonly string objectSlotName;

        public QuestMapObjectType(Type objectClass, Enum objectSlot)
        {
            this.objectClass = objectClass;
            this.objectSlot = objectSlot;
            this.objectSlotName = objectSlot.ToString();
        }
    }

    public abstract class QuestMapObject : IQuestMapObject, QuestMapElement
    {
        /// <summary>
        /// Null while the object is off any map; AddObject sets it and UnbindFromQuestMap clears
        /// it, and several methods below dereference it without checking.
        /// </summary>
        internal QuestMap questMap;
        /// <summary>
        /// Each subclass stores a value of its own Slot enum here, and comparisons use Enum.Equals,
        /// so values from different enum types never match even when their numbers agree.
        /// </summary>
        protected Enum slot;

        /// <summary>
        /// position on the map, filled in when added
        /// </summary>
        internal Vector2Int position = default(Vector2Int);

        /// <summary>
        /// QuestMap.AddObject adds listeners to these first four events and RemoveObject takes them
        /// off again.
        /// </summary>
        public UnityEvent onStateChanged = new UnityEvent();
        public UnityEvent onPositionChanged = new UnityEvent();
        public UnityEvent onRotationChanged = new UnityEvent();
        public UnityEvent onSizeChanged = new UnityEvent();
        /// <summary>
        /// Raised after the map reference is cleared; conveyors listen to this on their activator.
        /// </summary>
        public UnityEvent onRemovedFromQuestMap = new UnityEvent();

        public Enum GetSlot()
        {
            return this.slot;
        }

        public string GetSlotName()
        {
            return this.slot.ToString();
        }

        public Vector2Int GetPosition()
        {
            return position;
        }

        /// <summary>
        /// this is absolute boundaries in whole quest map when the quest object is placed at this.position
        /// </summary>
        /// <returns></returns>
        public virtual RectInt GetBoundaries()
        {
            // Base footprint is the single tile at the stored position; larger objects override
            // this.
            return new RectInt(position, Vector2Int.one);
        }

        /// <summary>
        /// this is possible boundaries in whole quest map when the quest object is placed at arbitrary relative position
        /// </summary>
        /// <param name="relativePosition"></param>
        /// <returns></returns>
        public RectInt GetBoundariesRelativeTo(Vector2Int relativePosition)
        {
            // Shifts the current footprint by the gap between the requested and the stored
            // position, keeping its shape; e.g. a North bridge stored at (2,3) covers (2,2)-(2,4),
            // so asking about (5,5) gives an offset of (3,2) and a rect from (5,4), 1 wide and 3
            // tall.
            Vector2Int offset = relativePosition - position;
            RectInt boundaries = GetBoundaries();
            boundaries.position += offset;
            return boundaries;
        }

        public bool CanMoveTo(Vector2Int newPosition)
        {
            if (this.questMap == null)
            {
                throw new Exception("Object is not bound to any questMap");
            }
            // No object to ignore is passed here, so the placement rules see this object both at
            // its current place and at the candidate position.
            return this.questMap.CanBePlacedAt(newPosition, this);
        }

        public void MoveTo(Vector2Int newPosition)
        {
            if (!this.CanMoveTo(newPosition))
            {
                throw new Exception("Cannot move object to new position.");
            }

            // The event fires only after the position is stored, so QuestMap's relayed
            // onObjectPositionChanged and onChange listeners read the new value.
            this.position = newPosition;
            onPositionChanged.Invoke();
        }

        public void ForceMoveTo(Vector2Int newPosition)
        {
            // Skips every placement rule and also works while the object is off a map.
            this.position = newPosition;
            onPositionChanged.Invoke();
        }

        public bool CanMoveBy(Vector2Int offset)
        {
            return this.CanMoveTo(this.position + offset);
        }

        public void MoveBy(Vector2Int offset)
        {
            this.MoveTo(this.position + offset);
        }

        public virtual TerrainLevel GetTerrainLevel()
        {
            // Needs the object to be on a map; the level is that of the terrain tile under the
            // stored position.
            return this.questMap.GetTerrainTileAt(this.GetPosition()).GetLevel();
        }

        public bool IsInstanceOf(Type requiredQuestMapObjectClass, Enum requiredQuestMapObjectSlot = null)
        {
            // IsAssignableFrom lets subclasses match a base-class filter; a null slot filter
            // matches any slot, while a null class filter throws on the call.
            if (!requiredQuestMapObjectClass.IsAssignableFrom(this.GetType()))
            {
                return false;
            }

            // no slot requirement
            if (requiredQuestMapObjectSlot != null && !requiredQuestMapObjectSlot.Equals(this.GetSlot()))
            {
                return false;
            }

            return true;
        }

        public bool IsInstanceOf(QuestMapObjectType questMapObjectType)
        {
            return IsInstanceOf(questMapObjectType.objectClass, questMapObjectType.objectSlot);
        }

        public QuestMapObjectType GetObjectType()
        {
            // Built from the runtime type, so it always names the concrete subclass.
            return new QuestMapObjectType(this.GetType(), this.slot);
        }

        internal void UnbindFromQuestMap()
        {
            // The reference is cleared before the event fires, so listeners already see the object
            // as detached; QuestMap.RemoveObject calls this before taking off its own listeners.
            this.questMap = null;
            this.onRemovedFromQuestMap.Invoke();
        }

        /// <summary>
        /// Replaces every event with a new, empty one, which drops all listeners, including those
        /// QuestMap added when the object was placed.
        /// </summary>
        public virtual void Awake()
        {
            // don't copy
            this.onStateChanged = new UnityEvent();
            this.onPositionChanged = new UnityEvent();
            this.onRotationChanged = new UnityEvent();
            this.onSizeChanged = new UnityEvent();
            this.onRemovedFromQuestMap = new UnityEvent();
        }
    }

    /// <summary>
    /// QuestMapCheckpoint with activation mechanics
    /// </summary>
    public class QuestMapActivableCheckpoint : QuestMapObject, RequireableQuestMapObject, InitiallyCompletableQuestMapObject, ActivableQuestMapObject
    {
        public enum Slot { A }

        /// <summary>
        /// One flag serves as both the design-time "initially completed" value and the run-time
        /// activated state.
        /// </summary>
        protected bool isActivated;

        public QuestMapActivableCheckpoint(Slot slot, bool isActivated = false)
        {
            this.slot = slot;
            this.isActivated = isActivated;
        }

        public bool CanSetInitiallyCompletedState()
        {
            return true;
        }

        public bool IsInitiallyCompleted()
        {
            // Initially completed and activated read the same flag, so setting either state
            // changes both.
            return IsActivated();
        }

        public void SetIsInitiallyCompleted(bool isInitiallyCompleted)
        {
            if (!this.CanSetInitiallyCompletedState())
            {
                throw new Exception("Cannot change initially completed state of this object");
            }

            this.isActivated = isInitiallyCompleted;

            onStateChanged.Invoke();
        }

        public bool IsActivated()
        {
            return isActivated;
        }

        public void SetIsActivated(bool isActivated)
        {
            this.isActivated = isActivated;

            onStateChanged.Invoke();
        }

        public bool IsRequired()
        {
            // Always counts toward the requirements, even when it starts activated.
            return true;
        }

        public bool IsRequirementCompleted()
        {
            // The requirement is met exactly when the checkpoint is activated.
            return this.IsActivated();
        }
    }

    /// <summary>
    /// Activator which can be switched on and off
    /// </summary>
    public class QuestMapActivator : QuestMapObject, InitiallyActivableQuestMapObject, ActivableQuestMapObject
    {
        /// <summary>
        /// QuestMap.AddObject inserts objects of exactly this type at the front of its object list
        /// instead of the end.
        /// </summary>
        public enum Slot { A, B, C, D }

        protected bool isActivated;

        public QuestMapActivator(Slot slot, bool isActivated = false)
        {
            this.slot = slot;
            this.isActivated = isActivated;
        }

        public bool CanSetInitiallyActivatedState()
        {
            return true;
        }

        public bool IsInitiallyActivated()
        {
            // There is no separate initial flag; this reports the current activated state.
            return this.IsActivated();
        }

        public void SetIsInitiallyActivated(bool isInitiallyActivated)
        {
            if (!this.CanSetInitiallyActivatedState())
            {
                throw new Exception("Cannot change initially activated state of this object");
            }

            this.isActivated = isInitiallyActivated;

            onStateChanged.Invoke();
        }

        public bool IsActivated()
        {
            return isActivated;
        }

        public void SetIsActivated(bool isActivated)
        {
            // Unlike SetIsInitiallyActivated there is no permission check here, though both raise
            // onStateChanged.
            this.isActivated = isActivated;

            onStateChanged.Invoke();
        }
    }

    public class QuestMapBridge : QuestMapObject, RotateableQuestMapObject, InventoriableQuestMapObject
    {
        public enum Slot { A }
        /// <summary>
        /// Sets the footprint's axis: North and South make it vertical, East and West horizontal.
        /// </summary>
        protected Direction direction;

        public QuestMapBridge(Slot slot, Direction direction)
        {
            this.slot = slot;
            this.direction = direction;
        }

        public Direction GetDirection()
        {
            return this.direction;
        }

        public override RectInt GetBoundaries()
        {
            int x = this.GetPosition().x;
            int y = this.GetPosition().y;

            // The footprint is three tiles centred on the position; e.g. at (4,4) North or South
            // gives RectInt(4,3,1,3) covering y 3 to 5, and East or West gives RectInt(3,4,3,1)
            // covering x 3 to 5.
            if (this.GetDirection() == Direction.North || this.GetDirection() == Direction.South)
                return new RectInt(x, y - 1, 1, 3);
            else
                return new RectInt(x - 1, y, 3, 1);
        }

        public bool CanRotateRight()
        {
            // no map?
            if (this.questMap == null)
            {
                // With no map there is nothing to overlap or leave, so rotation is allowed.
                return true;
            }

            // don't allow overlap to other objects
            QuestMapBridge testQuestMapObject = new QuestMapBridge((Slot)this.slot, Utilities.RotateRight(this.direction));
            // The test bridge has the default position, so CanBePlacedAt shifts its footprint to
            // the real middle; passing this bridge as the ignored object keeps it from blocking
            // its own rotated copy.
            return this.questMap.CanBePlacedAt(this.GetPosition(), testQuestMapObject, this);
        }

        public bool CanRotateLeft()
        {
            // no map?
            if (this.questMap == null)
            {
                return true;
            }

            // don't allow overlap to other objects
            QuestMapBridge testQuestMapObject = new QuestMapBridge((Slot)this.slot, Utilities.RotateLeft(this.direction));
            return this.questMap.CanBePlacedAt(this.GetPosition(), testQuestMapObject, this);
        }

        public bool CanRotate180()
        {
            // A half turn keeps the footprint on the same axis over the same three tiles, so it
            // cannot create a new overlap.
            return true;
        }

        public void RotateRight()
        {
            if (!this.CanRotateRight())
            {
                throw new Exception("Cannot rotate object to the right");
            }

            this.SetDirection(Utilities.RotateRight(this.GetDirection()));
        }

        public void RotateLeft()
        {
            if (!this.CanRotateLeft())
            {
                throw new Exception("Cannot rotate object to the left");
            }

            this.SetDirection(Utilities.RotateLeft(this.GetDirection()));
        }

        public void Rotate180()
        {
            if (!this.CanRotate180())
            {
                throw new Exception("Cannot rotate object 180 degrees");
            }

            this.SetDirection(Utilities.Rotate180(this.GetDirection()));
        }


        public void Pick(QuestInventory toInventory)
        {
            // remove from quest map if any
            if (this.questMap != null)
            {
                // RemoveObject also unbinds the bridge and takes QuestMap's listeners off it
                // before it joins the inventory.
                this.questMap.RemoveObject(this);
            }

            // move to new inventory
            toInventory.AddItem(this);
        }
        /// <summary>
        /// The direction is written directly, with no event, because AddObject below raises
        /// onObjectAdded for the new placement anyway.
        /// </summary>
        public void Leave(QuestInventory fromInventory, QuestMap toQuestMap, Vector2Int onPosition, Direction withDirection)
        {
            // assign direction
            this.direction = withDirection;

            // remove from current inventory
            fromInventory.RemoveItem(this);

            // move to new map
            toQuestMap.AddObject(onPosition, this);
        }

        public override TerrainLevel GetTerrainLevel()
        {
            // bridge ramp tile
            Vector2Int rampPosition = this.GetPosition() + Utilities.Dir2Vec(this.GetDirection());
            // The level of the ramp tile, one Dir2Vec step from the middle in the facing
            // direction, not the tile under the middle.
            return this.questMap.GetTerrainTileAt(rampPosition).GetLevel();
        }

        public bool IsActualBridge()
        {
            // no bridge without a questMap
            if (this.questMap == null)
            {
                return false;
            }

            // compare ramp level with the level under the middle
            TerrainLevel terrainLevel = this.GetTerrainLevel();
            TerrainLevel tileLevel = this.questMap.GetTerrainTileAt(this.GetPosition()).GetLevel();
            // A bridge is real only when the tile under the middle sits on a lower TerrainLevel
            // than the ramp tile.
            return tileLevel < terrainLevel;
        }

        public bool IsParallel(Direction toDirection)
        {
            return Utilities.AreParallel(GetDirection(), toDirection);
        }

        public bool IsMiddle(Vector2Int position)
        {
            // Only the stored position counts as the middle; the other two covered tiles do not.
            return position == GetPosition();
        }

        protected void SetDirection(Direction direction)
        {
            this.direction = direction;

            // Both events fire because a quarter turn swaps the footprint between the vertical and
            // horizontal three-tile shapes.
            onRotationChanged.Invoke();
            onSizeChanged.Invoke();
        }
    }

    /// <summary>
    /// QuestMapCharacter
    /// </summary>
    public class QuestMapCharacter : QuestMapObject, RotateableQuestMapObject
    {
        public enum Slot { Main, A, B, C }

        protected Direction direction;

        public QuestMapCharacter(Slot slot, Direction direction)
        {
            this.slot = slot;
            this.direction = direction;
        }

        /// <summary>
        /// Return true if the character is main character
        /// </summary>
        /// <returns></returns>
        public bool IsMainCharacter()
        {
            // The Main slot marks the main character; the other slots are side characters.
            return this.slot.Equals(Slot.Main);
        }

        public bool IsSideCharacter()
        {
            return !this.IsMainCharacter();
        }

        public Direction GetDirection()
        {
            return this.direction;
        }

        public void SetDirection(Direction direction)
        {
            this.direction = direction;
            // Only rotation is raised, because a character's footprint stays one tile whatever its
            // direction.
            this.onRotationChanged.Invoke();
        }

        public bool CanRotateRight()
        {
            // A one-tile footprint does not change when turned, so every rotation is allowed.
            return true;
        }

        public bool CanRotateLeft()
        {
            return true;
        }

        public bool CanRotate180()
        {
            return true;
        }

        public void RotateRight()
        {
            if (!this.CanRotateRight())
            {
                throw new Exception("Cannot rotate object to the right");
            }

            this.SetDirection(Utilities.RotateRight(this.GetDirection()));
        }

        public void RotateLeft()
        {
            if (!this.CanRotateLeft())
            {
                throw new Exception("Cannot rotate object to the left");
            }

            this.SetDirection(Utilities.RotateLeft(this.GetDirection()));
        }

        public void Rotate180()
        {
            if (!this.CanRotate180())
            {
                throw new Exception("Cannot rotate object 180 degrees");
            }

            this.SetDirection(Utilities.Rotate180(this.GetDirection()));
        }

        public override TerrainLevel GetTerrainLevel()
        {
            if (!this.slot.Equals(Slot.Main))
            {
                // Side characters always report Plain, whatever is under them.
                return TerrainLevel.Plain;
            }

            // The main character takes the highest level among the tile under it and every other
            // object covering that tile; e.g. standing on a bridge middle over a lower tile, it
            // takes the bridge's ramp level.
            TerrainLevel terrainLevel = base.GetTerrainLevel();
            foreach (QuestMapObject questMapObject in this.questMap.GetObjectsAt(this.GetPosition()))
            {
                if (questMapObject == this)
                {
                    continue;
                }

                // update level
                if (questMapObject.GetTerrainLevel() > terrainLevel)
                {
                    terrainLevel = questMapObject.GetTerrainLevel();
                }
            }

            return terrainLevel;
        }
    }

    /// <summary>
    /// QuestMapCheckpoint (X, path, road)
    /// </summary>
    public class QuestMapCheckpoint : QuestMapObject, RequireableQuestMapObject, InitiallyCompletableQuestMapObject
    {
        public enum Slot { X, Path, Road }

        /// <summary>
        /// isChecked is the run-time progress flag, while isInitiallyCompleted is the design-time
        /// setting that Awake copies into it.
        /// </summary>
        protected bool isChecked;
        protected bool isInitiallyCompleted;

        public QuestMapCheckpoint(Slot slot, bool isInitiallyCompleted = false)
        {
            this.slot = slot;
            this.isInitiallyCompleted = isInitiallyCompleted;
        }

        public bool CanSetInitiallyCompletedState()
        {
            // can't set X
            if (this.slot.Equals(Slot.X))
            {
                // X checkpoints must always be completed during play, so their initial state
                // cannot be set.
                return false;
            }

            return true;
        }

        public bool IsInitiallyCompleted()
        {
            return this.isInitiallyCompleted;
        }

        public void SetIsInitiallyCompleted(bool isInitiallyCompleted)
        {
            if (!this.CanSetInitiallyCompletedState())
            {
                throw new Exception("Cannot change initially completed state of this object");
            }

            // Both flags get the value, so the run-time state matches the new initial setting at
            // once.
            this.isChecked = this.isInitiallyCompleted = isInitiallyCompleted;

            onStateChanged.Invoke();
        }

        public bool IsChecked()
        {
            return isChecked;
        }

        public void MarkAsChecked()
        {
            isChecked = true;
            onStateChanged.Invoke();
        }

        public bool IsRequired()
        {
            // A checkpoint that starts completed drops out of the requirements, so
            // FindRequiredObjects skips it.
            if (this.isInitiallyCompleted)
            {
                return false;
            }

            return true;
        }

        public bool IsRequirementCompleted()
        {
            return this.isChecked;
        }

        public override void Awake()
        {
            base.Awake();
            
            // Resets run-time progress to the designed initial state, after the base call has
            // rebuilt the events.
            this.isChecked = this.isInitiallyCompleted;
        }
    }

    /// <summary>
    /// Collectible object
    /// </summary>
    public class QuestMapCollectible : QuestMapObject, RequireableQuestMapObject
    {
        public enum Slot { A, B }

        protected bool isCollected;

        public QuestMapCollectible(Slot slot)
        {
            this.slot = slot;
        }

        public void Collect(QuestCollectableBag toCollectableBag)
        {
            // free from board
            if (this.questMap != null)
            {
                // Taken off the board first, so the map has dropped its listeners before
                // onStateChanged fires below.
                this.questMap.RemoveObject(this);
            }

            // move to anther bag
            toCollectableBag.AddItem(this);
            this.isCollected = true;
            onStateChanged.Invoke();
        }

        public bool IsRequired()
        {
            // Every collectible counts toward the requirements until it has been collected.
            return true;
        }

        public bool IsRequirementCompleted()
        {
            return this.isCollected;
        }
    }

    /// <summary>
    /// A QuestMapObject with conveyor functionality
    /// </summary>
    public class QuestMapConveyor : QuestMapObject, InitiallyActivableQuestMapObject, ActivatorAwareQuestMapObject
    {
        public enum Slot { A }
        /// <summary>
        /// The constructor rejects shorter lengths, and CanUpdatePositions applies the same limit
        /// to a computed length.
        /// </summary>
        public const int MIN_LENGTH = 2;

        protected bool isInitiallyActivated;
        protected QuestMapActivator activator;
        protected Direction direction;
        protected int length;

        public QuestMapConveyor(Slot slot, Direction direction, int length, QuestMapActivator activator = null, bool isInitiallyActivated = false)
        {
            if (length < MIN_LENGTH)
            {
                throw new Exception("Length of conveyor has to be at least " + MIN_LENGTH);
            }

            this.slot = slot;
            this.direction = direction;
            this.length = length;
            this.isInitiallyActivated = isInitiallyActivated;
            // Goes through SetActivator so the conveyor is subscribed to the activator's removal
            // event from the start.
            this.SetActivator(activator);
        }

        public bool CanSetInitiallyActivatedState()
        {
            return true;
        }

        public bool IsInitiallyActivated()
        {
            return isInitiallyActivated;
        }

        public void SetIsInitiallyActivated(bool isInitiallyActivated)
        {
            if (!this.CanSetInitiallyActivatedState())
            {
                throw new Exception("Cannot change initially activated state of this object");
            }

            this.isInitiallyActivated = isInitiallyActivated;

            onStateChanged.Invoke();
        }
        public bool CanHaveActivator()
        {
            return true;
        }
        public QuestMapActivator GetActivator()
        {
            return this.activator;
        }
        public bool HasActivator()
        {
            return this.activator != null;
        }

        public void SetActivator(QuestMapActivator activator)
        {
            // unsubscribe event from old activator
            if (this.activator != null)
            {
                // The old activator's listener is removed first, so a replaced activator leaving
                // the map no longer clears this field.
                this.activator.onRemovedFromQuestMap.RemoveListener(OnActivatorRemovedFromQuestMap);
            }

            // subscribe event to new activator
            if (activator != null)
            {
                activator.onRemovedFromQuestMap.AddListener(OnActivatorRemovedFromQuestMap);
            }


            this.activator = activator;
            onStateChanged.Invoke();
        }

        public Direction GetDirection()
        {
            return this.direction;
        }

        public int GetLength()
        {
            return this.length;
        }

        public Vector2Int GetStartPosition()
        {
            return this.GetPosition();
        }

        public Vector2Int GetEndPosition()
        {
            // Reached by stepping length times along Dir2Vec of the direction from the start
            // position.
            return this.GetPosition() + Utilities.Dir2Vec(GetDirection()) * this.GetLength();
        }

        public bool CanUpdatePositions(Vector2Int startPosition, Vector2Int endPosition)
        {
            // not valid without a quest map
            if (questMap == null)
            {
                return false;
            }

            // require 1 of direction
            if (startPosition.y != endPosition.y && startPosition.x != endPosition.x)
            {
                // Start and end must share a row or a column, so diagonal drags are refused.
                return false;
            }

            Direction newDirection = Utilities.Vec2Dir(endPosition - startPosition);
            // Length counts both end tiles; e.g. start (2,2) and end (2,5) give magnitude 3 and a
            // length of 4.
            int newLength = (int)(endPosition - startPosition).magnitude + 1;

            // require valid length
            if (newLength < MIN_LENGTH)
            {
                return false;
            }

            // check by a fake conveyor
            QuestMapConveyor testQuestMapObject = new QuestMapConveyor((Slot)this.slot, newDirection, newLength);
            // A fresh conveyor with no activator stands in for the new shape, and this one is
            // ignored so its current tiles do not block the check.
            return this.questMap.CanBePlacedAt(startPosition, testQuestMapObject, this);
        }

        public void UpdatePositions(Vector2Int startPosition, Vector2Int endPosition)
        {
            if (!this.CanUpdatePositions(startPosition, endPosition))
            {
                throw new Exception("Cannot update points");
            }

            // Position and direction are set without onPositionChanged or onRotationChanged; only
            // onSizeChanged fires, so listeners learn of the whole change through that one event.
            this.position = startPosition;
            this.direction = Utilities.Vec2Dir(endPosition - startPosition);
            this.length = (int)(endPosition - startPosition).magnitude;

            onSizeChanged.Invoke();
        }
        public override RectInt GetBoundaries()
        {
            // South and West use a negative size, and the offset of 1 makes the flipped rect still
            // start at the conveyor's own tile.
            Vector2Int size = Vector2Int.one;
            Vector2Int offset = new Vector2Int();

            if (this.GetDirection() == Direction.North) size = new Vector2Int(1, this.length);
            if (this.GetDirection() == Direction.South) size = new Vector2Int(1, -this.length);
            if (this.GetDirection() == Direction.East) size = new Vector2Int(this.length, 1);
            if (this.GetDirection() == Direction.West) size = new Vector2Int(-this.length, 1);

            if (size.x < 0) offset.x = 1;
            if (size.y < 0) offset.y = 1;

            // Return RectInt at position
            RectInt rect = new RectInt(this.GetPosition() + offset, size);
            // Rebuilt from the min and max edges so the size is positive; e.g. at (5,3) going
            // South with length 3, the rect at (5,4) with size (1,-3) becomes (5,1,1,3), covering
            // y 1 to 3.
            return new RectInt(rect.xMin, rect.yMin, rect.xMax - rect.xMin, rect.yMax - rect.yMin);
        }

        protected void OnActivatorRemovedFromQuestMap()
        {
            // Called through the listener that SetActivator added; the field is cleared without
            // raising onStateChanged.
            activator = null;
        }
    }

    /// <summary>
    /// QuestMapDropZone
    /// </summary>
    public class QuestMapDropZone : QuestMapObject
    {
        /// <summary>
        /// Its slot is a value of QuestMapPickable.Slot, so slot filters must use that enum to
        /// match drop zones.
        /// </summary>
        public QuestMapDropZone(QuestMapPickable.Slot slot)
        {
            this.slot = slot;
        }
    }

    /// <summary>
    /// QuestMapIsland
    /// </summary>
    public class QuestMapIsland : QuestMapObject
    {
        public enum Slot { A }

        /// <summary>
        /// With no argument, the island is given slot A.
        /// </summary>
        public QuestMapIsland(Slot slot = Slot.A)
        {
            this.slot = slot;
        }
    }

    /// <summary>
    /// QuestMapObstacle
    /// </summary>
    public class QuestMapObstacle : QuestMapObject
    {
        public enum Slot { A, B, C, D, E, F, G, H }

        /// <summary>
        /// Obstacles have no behaviour of their own beyond their slot and the base one-tile
        /// footprint.
        /// </summary>
        public QuestMapObstacle(Slot slot)
        {
            this.slot = slot;
        }
    }
}
