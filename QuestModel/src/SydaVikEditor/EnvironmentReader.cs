/*
 * Builds the editor's side panel from an environment and turns panel items back into new map
 * pieces. Read walks the configured panel entries in order and keeps an entry only when its class
 * implements QuestMapElement, is a strict subclass of a map object or terrain tile, and has a
 * prefab in the environment. It appends one group per kept entry, and one per spacer, to the view,
 * then reselects a requirement and raises the change event. Each panel item records its type and
 * slot text. SelectQuestMapTerrainTile and SelectQuestMapElement later run these through an
 * ordered chain of IsAssignableFrom tests and Enum.Parse to construct the piece, while
 * SelectQuestMapObject and GetSlotType run the same chains from a bare type and slot string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MarkLight;
using System;
using System.Reflection;

namespace SydaVikEditor
{
    /// <summary>
    /// Reads an environment into the editor's side panel and turns panel entries or type and slot
    /// names into map pieces; all members are static.
    /// </summary>
    internal class EnvironmentReader : MonoBehaviour
    {
        /// <summary>
        /// Returns the given environment unchanged in every case; when both the environment and the
        /// view are non-null it also appends panel groups to the view, resets the requirement
        /// selection and raises OnEnvironmentChange.
        /// </summary>
        public static QuestModel.QuestEnvironment Read(QuestModel.QuestEnvironment QuestSceneEnvironment, DOJOEdytorView DOJOEdytorView, DOJOEditorConfiguration dojoEditorConfiguration)
        {
            if (QuestSceneEnvironment != null)
            {
                if (DOJOEdytorView != null)
                {
                    FieldInfo[] fields = QuestSceneEnvironment.GetType().GetFields();
                    List<Type> tileElementsTypes = QuestModel.QuestEnvironment.GetQuestMapElementClasses();

                    // Groups collect in this local list and reach the view in a single AddRange
                    // after the loop, so an exception thrown inside the loop leaves the view's
                    // list as it was. The configuration and its PanelQuestMapObjectTypes list are
                    // dereferenced without a null check, so they must be set whenever the
                    // environment and view are non-null.
                    List<UIQuestMapItemGroup> uiQuestMapItemObjects = new List<UIQuestMapItemGroup>();
                    // Half the right panel width in pixels, e.g. a 400 px panel gives 200.
                    float widthMax = DOJOEdytorView.RightPanelWidth.Pixels / 2;
                    // Passed to every generated item as its image width; same value as widthMax.
                    float imageWidth = DOJOEdytorView.RightPanelWidth.Pixels / 2;
                    // These three sprite variables are shared by every parent and child iteration.
                    // Each branch that reads them assigns all three first, so no value carries
                    // over from a previous entry.
                    Sprite sprite;
                    Sprite background;
                    Sprite background2;
                    // Panel order follows the configuration list, and groups are appended in that
                    // order.
                    foreach (PanelQuestMapObjectType panelQuestMapObjectType in dojoEditorConfiguration.PanelQuestMapObjectTypes)
                    {
                        // A "Spacer" entry becomes an empty group using the spacer template, with
                        // no selected item and no children.
                        if (panelQuestMapObjectType.QuestMapObjectType.objectClass == "Spacer")
                        {
                            // The spacer test is an exact, case-sensitive string comparison on
                            // objectClass, so a differently cased name such as "spacer" is not
                            // treated as a spacer.
                            UIQuestMapItemGroup uiQuestMapItemGroup = new UIQuestMapItemGroup()
                            {
                                SelectedUIQuestMapItem = null,
                                TemplateId = "QuestMapSpacer",
                            };
                            // The spacer group is added at its configured position in the list,
                            // between whatever groups come before and after it in the
                            // configuration.
                            uiQuestMapItemObjects.Add(uiQuestMapItemGroup);
                        }
                        else
                        {
                            // The entry's Class property supplies the runtime type, and a null
                            // here makes the check below skip the entry.
                            Type typeItem = panelQuestMapObjectType.QuestMapObjectType.Class;

                            // Only types exposing the QuestMapElement interface and deriving from
                            // a map object or terrain tile are listed; anything else is skipped
                            // without a log entry.
                            if (typeItem != null && typeItem.GetInterface("QuestMapElement") != null)
                            {
                                // IsSubclassOf is strict, so an entry whose class is exactly
                                // QuestMapObject or QuestMapTerrainTile is rejected and only
                                // derived classes pass. The GetInterface test above matches the
                                // interface by its simple name, case-sensitively.
                                if (typeItem.IsSubclassOf(typeof(QuestModel.QuestMapObject)) || typeItem.IsSubclassOf(typeof(QuestModel.QuestMapTerrainTile))) //Terrain
                                {
                                    // This parse trace is written only in debug builds, while the
                                    // size warning further down is logged in every build whenever
                                    // a sprite exists.
                                    if (Debug.isDebugBuild)
                                    {
                                        Debug.Log("PARSED ELEMENT with class name " + typeItem.Name + " IsInstanceOfType " + typeItem.ToString() + " SLOT " + panelQuestMapObjectType.QuestMapObjectType.objectSlot);
                                    }

                                    // An entry whose environment has no prefab for this type and
                                    // slot is dropped, together with all of its children.
                                    GameObject element = QuestSceneEnvironment.GetPrefabForQuestMapElement(typeItem, panelQuestMapObjectType.QuestMapObjectType.objectSlot);
                                    // Every item is given vertical orientation, set here for the
                                    // parent and set again for each child.
                                    ElementOrientation orientation = ElementOrientation.Vertical;
                                    ElementMargin margin = new ElementMargin(0, 0, 0, 0);

                                    // Past this point only a missing prefab stops the entry. The
                                    // sprites fetched next may still be null, and the item is then
                                    // built anyway with the default template.
                                    if (DOJOEdytorView != null && element != null)
                                    {
                                        // The main sprite and both backgrounds are looked up by
                                        // the same type and slot pair that found the prefab, and
                                        // only the main sprite steers the template choice below.
                                        sprite = QuestSceneEnvironment.GetSpriteForQuestMapElement(typeItem, panelQuestMapObjectType.QuestMapObjectType.objectSlot);
                                        background = QuestSceneEnvironment.GetBackgroundSpriteForQuestMapElement(typeItem, panelQuestMapObjectType.QuestMapObjectType.objectSlot);
                                        background2 = QuestSceneEnvironment.GetBackground2SpriteForQuestMapElement(typeItem, panelQuestMapObjectType.QuestMapObjectType.objectSlot);

                                        // The display name drops "QuestMap" from the class name,
                                        // e.g. QuestMapBridge becomes "Bridge".
                                        UIQuestMapItem uiQuestMapItem = GenerateGridItem(typeItem.Name.Replace("QuestMap", string.Empty), panelQuestMapObjectType.QuestMapObjectType.objectSlot, orientation, sprite, background, background2, imageWidth, typeItem);
                                        string templateItemName = "QuestMapItem";
                                        // The template follows the sprite's shape: height above
                                        // 1.2 times width gives the big template, e.g. 100 by 130.
                                        templateItemName = sprite != null && sprite.rect.height > (sprite.rect.width * 1.2f) ? "BigQuestMapItem" : templateItemName;
                                        // This check runs second, so a width above 1.2 times
                                        // height gives the wide template, e.g. 130 by 100; a
                                        // missing sprite or a nearer-square one keeps the default.
                                        templateItemName = sprite != null && sprite.rect.width > (sprite.rect.height * 1.2f) ? "WideQuestMapItem" : templateItemName;
                                        // At exactly 1.2 times, for example 100 by 120, neither
                                        // strict comparison holds, so the default QuestMapItem
                                        // stays. The warning glues name, size and template
                                        // together with no separator, for example "Bridge width
                                        // 130 height 100WideQuestMapItem".
                                        if(sprite != null)
                                            Debug.LogWarning(typeItem.Name.Replace("QuestMap", string.Empty)+ " width " + sprite.rect.width + " height " + sprite.rect.height + templateItemName);

                                        // The group is added to the list before its children are
                                        // gathered. Since the list holds the same object, children
                                        // added later still show up in it, and a group whose
                                        // children all fail keeps only its parent item.
                                        UIQuestMapItemGroup uiQuestMapItemGroup = new UIQuestMapItemGroup()
                                        {
                                            SelectedUIQuestMapItem = uiQuestMapItem,
                                            TemplateId = templateItemName,
                                        };
                                        uiQuestMapItemObjects.Add(uiQuestMapItemGroup);

                                        // Children are filtered like the parent, and each one also
                                        // needs its own prefab in the environment.
                                        foreach (ConfigQuestMapObjectType questMapElementsTypeChildren in panelQuestMapObjectType.QuestMapObjectTypes)
                                        {
                                            // Children are read only when their parent passed
                                            // every check and had a prefab. A child that fails any
                                            // check is skipped while its siblings are still tried.
                                            Type type = questMapElementsTypeChildren.Class;
                                            if (type != null && type.GetInterface("QuestMapElement") != null)
                                            {
                                                if (type.IsSubclassOf(typeof(QuestModel.QuestMapObject)) || type.IsSubclassOf(typeof(QuestModel.QuestMapTerrainTile))) //Terrain
                                                {
                                                    // Debug builds log each accepted child class and
                                                    // slot in the same shape as the parent trace.
                                                    if (Debug.isDebugBuild)
                                                    {
                                                        Debug.Log("PARSED ELEMENT CHILD with class name " + type.Name + " IsInstanceOfType " + type.ToString() + " SLOT " + questMapElementsTypeChildren.objectSlot);
                                                    }

                                                    // element is reused from the parent; from here on it
                                                    // holds the child's prefab, and only the test just
                                                    // below reads it.
                                                    element = QuestSceneEnvironment.GetPrefabForQuestMapElement(type, questMapElementsTypeChildren.objectSlot);
                                                    orientation = ElementOrientation.Vertical;
                                                    margin = new ElementMargin(0, 0, 0, 0);

                                                    if (DOJOEdytorView != null && element != null)
                                                    {
                                                        sprite = QuestSceneEnvironment.GetSpriteForQuestMapElement(type, questMapElementsTypeChildren.objectSlot);
                                                        background = QuestSceneEnvironment.GetBackgroundSpriteForQuestMapElement(type, questMapElementsTypeChildren.objectSlot);
                                                        background2 = QuestSceneEnvironment.GetBackground2SpriteForQuestMapElement(type, questMapElementsTypeChildren.objectSlot);

                                                        // uiQuestMapItem is overwritten for the child. The
                                                        // group is not affected because it already holds its
                                                        // own reference to the parent item.
                                                        uiQuestMapItem = GenerateGridItem(type.Name.Replace("QuestMap", string.Empty), questMapElementsTypeChildren.objectSlot, orientation, sprite, background, background2, imageWidth, type);
                                                        // The template name is reset to the default first,
                                                        // so neither the parent's template nor a previous
                                                        // child's can leak into this child.
                                                        templateItemName = "QuestMapItem";
                                                        templateItemName = sprite !=null && sprite.rect.height > (sprite.rect.width * 1.2f) ? "BigQuestMapItem" : templateItemName;
                                                        templateItemName = sprite != null && sprite.rect.width > (sprite.rect.height * 1.2f) ? "WideQuestMapItem" : templateItemName;
                                                        if (sprite != null)
                                                            Debug.LogWarning(type.Name.Replace("QuestMap", string.Empty) + " width " + sprite.rect.width + " height " + sprite.rect.height + templateItemName);
                                                        // Unlike the parent, which takes its template from
                                                        // the group, each child item carries its own
                                                        // template id.
                                                        uiQuestMapItem.TemplateId = templateItemName;

                                                        uiQuestMapItemGroup.ChildrenUIQuestMapItems.Add(uiQuestMapItem);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // AddRange appends to whatever the view already lists, and nothing here clears
                    // it, so calling Read twice on the same view shows every group twice.
                    DOJOEdytorView.QuestMapItemObjects.AddRange(uiQuestMapItemObjects);

                    // Selects the last known requirement, or null when the list is empty.
                    DOJOEdytorView.DOJOBlocksRequirementsView.SetValue("QuestMapRequirement", DOJOEdytorView.DOJOBlocksRequirementsView.QuestMapRequirements.LastOrDefault());
                    // The change event fires only after the groups and the requirement selection
                    // are in place, so handlers see the new panel contents.
                    DOJOEdytorView.OnEnvironmentChange.Invoke();
                    return QuestSceneEnvironment;
                }
            }
            // Both return paths hand back the same argument, so the result carries no success
            // signal; whether anything was added shows only in the view.
            return QuestSceneEnvironment;
        }

        #region Auxiliar static

        /// <summary>
        /// CanBeRequired is true only when the type exposes the RequireableQuestMapObject
        /// interface; canBeRequired is not read.
        /// </summary>
        private static UIQuestMapItem GenerateGridItem(string name, string slot, ElementOrientation orientation, Sprite sprite, Sprite background, Sprite background2, float imageWidth, Type t, bool canBeRequired = false)
        {
            // Text appends the raw slot string to the shortened name, for example name "Bridge"
            // with slot "X" gives "BridgeX". Slot keeps the slot string alone, and the Select
            // methods later pass it to Enum.Parse, so it must spell a member of the matched type's
            // Slot enum. Every item starts enabled.
            return new UIQuestMapItem()
            {
                Name = new _string { Value = name },
                Text = new _string { Value = name + slot },
                Slot = new _string { Value = slot },
                Type = t,
                Orientation = orientation,
                IsDisabled = new _bool { Value = false },
                Sprite = sprite,
                Background = background,
                Background2 = background2,
                CanBeRequired = t != null && t.GetInterface("RequireableQuestMapObject") != null ? true : false
            };
        }

        /// <summary>
        /// Builds a new terrain tile for a panel item, or returns null for a null item, a null type
        /// or a non-terrain type.
        /// </summary>
        public static QuestModel.QuestMapTerrainTile SelectQuestMapTerrainTile(UIQuestMapItem selectedUIQuestMapItem)
        {
            // A non-null item with a null Type falls to the else branch and is never type-tested.
            if (selectedUIQuestMapItem != null && selectedUIQuestMapItem.Type != null)
            {
                // IsAssignableFrom matches the item type or any base of the concrete class, so
                // tests run in the order written and the first match wins.
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainHill)))
                {
                    // Enum.Parse throws when the slot text names no member of that Slot enum.
                    QuestModel.QuestMapTerrainHill.Slot sl = (QuestModel.QuestMapTerrainHill.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainHill.Slot), selectedUIQuestMapItem.Slot.Value);
                    // A hill is returned as a QuestMapTerrainTile, so a Type of
                    // QuestMapTerrainTile itself also passes this first test and yields a hill.
                    return new QuestModel.QuestMapTerrainHill(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainPlain)))
                {
                    // This Enum.Parse overload is case-sensitive. It also accepts a numeric string
                    // such as "7" without checking that the number is a defined member.
                    QuestModel.QuestMapTerrainPlain.Slot sl = (QuestModel.QuestMapTerrainPlain.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainPlain.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapTerrainPlain(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainWater)))
                {
                    QuestModel.QuestMapTerrainWater.Slot sl = (QuestModel.QuestMapTerrainWater.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainWater.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapTerrainWater(sl);
                }
                else
                {
                    // Any type that matches none of the three terrain classes returns null here
                    // without logging, and that includes every map object type.
                    return null;
                }
            }
            else
            {
                // The warning fires only for a non-null item whose Type is null, and only in debug
                // builds; a null item returns null silently.
                if (selectedUIQuestMapItem != null && Debug.isDebugBuild)
                {
                    Debug.LogWarning("Error SelectQuestMapTerrainTile null");
                    Debug.LogWarning(selectedUIQuestMapItem.ToString());
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a new map object for a panel item; the order of tests decides which class a
        /// shared base type maps to.
        /// </summary>
        public static QuestModel.QuestMapObject SelectQuestMapElement(UIQuestMapItem selectedUIQuestMapItem, Utils.Direction direction = Utils.Direction.North, int length = 2, int tracks = 1)
        {
            // Branch order decides the class when Type is a shared base. Every returned class
            // converts to QuestMapObject, so a Type of QuestMapObject itself passes the first test
            // and yields an activator.
            if (selectedUIQuestMapItem != null && selectedUIQuestMapItem.Type != null)
            {
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapActivator)))
                {
                    QuestModel.QuestMapActivator.Slot sl = (QuestModel.QuestMapActivator.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivator.Slot), selectedUIQuestMapItem.Slot.Value);
                    // Activators are built with false as their second argument, and the activable
                    // checkpoint, checkpoint and pickable branches below pass false the same way.
                    return new QuestModel.QuestMapActivator(sl, false);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapActivableCheckpoint)))
                {
                    QuestModel.QuestMapActivableCheckpoint.Slot sl = (QuestModel.QuestMapActivableCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivableCheckpoint.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapActivableCheckpoint(sl, false);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapBridge)))
                {
                    QuestModel.QuestMapBridge.Slot sl = (QuestModel.QuestMapBridge.Slot)Enum.Parse(typeof(QuestModel.QuestMapBridge.Slot), selectedUIQuestMapItem.Slot.Value);
                    // Only bridges, conveyors and tracks use the direction argument, which
                    // defaults to North.
                    return new QuestModel.QuestMapBridge(sl, direction);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapCharacter)))
                {
                    QuestModel.QuestMapCharacter.Slot sl = (QuestModel.QuestMapCharacter.Slot)Enum.Parse(typeof(QuestModel.QuestMapCharacter.Slot), selectedUIQuestMapItem.Slot.Value);
                    // Characters always start facing South; the direction argument is not used
                    // here.
                    return new QuestModel.QuestMapCharacter(sl, Utils.Direction.South);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapCheckpoint)))
                {
                    QuestModel.QuestMapCheckpoint.Slot sl = (QuestModel.QuestMapCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapCheckpoint.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapCheckpoint(sl, false);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapCollectible)))
                {
                    QuestModel.QuestMapCollectible.Slot sl = (QuestModel.QuestMapCollectible.Slot)Enum.Parse(typeof(QuestModel.QuestMapCollectible.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapCollectible(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapConveyor)))
                {
                    // Length defaults to 2, the conveyor minimum, so a call without it gives the
                    // shortest conveyor; 0 or a negative length also becomes 2.
                    QuestModel.QuestMapConveyor.Slot sl = (QuestModel.QuestMapConveyor.Slot)Enum.Parse(typeof(QuestModel.QuestMapConveyor.Slot), selectedUIQuestMapItem.Slot.Value);
                    // Conveyor length is clamped to 2..100, e.g. 150 becomes 100.
                    return new QuestModel.QuestMapConveyor(sl, direction, Mathf.Clamp(length, 2, 100), null, false);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapDropZone)))
                {
                    // Drop zones take their slot from the Pickable slot enum.
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), selectedUIQuestMapItem.Slot.Value);
                    // DropZone is tested before Pickable, so a Type assignable from both resolves
                    // to a drop zone rather than a pickable.
                    return new QuestModel.QuestMapDropZone(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapIsland)))
                {
                    QuestModel.QuestMapIsland.Slot sl = (QuestModel.QuestMapIsland.Slot)Enum.Parse(typeof(QuestModel.QuestMapIsland.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapIsland(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapObstacle)))
                {
                    QuestModel.QuestMapObstacle.Slot sl = (QuestModel.QuestMapObstacle.Slot)Enum.Parse(typeof(QuestModel.QuestMapObstacle.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapObstacle(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapPickable)))
                {
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapPickable(sl, false);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapSpecial)))
                {
                    QuestModel.QuestMapSpecial.Slot sl = (QuestModel.QuestMapSpecial.Slot)Enum.Parse(typeof(QuestModel.QuestMapSpecial.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapSpecial(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapTeleport)))
                {
                    QuestModel.QuestMapTeleport.Slot sl = (QuestModel.QuestMapTeleport.Slot)Enum.Parse(typeof(QuestModel.QuestMapTeleport.Slot), selectedUIQuestMapItem.Slot.Value);
                    return new QuestModel.QuestMapTeleport(sl);
                }
                if (selectedUIQuestMapItem.Type.IsAssignableFrom(typeof(QuestModel.QuestMapTrack)))
                {
                    // Both defaults sit at the lowest allowed values. For example, tracks 5 and
                    // length 1 become 3 and 2.
                    QuestModel.QuestMapTrack.Slot sl = (QuestModel.QuestMapTrack.Slot)Enum.Parse(typeof(QuestModel.QuestMapTrack.Slot), selectedUIQuestMapItem.Slot.Value);
                    // Tracks are clamped to 1..3 and length to 2..1000.
                    return new QuestModel.QuestMapTrack(sl, direction, Mathf.Clamp(tracks, 1, 3), Mathf.Clamp(length, 2, 1000));
                }
                else
                {
                    // A Type matching none of the listed classes returns null here without any
                    // warning; only the null-Type path logs.
                    return null;
                }
            }
            else
            {
                // Unlike SelectQuestMapTerrainTile, these warnings are logged in every build, not
                // only in debug builds. A null item still returns null silently.
                if (selectedUIQuestMapItem != null)
                {
                    Debug.LogWarning("Error SelectedUIQuestMapItem null");
                    Debug.LogWarning(selectedUIQuestMapItem.ToString());
                }
                return null;
            }
        }

        /// <summary>
        /// Same mapping as SelectQuestMapElement but from a type and slot name; a null or unmatched
        /// type returns null without logging.
        /// </summary>
        public static QuestModel.QuestMapObject SelectQuestMapObject(Type type, string objectSlot,  Utils.Direction direction = Utils.Direction.North, int length = 2,int tracks = 1)
        {
            // The branch list and its order match SelectQuestMapElement, so the same type and slot
            // text build the same class on both paths, but only as long as the two lists stay in
            // step.
            if ( type!= null )
            {
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapActivator)))
                {
                    // objectSlot goes straight to Enum.Parse. A null string throws
                    // ArgumentNullException and an unknown name throws ArgumentException, so
                    // callers must pass a member name of the matched type's Slot enum.
                    QuestModel.QuestMapActivator.Slot sl = (QuestModel.QuestMapActivator.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivator.Slot), objectSlot);
                    return new QuestModel.QuestMapActivator(sl, false);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapActivableCheckpoint)))
                {
                    QuestModel.QuestMapActivableCheckpoint.Slot sl = (QuestModel.QuestMapActivableCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivableCheckpoint.Slot), objectSlot);
                    return new QuestModel.QuestMapActivableCheckpoint(sl, false);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapBridge)))
                {
                    QuestModel.QuestMapBridge.Slot sl = (QuestModel.QuestMapBridge.Slot)Enum.Parse(typeof(QuestModel.QuestMapBridge.Slot), objectSlot);
                    return new QuestModel.QuestMapBridge(sl, direction);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapCharacter)))
                {
                    QuestModel.QuestMapCharacter.Slot sl = (QuestModel.QuestMapCharacter.Slot)Enum.Parse(typeof(QuestModel.QuestMapCharacter.Slot), objectSlot);
                    // As on the panel path, characters face South whatever direction is passed.
                    return new QuestModel.QuestMapCharacter(sl, Utils.Direction.South);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapCheckpoint)))
                {
                    QuestModel.QuestMapCheckpoint.Slot sl = (QuestModel.QuestMapCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapCheckpoint.Slot), objectSlot);
                    return new QuestModel.QuestMapCheckpoint(sl, false);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapCollectible)))
                {
                    QuestModel.QuestMapCollectible.Slot sl = (QuestModel.QuestMapCollectible.Slot)Enum.Parse(typeof(QuestModel.QuestMapCollectible.Slot), objectSlot);
                    return new QuestModel.QuestMapCollectible(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapConveyor)))
                {
                    QuestModel.QuestMapConveyor.Slot sl = (QuestModel.QuestMapConveyor.Slot)Enum.Parse(typeof(QuestModel.QuestMapConveyor.Slot), objectSlot);
                    // Conveyor length is clamped to 2..100 here as well, for example 1 becomes 2.
                    return new QuestModel.QuestMapConveyor(sl, direction, Mathf.Clamp(length, 2, 100), null, false);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapDropZone)))
                {
                    // Drop zones parse objectSlot against the Pickable slot enum on this path too.
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), objectSlot);
                    return new QuestModel.QuestMapDropZone(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapIsland)))
                {
                    QuestModel.QuestMapIsland.Slot sl = (QuestModel.QuestMapIsland.Slot)Enum.Parse(typeof(QuestModel.QuestMapIsland.Slot), objectSlot);
                    return new QuestModel.QuestMapIsland(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapObstacle)))
                {
                    QuestModel.QuestMapObstacle.Slot sl = (QuestModel.QuestMapObstacle.Slot)Enum.Parse(typeof(QuestModel.QuestMapObstacle.Slot), objectSlot);
                    return new QuestModel.QuestMapObstacle(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapPickable)))
                {
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), objectSlot);
                    return new QuestModel.QuestMapPickable(sl, false);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapSpecial)))
                {
                    QuestModel.QuestMapSpecial.Slot sl = (QuestModel.QuestMapSpecial.Slot)Enum.Parse(typeof(QuestModel.QuestMapSpecial.Slot), objectSlot);
                    return new QuestModel.QuestMapSpecial(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapTeleport)))
                {
                    QuestModel.QuestMapTeleport.Slot sl = (QuestModel.QuestMapTeleport.Slot)Enum.Parse(typeof(QuestModel.QuestMapTeleport.Slot), objectSlot);
                    return new QuestModel.QuestMapTeleport(sl);
                }
                if (type.IsAssignableFrom(typeof(QuestModel.QuestMapTrack)))
                {
                    QuestModel.QuestMapTrack.Slot sl = (QuestModel.QuestMapTrack.Slot)Enum.Parse(typeof(QuestModel.QuestMapTrack.Slot), objectSlot);
                    // Tracks are clamped to 1..3 and length to 2..1000, for example length 5000
                    // becomes 1000.
                    return new QuestModel.QuestMapTrack(sl, direction, Mathf.Clamp(tracks, 1, 3), Mathf.Clamp(length, 2, 1000));
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // With no type there is nothing to test, and objectSlot is never examined, so even
                // a null slot string returns null here without an exception.
                return null;
            }
        }

        /// <summary>
        /// Parses a slot name into the Slot enum of the matching type, with terrain types checked
        /// first; returns null for a null or unmatched type.
        /// </summary>
        public static Enum GetSlotType(Type t, string val)
        {
            // The parsed slot is returned boxed as System.Enum, so callers must cast it to the
            // concrete Slot type they expect.
            if (t != null)
            {
                // Terrain types are tested first. A very general t such as typeof(object), which
                // is assignable from every class, therefore always takes this hill branch, while a
                // specific class picks its own enum.
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainHill)))
                {
                    QuestModel.QuestMapTerrainHill.Slot sl = (QuestModel.QuestMapTerrainHill.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainHill.Slot), val);
                    // Each branch returns as soon as it parses, so at most one Enum.Parse runs per
                    // call.
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainPlain)))
                {
                    QuestModel.QuestMapTerrainPlain.Slot sl = (QuestModel.QuestMapTerrainPlain.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainPlain.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapTerrainWater)))
                {
                    QuestModel.QuestMapTerrainWater.Slot sl = (QuestModel.QuestMapTerrainWater.Slot)Enum.Parse(typeof(QuestModel.QuestMapTerrainWater.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapActivator)))
                {
                    QuestModel.QuestMapActivator.Slot sl = (QuestModel.QuestMapActivator.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivator.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapActivableCheckpoint)))
                {
                    QuestModel.QuestMapActivableCheckpoint.Slot sl = (QuestModel.QuestMapActivableCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapActivableCheckpoint.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapBridge)))
                {
                    QuestModel.QuestMapBridge.Slot sl = (QuestModel.QuestMapBridge.Slot)Enum.Parse(typeof(QuestModel.QuestMapBridge.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapCharacter)))
                {
                    QuestModel.QuestMapCharacter.Slot sl = (QuestModel.QuestMapCharacter.Slot)Enum.Parse(typeof(QuestModel.QuestMapCharacter.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapCheckpoint)))
                {
                    QuestModel.QuestMapCheckpoint.Slot sl = (QuestModel.QuestMapCheckpoint.Slot)Enum.Parse(typeof(QuestModel.QuestMapCheckpoint.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapCollectible)))
                {
                    QuestModel.QuestMapCollectible.Slot sl = (QuestModel.QuestMapCollectible.Slot)Enum.Parse(typeof(QuestModel.QuestMapCollectible.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapConveyor)))
                {
                    QuestModel.QuestMapConveyor.Slot sl = (QuestModel.QuestMapConveyor.Slot)Enum.Parse(typeof(QuestModel.QuestMapConveyor.Slot), val);
                    return sl;
                }
                // Drop zones share the Pickable slot enum.
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapDropZone)))
                {
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapIsland)))
                {
                    QuestModel.QuestMapIsland.Slot sl = (QuestModel.QuestMapIsland.Slot)Enum.Parse(typeof(QuestModel.QuestMapIsland.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapObstacle)))
                {
                    QuestModel.QuestMapObstacle.Slot sl = (QuestModel.QuestMapObstacle.Slot)Enum.Parse(typeof(QuestModel.QuestMapObstacle.Slot), val);
                    return sl;
                }
                // Pickable comes after DropZone, but both branches parse the same Pickable enum,
                // so a t assignable from both gives the same kind of result either way.
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapPickable)))
                {
                    QuestModel.QuestMapPickable.Slot sl = (QuestModel.QuestMapPickable.Slot)Enum.Parse(typeof(QuestModel.QuestMapPickable.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapSpecial)))
                {
                    QuestModel.QuestMapSpecial.Slot sl = (QuestModel.QuestMapSpecial.Slot)Enum.Parse(typeof(QuestModel.QuestMapSpecial.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapTeleport)))
                {
                    QuestModel.QuestMapTeleport.Slot sl = (QuestModel.QuestMapTeleport.Slot)Enum.Parse(typeof(QuestModel.QuestMapTeleport.Slot), val);
                    return sl;
                }
                if (t.IsAssignableFrom(typeof(QuestModel.QuestMapTrack)))
                {
                    QuestModel.QuestMapTrack.Slot sl = (QuestModel.QuestMapTrack.Slot)Enum.Parse(typeof(QuestModel.QuestMapTrack.Slot), val);
                    return sl;
                }
                else
                {
                    // A t that matches no listed class gives null without parsing val, so a bad
                    // slot string throws only once some branch has been taken.
                    return null;
                }
            }
            else
            {
                // A null t returns null before val is looked at, so a null or unknown slot string
                // cannot throw on this path.
                return null;
            }
        }
#endregion
    }
}
