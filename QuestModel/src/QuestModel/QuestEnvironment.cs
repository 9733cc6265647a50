/*
 * Resolves the sprites and prefab for each quest map element slot from a theme asset. Each lookup
 * turns the element class name and slot name into a field name, finds that public field by
 * reflection and reads one member of its EnvironmentDefiniton. When that member is null and a
 * master environment is set, the same lookup runs on the master, so a theme only has to fill the
 * slots it changes. GetQuestMapElementSlotNames works the other way: it lists the slot names for a
 * class from the fields present, and can keep only those whose prefab resolves through the chain.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;

using I2.Loc;

namespace QuestModel
{
    /// <summary>
    /// Sprites and prefab for one map element slot; a null member falls back to the master
    /// environment.
    /// </summary>
    [System.Serializable]
    public class EnvironmentDefiniton
    {
        /// <summary>
        /// Each member is resolved separately, because every getter falls back only when its own
        /// member is null; a slot can take its sprite from this theme and its prefab from the
        /// master.
        /// </summary>
        public Sprite sprite;
        public Sprite background;
        public Sprite background2;
        public GameObject prefab;
    }

    /// <summary>
    /// Visual theme asset. Field names must be the element class name without "QuestMap" plus the
    /// slot name, with a lowercase first letter, because lookups find them by reflection.
    /// </summary>
    [CreateAssetMenu(fileName = "QuestEnvironment", menuName = "Scottie/QuestEnvironment")]
    public class QuestEnvironment : ScriptableObject
    {
        [Header("Identification")]
        public int id;
        /// <summary>
        /// This field hides UnityEngine.Object.name; GetName uses the localized nameTerm instead.
        /// </summary>
        public string name;
        public string nameTerm;
        public Sprite thumbnail;

        /// <summary>
        /// Consulted by every getter when this theme's member is null. A null master ends the
        /// chain, and the null value is returned to the caller.
        /// </summary>
        [Header("Base environment")]
        public QuestEnvironment masterEnvironment;
        
        [Header("Screen UI sprites")]
        public Color screenBackgroundColor;
        public Sprite screenFrameSprite;
        public Sprite screenCharacterIconSprite;

        [Header("Quest Editor settings")]
        public Color editorSelectionColor;
        public Sprite editorSprites;
        public TMP_SpriteAsset editorTextMeshProSprites;

        /// <summary>
        /// Field names follow the lookup rule: QuestMapTerrainPlain with slot "Primary" reads
        /// terrainPlainPrimary, and the slot names listed for that class are Primary, Path and
        /// Jetty.
        /// </summary>
        [Header("Terrain - plain")]
        public EnvironmentDefiniton terrainPlainPrimary;
        public EnvironmentDefiniton terrainPlainPath;
        public EnvironmentDefiniton terrainPlainJetty;

        [Header("Terrain - water")]
        public EnvironmentDefiniton terrainWaterPrimary;
        public EnvironmentDefiniton terrainWaterSecondary;

        [Header("Terrain - hill")]
        public EnvironmentDefiniton terrainHillPrimary;

        [Header("Obstacles")]
        public EnvironmentDefiniton obstacleA;
        public EnvironmentDefiniton obstacleB;
        public EnvironmentDefiniton obstacleC;
        public EnvironmentDefiniton obstacleD;
        public EnvironmentDefiniton obstacleE;
        public EnvironmentDefiniton obstacleF;
        public EnvironmentDefiniton obstacleG;
        public EnvironmentDefiniton obstacleH;

        [Header("Islands")]
        public EnvironmentDefiniton islandA;

        /// <summary>
        /// QuestMapCharacter with slot "Main" reads characterMain. Only these four fields start
        /// with "character", so the slot names for that class are Main, A, B and C.
        /// </summary>
        [Header("Characters")]
        public EnvironmentDefiniton characterMain;
        public EnvironmentDefiniton characterA;
        public EnvironmentDefiniton characterB;
        public EnvironmentDefiniton characterC;

        [Header("Checkpoints")]
        public EnvironmentDefiniton checkpointX;
        public EnvironmentDefiniton checkpointPath;
        public EnvironmentDefiniton checkpointRoad;

        /// <summary>
        /// The lowercased "questmapactivablecheckpointa" does not start with "questmapcheckpoint",
        /// so this field is listed only under QuestMapActivableCheckpoint and not as a checkpoint
        /// slot.
        /// </summary>
        [Header("Activable Checkpoints")]
        public EnvironmentDefiniton activableCheckpointA;

        [Header("Activators")]
        public EnvironmentDefiniton activatorA;
        public EnvironmentDefiniton activatorB;
        public EnvironmentDefiniton activatorC;
        public EnvironmentDefiniton activatorD;

        [Header("Collectibles")]
        public EnvironmentDefiniton collectibleA;
        public EnvironmentDefiniton collectibleB;

        [Header("Pickable Bridges")]
        public EnvironmentDefiniton bridgeA;

        [Header("Pickable & Droppable")]
        public EnvironmentDefiniton pickableA;
        public EnvironmentDefiniton dropZoneA;

        [Header("Conveyor")]
        public EnvironmentDefiniton conveyorA;

        [Header("Teleports")]
        public EnvironmentDefiniton teleportA;
        public EnvironmentDefiniton teleportB;
        public EnvironmentDefiniton teleportC;
        public EnvironmentDefiniton teleportD;

        [Header("Track")]
        public EnvironmentDefiniton trackA;

        [Header("Special")]
        public EnvironmentDefiniton specialEnvelopeA;
        public EnvironmentDefiniton specialEnvelopeB;
        public EnvironmentDefiniton specialFinish;

        /// <summary>
        /// These are Sprite fields, not EnvironmentDefiniton, so GetQuestMapElementSlotNames skips
        /// them even though their names start with "activator". They are read only through
        /// GetActivatorMarkerSprite.
        /// </summary>
        [Header("Linked Activator Markers")]
        public Sprite activatorMarkerA;
        public Sprite activatorMarkerB;
        public Sprite activatorMarkerC;
        public Sprite activatorMarkerD;

        public int GetId()
        {
            return this.id;
        }

        /// <summary>
        /// Translates nameTerm on every call, so the result follows the current language; the name
        /// field plays no part here.
        /// </summary>
        public string GetName()
        {
            return LocalizationManager.GetTranslation(nameTerm);
        }

        public Sprite GetThumbnail()
        {
            return this.thumbnail;
        }

        /// <summary>
        /// Builds a new list on every call, so a caller that changes the returned list does not
        /// affect later calls.
        /// </summary>
        public static List<Type> GetQuestMapElementClasses()
        {
            return new List<Type> {
                typeof(QuestMapTerrainPlain),
                typeof(QuestMapTerrainWater),
                typeof(QuestMapTerrainHill),
                typeof(QuestMapObstacle),
                typeof(QuestMapIsland),
                typeof(QuestMapCharacter),
                typeof(QuestMapCheckpoint),
                typeof(QuestMapActivableCheckpoint),
                typeof(QuestMapActivator),
                typeof(QuestMapCollectible),
                typeof(QuestMapBridge),
                typeof(QuestMapPickable),
                typeof(QuestMapDropZone),
                typeof(QuestMapConveyor),
                typeof(QuestMapTeleport),
                typeof(QuestMapTrack),
                typeof(QuestMapSpecial)
            };
        }

        /// <summary>
        /// Example: for QuestMapTeleport, the fields teleportA to teleportD give the slots A, B, C
        /// and D. With onlyWithPrefab set, a slot stays only if its prefab is non-null here or
        /// somewhere along the master chain, because the check reuses GetPrefabForQuestMapElement.
        /// </summary>
        public List<string> GetQuestMapElementSlotNames(Type questMapElementClass, bool onlyWithPrefab = false)
        {
            var slotNames = new List<string>();

            // Scans every EnvironmentDefiniton field, so adding a field with the right name adds a
            // slot without code changes.
            foreach (var field in typeof(QuestEnvironment).GetFields())
            {
                // Is a valid element class?

                if (field.FieldType != typeof(EnvironmentDefiniton))
                {
                    continue;
                }

                // Has the same object type?                    

                var fieldName = "QuestMap" + field.Name;

                // Compared case-insensitively: "QuestMap" + "obstacleA" starts with
                // "QuestMapObstacle", leaving slot name "A".
                if (!fieldName.ToLowerInvariant().StartsWith(questMapElementClass.Name.ToLowerInvariant()))
                {
                    // A prefix match can also pick up a longer class name, such as
                    // "QuestMapActivator" against an activableCheckpoint field, so prefixes may
                    // need care.
                    continue;
                }

                // Is a slot name? 

                var slotName = fieldName.Substring(questMapElementClass.Name.Length);

                // Has an environment definiton with prefab?

                if (onlyWithPrefab && GetPrefabForQuestMapElement(questMapElementClass, slotName) == null)
                {
                    continue;
                }

                // Add slot name

                slotNames.Add(slotName);
            }

            // An empty list means that no EnvironmentDefiniton field name matches the class
            // prefix.
            return slotNames;
        }

        /// <summary>
        /// Returns null only when neither this theme nor any master in its chain defines a prefab
        /// for the slot.
        /// </summary>
        public GameObject GetPrefabForQuestMapElement(Type questMapElementClass, string questMapElementSlotName)
        {
            var field = GetFieldForQuestMapClass(questMapElementClass.Name, questMapElementSlotName);
            // The field must exist; an unknown class or slot gives null from GetField and this
            // line throws NullReferenceException.
            var prefab = ((EnvironmentDefiniton) field.GetValue(this)).prefab;

            if (prefab == null && masterEnvironment != null)
            {
                // Falls back to the master recursively, so a chain of themes resolves to the first
                // one that defines a prefab.
                return masterEnvironment.GetPrefabForQuestMapElement(questMapElementClass, questMapElementSlotName);
            }

            return prefab;
        }

        /// <summary>
        /// Uses the element's runtime type, so a subclass of an element class would look up fields
        /// named after the subclass, not after its base class.
        /// </summary>
        public GameObject GetPrefabForQuestMapElement(QuestMapElement questMapElement)
        {
            return GetPrefabForQuestMapElement(questMapElement.GetType(), questMapElement.GetSlotName());
        }

        public Sprite GetSpriteForQuestMapElement(Type questMapElementClass, string questMapElementSlotName)
        {
            var field = GetFieldForQuestMapClass(questMapElementClass.Name, questMapElementSlotName);
            var sprite = ((EnvironmentDefiniton) field.GetValue(this)).sprite;

            if (sprite == null && masterEnvironment != null)
            {
                return masterEnvironment.GetSpriteForQuestMapElement(questMapElementClass, questMapElementSlotName);
            }

            return sprite;
        }

        /// <summary>
        /// Both background members are resolved independently of each other and of sprite; a master
        /// can supply background2 while this theme supplies background.
        /// </summary>
        public Sprite GetBackgroundSpriteForQuestMapElement(Type questMapElementClass, string questMapElementSlotName)
        {
            var field = GetFieldForQuestMapClass(questMapElementClass.Name, questMapElementSlotName);
            var sprite = ((EnvironmentDefiniton) field.GetValue(this)).background;

            if (sprite == null && masterEnvironment != null)
            {
                return masterEnvironment.GetBackgroundSpriteForQuestMapElement(questMapElementClass, questMapElementSlotName);
            }

            return sprite;
        }

        public Sprite GetBackground2SpriteForQuestMapElement(Type questMapElementClass, string questMapElementSlotName)
        {
            var field = GetFieldForQuestMapClass(questMapElementClass.Name, questMapElementSlotName);
            var sprite = ((EnvironmentDefiniton) field.GetValue(this)).background2;

            if (sprite == null && masterEnvironment != null)
            {
                return masterEnvironment.GetBackground2SpriteForQuestMapElement(questMapElementClass, questMapElementSlotName);
            }

            return sprite;
        }

        /// <summary>
        /// Uses the element's runtime type and stored slot name, like the prefab overload taking an
        /// element.
        /// </summary>
        public Sprite GetSpriteForQuestMapElement(QuestMapElement questMapElement)
        {
            return GetSpriteForQuestMapElement(questMapElement.GetType(), questMapElement.GetSlotName());
        }

        /// <summary>
        /// QuestMapObjectType carries the class and slot as data, so a sprite can be found without
        /// an element instance.
        /// </summary>
        public Sprite GetSpriteForQuestMapElement(QuestMapObjectType questMapObjectType)
        {
            return GetSpriteForQuestMapElement(questMapObjectType.objectClass, questMapObjectType.objectSlotName);
        }

        public Sprite GetActivatorMarkerSprite(Enum slot)
        {
            // Marker sprites follow the same naming rule: "ActivatorMarker" + slot gives the
            // activatorMarkerA field.
            var field = GetFieldForQuestMapClass("QuestMapActivatorMarker", slot.ToString());
            // A marker field that is unset gives null, and the cast lets that through, which leads
            // to the master lookup below. The slot enum's member name supplies the suffix, so a
            // member A reads activatorMarkerA.
            var sprite = (Sprite) field.GetValue(this);

            if (sprite == null && masterEnvironment != null)
            {
                return masterEnvironment.GetActivatorMarkerSprite(slot);
            }

            return sprite;
        }

        /// <summary>
        /// The result goes straight to GetValue in every caller, so the built name must match a
        /// declared public field exactly after this transform.
        /// </summary>
        protected System.Reflection.FieldInfo GetFieldForQuestMapClass(string className, string slotName)
        {
            // Deference slot name

            var questClassKey = className.Replace("QuestMap", String.Empty);
            // Replace removes every occurrence of "QuestMap", not only a leading one. For example,
            // "QuestMapActivatorMarker" becomes "ActivatorMarker", and with slot "B" this gives
            // "ActivatorMarkerB" before the first letter is lowered.
            var questClassField = questClassKey + slotName;
            // Lowercases only the first character: "Terrain" + "Water" + "Primary" becomes
            // terrainWaterPrimary.
            questClassField = Char.ToLowerInvariant(questClassField[0]) + questClassField.Substring(1);

            // Searches the runtime type of this asset, so public fields declared on a subclass of
            // QuestEnvironment can also serve as slots.
            return this.GetType().GetField(questClassField);
        }
    }
}
