/*
 * Runs a grid-based quest map editor as one MarkLight view. Start builds the scene containers and
 * marker sprites, then either creates a fresh quest with a centred main character or rebuilds
 * LoadingSceneManager.currentQuest; both paths store the QuestMap that every edit works on. Grid
 * pointer events (click, begin drag, drag, end drag) and the button handlers branch on the
 * EditorMode state machine to place, move, delete, resize, flip, rotate or link objects and to
 * paint terrain, keeping in-progress state in shared fields such as CurrentQuestMapObject,
 * ElementToModify and BigObjectPlacementPosition. Each map change raises OnLevelModified, whose
 * handler revalidates the quest, flags palette groups holding the erroring object class and
 * recomputes which palette entries still fit. Placement previews tint sprites white where
 * something fits and grey elsewhere, and the new-quest path requires DOJOManager.instance to
 * exist.
 */
using MarkLight;
using MarkLight.Views;
using MarkLight.Views.UI;
using QuestModel;
using TerrainLevel = QuestModel.QuestMapTerrainTile.TerrainLevel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using static Utils;

namespace SydaVikEditor
{
    /// <summary>
    /// Singleton editor view. Its QuestSceneBuilder and QuestRequirementsBuilder components are
    /// attached at runtime by InitializeView, and much of its interface state lives in public
    /// _bool, _string and ElementSize fields whose Value the handlers set to show, hide or size
    /// parts of the interface.
    /// </summary>
    [ExcludeComponent("SpriteRenderer")]
    [ExcludeComponent("QuestSceneBuilder")]
    [ExcludeComponent("QuestRequirementsBuilder")]
    public class DOJOEdytorView : ViewSingleton<DOJOEdytorView>
    {

        /// <summary>
        /// Raised once at the end of InitializeView, after the quest has been created or loaded and
        /// the scene has been built, in both branches.
        /// </summary>
        public UnityEvent OnViewInitialized = new UnityEvent();

        /// <summary>
        /// HandlerLanguageChanged is subscribed to this in Initialize and re-notifies the text
        /// bindings of every palette group and child item.
        /// </summary>
        public UnityEvent OnLanguageChanged = new UnityEvent();

        public UnityEvent OnLevelCreated = new UnityEvent();
        public UnityEvent OnLevelLoad = new UnityEvent();

        /// <summary>
        /// The second argument decides whether the current and dragged objects are regenerated from
        /// their type and slot; the activation and completion toggles pass false so
        /// CurrentQuestMapObject keeps referring to the map object they just edited.
        /// </summary>
        public UnityBool2Event OnLevelModified = new UnityBool2Event();

        public UnityEvent OnThemeChanged = new UnityEvent();

        /// <summary>
        /// Raised only by the EditorMode setter, and only when the mode actually changes.
        /// HandlerEditorModeChange is removed and re-added in both Awake and Initialize, so running
        /// both still leaves a single subscription.
        /// </summary>
        public UnityEvent OnEditorModeChange = new UnityEvent();
        public UnityEvent OnEnvironmentChange = new UnityEvent();

        public System.Random R = new System.Random();

        private MarkLight.Animation.ViewFieldAnimator Animator = new MarkLight.Animation.ViewFieldAnimator();

        /// <summary>
        /// Palette groups for the right panel. Each group has a SelectedUIQuestMapItem and its
        /// ChildrenUIQuestMapItems, and CheckPanelsState enables, disables or swaps the selected
        /// child of each group as the map fills up. Initialize replaces this instance with a new
        /// empty list.
        /// </summary>
        public ObservableList<UIQuestMapItemGroup> QuestMapItemObjects = new ObservableList<UIQuestMapItemGroup>();
        /// <summary>
        /// Children of one group shown in the child panel; ShowTerrainsChildsPanel and
        /// CheckPanelsState replace its contents with a group's children.
        /// </summary>
        public ObservableList<UIQuestMapItem> ChildrenUIQuestMapItems = new ObservableList<UIQuestMapItem>();
        /// <summary>
        /// Filled on entering ConnectActivables with the map objects whose type implements
        /// ActivatorAwareQuestMapObject, and cleared by DisableSelectOptionsMode.
        /// </summary>
        public ObservableList<QuestMapObject> ObjectsPossibleToActivate = new ObservableList<QuestMapObject>();

        /// <summary>
        /// Recomputed from currentQuest.IsValid() when a quest is loaded and after each level
        /// modification.
        /// </summary>
        public _bool ValidQuest = new _bool { Value = true };

        /// <summary>
        /// Both builders are added with AddComponent in InitializeView, so they are null until
        /// Start has run; the tint methods walk the containers through QuestSceneBuilder.
        /// </summary>
        public QuestSceneBuilder QuestSceneBuilder;
        public QuestRequirementsBuilder QuestRequirementsBuilder;
        /// <summary>
        /// The map every edit works on: created in the new-quest branch of InitializeView or taken
        /// from the loaded quest in the other branch.
        /// </summary>
        public QuestMap QuestMap;

        public Vector2Int CurrentDragGridPositon = new Vector2Int(-1, -1);

        public GameObject Scene;
        /// <summary>
        /// Children of the EditorScene object created in InitializeView. The tiles and objects
        /// containers are handed to QuestSceneBuilder and their direct children are scanned by the
        /// tinting methods, SelectionContainer holds the marker sprites, and ActivationContainer
        /// parents the cloned link markers.
        /// </summary>
        public GameObject TilesContainer;
        public GameObject ObjectsContainer;
        public GameObject InventoryContainer;
        public GameObject SelectionContainer;
        public GameObject ActivationContainer;

        /// <summary>
        /// Found by name in Initialize; the tutorial handlers change the sorting order of its
        /// Canvas.
        /// </summary>
        public GameObject MainCanvas;

        /// <summary>
        /// previousEditorMode keeps the mode that was active before the latest real change;
        /// HandlerEditorModeChange uses it to undo the ConnectActivables layout, and CancelEdit
        /// uses it to bring the right panel back after PanelDrag.
        /// </summary>
        protected EditorMode currentEditorMode;
        protected EditorMode previousEditorMode;

        /// <summary>
        /// Assigning the mode the editor already has does nothing, so no handler runs; code that
        /// needs the handler to run again passes through another mode first, as GameGridMouseClick
        /// does with Normal followed by Place.
        /// </summary>
        public EditorMode EditorMode
        {
            get
            {
                return currentEditorMode;
            }
            set
            {
                if (currentEditorMode != value)
                {
                    previousEditorMode = currentEditorMode;
                    currentEditorMode = value;
                    EditorModeText.Value = value.ToString();
                    OnEditorModeChange.Invoke();
                }
            }
        }

        /// <summary>
        /// RightPanelGroupToggle slides the right panel off screen by exactly this width.
        /// </summary>
        public ElementSize RightPanelWidth = new ElementSize(260, ElementSizeUnit.Pixels);
        public ElementSize RightPanelIconHeight = new ElementSize(180, ElementSizeUnit.Pixels);

        /// <summary>
        /// Set by ContexMenuSizeCalculate to the on-screen size of one world unit, so context
        /// buttons match a grid cell.
        /// </summary>
        public ElementSize ContexButtonWidthAndHeight = new ElementSize(64, ElementSizeUnit.Pixels);
        /// <summary>
        /// Mirrors the camera background colour taken from the current environment.
        /// </summary>
        public _Color CameraBackgroundColor = new _Color { Value = Color.white };

        /// <summary>
        /// Marker objects built under SelectionContainer in InitializeView; the public
        /// SpriteRenderer fields below are their renderers.
        /// </summary>
        [HideInInspector] private GameObject SelectionContainerGameObject;
        [HideInInspector] private GameObject ClickContainerGameObject;
        [HideInInspector] private GameObject CornerTopLeftGameObject;
        [HideInInspector] private GameObject CornerBottomRightGameObject;

        /// <summary>
        /// Templates for link markers. Their own renderers stay disabled, while
        /// EnableSelectOptionsMode and GameGridMouseClick clone them with Instantiate under
        /// ActivationContainer and enable the clones.
        /// </summary>
        [HideInInspector] private GameObject ActivableAssignedGameObject;
        [HideInInspector] private GameObject ActivableNotAssignedGameObject;

        /// <summary>
        /// Tiled selection rectangle whose size is set in grid units to the footprint of the
        /// selected or dragged object.
        /// </summary>
        [HideInInspector] public SpriteRenderer SelectionContainerSpriteRenderer;
        /// <summary>
        /// Small marker at the anchor cell of a conveyor or track being drawn.
        /// </summary>
        [HideInInspector] public SpriteRenderer ClickContainerSpriteRenderer;

        [HideInInspector] public SpriteRenderer CornerTopLeftSpriteRenderer;
        [HideInInspector] public SpriteRenderer CornerBottomRIghtSpriteRenderer;

        [HideInInspector] public SpriteRenderer ActivatorNotAssignedSpriteRenderer;
        [HideInInspector] public SpriteRenderer ActivatorAssignedSpriteRenderer;


        /// <summary>
        /// Serves both as the palette object about to be placed and as the object selected on the
        /// map; MoveSelection, the placement methods, the resize handlers and CanPlaceItemAt all
        /// overwrite it.
        /// </summary>
        public QuestMapObject CurrentQuestMapObject;
        public QuestMapTerrainTile CurrentQuestMapTerrainTile;
        /// <summary>
        /// Direction used when HandlerLevelModified and PlaceItem regenerate elements;
        /// CanPlaceItemAt and CanDropItemAt update it whenever they test a bridge.
        /// </summary>
        public Direction CurrentQuestMapObjectDirection;

        /// <summary>
        /// Counterparts of the two fields above for a palette item dragged onto the grid. They are
        /// rebuilt by the DragedUIQuestMapItemGroup setter, and CheckPlacement overwrites the
        /// object with each shape it tests.
        /// </summary>
        public QuestMapObject CurrentDragQuestMapObject;
        public QuestMapTerrainTile CurrentDragQuestMapTerrainTile;

        /// <summary>
        /// Read when leaving delete mode to choose Place over Normal, and by CancelEdit to deselect
        /// the palette list entry.
        /// </summary>
        public ListItem SelectedUIQuestMapObjectListItem = null;

        private UIQuestMapItemGroup selectedUIQuestMapItemGroup;
        private UIQuestMapItemGroup previousSelectedUIQuestMapItemGroup;

        private UIQuestMapItemGroup dragedUIQuestMapItemGroup;
        private UIQuestMapItemGroup previousDragedUIQuestMapItemGroup;

        private UIQuestMapItemGroup deselectedUIQuestMapItemGroup;

        /// <summary>
        /// Map object picked up in GameGridBeginDrag or targeted in DeleteItem. MoveSelection
        /// selects it in preference to looking up the cell, which is why GameGridEndDrag clears it
        /// only after its simulated click.
        /// </summary>
        private QuestMapObject ElementToModify;

        /// <summary>
        /// Each assignment rebuilds CurrentDragQuestMapObject and CurrentDragQuestMapTerrainTile
        /// from the group's selected item using the current direction, element length and track
        /// count, even when the same group is assigned again; null clears both. The previous group
        /// is recorded only on a real change.
        /// </summary>
        public UIQuestMapItemGroup DragedUIQuestMapItemGroup
        {
            get
            {
                return dragedUIQuestMapItemGroup;
            }
            set
            {
                if (value != dragedUIQuestMapItemGroup)
                {
                    previousDragedUIQuestMapItemGroup = dragedUIQuestMapItemGroup;
                }

                dragedUIQuestMapItemGroup = value;

                if (dragedUIQuestMapItemGroup != null)
                {
                    CurrentDragQuestMapObject = EnvironmentReader.SelectQuestMapElement(dragedUIQuestMapItemGroup.SelectedUIQuestMapItem, SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len, SelectedQuestObjectTrackCount.Len);
                    CurrentDragQuestMapTerrainTile = EnvironmentReader.SelectQuestMapTerrainTile(dragedUIQuestMapItemGroup.SelectedUIQuestMapItem);
                }
                else
                {
                    CurrentDragQuestMapObject = null;
                    CurrentDragQuestMapTerrainTile = null;
                }
            }
        }


        /// <summary>
        /// Works like DragedUIQuestMapItemGroup for the placement fields: each assignment rebuilds
        /// CurrentQuestMapObject and CurrentQuestMapTerrainTile, so CheckPanelsState reassigns the
        /// same group to refresh them after its selected child changes. Null clears both.
        /// </summary>
        public UIQuestMapItemGroup SelectedUIQuestMapItemGroup
        {
            get
            {
                return selectedUIQuestMapItemGroup;
            }
            set
            {
                if (value != selectedUIQuestMapItemGroup)
                {
                    previousSelectedUIQuestMapItemGroup = selectedUIQuestMapItemGroup;
                }

                selectedUIQuestMapItemGroup = value;

                if (selectedUIQuestMapItemGroup != null)
                {
                    CurrentQuestMapObject = EnvironmentReader.SelectQuestMapElement(selectedUIQuestMapItemGroup.SelectedUIQuestMapItem, SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len, SelectedQuestObjectTrackCount.Len);
                    CurrentQuestMapTerrainTile = EnvironmentReader.SelectQuestMapTerrainTile(selectedUIQuestMapItemGroup.SelectedUIQuestMapItem);
                }
                else
                {
                    CurrentQuestMapObject = null;
                    CurrentQuestMapTerrainTile = null;
                }
            }
        }

        public UIQuestMapItemGroup DeselectedUIQuestMapItemGroup
        {
            get
            {
                return deselectedUIQuestMapItemGroup;
            }
            set
            {
                deselectedUIQuestMapItemGroup = value;
            }
        }

        /// <summary>
        /// Proxy to the manager's configuration: reads return null and writes are ignored when no
        /// DOJOManager instance exists.
        /// </summary>
        public DOJOEditorConfiguration ApplicationConfiguration
        {
            get
            {
                if (DOJOManager.instance != null)
                {
                    return DOJOManager.instance.DOJOEditorConfiguration;
                }
                return null;
            }
            set
            {
                if (DOJOManager.instance != null)
                {
                    DOJOManager.instance.DOJOEditorConfiguration = value;
                }
            }
        }

        [Range(-5f, 5f)]
        public float yContextTranlsation = 0f;

        /// <summary>
        /// Appended from the configuration in Initialize; the lists are not cleared first.
        /// </summary>
        public ObservableList<ElementLength> ElementLengths = new ObservableList<ElementLength>();
        public ObservableList<TrackLength> TracksLengths = new ObservableList<TrackLength>();
        public ObservableList<EditorDirection> Directions = new ObservableList<EditorDirection>();

        public _bool LevelModified = new _bool { Value = false, DirectValue = false };
        public ObservableList<Vector2Int> GridSizes = new ObservableList<Vector2Int>();
        public ObservableList<Language> Languages = new ObservableList<Language>();

        //HERE ARE SELECTED ITEMS
        public ElementLength SelectedQuestElementLength = new ElementLength { Len = 2 };
        /// <summary>
        /// These selections are shared by placement and drag sizing. Initialize replaces them with
        /// the first configured values (the default value when a list is empty), GameGridMouseDrag
        /// rewrites Len and Direction while a conveyor or track is drawn, and HandlerLevelModified
        /// resets length and count to the first configured values after each change.
        /// </summary>
        public TrackLength SelectedQuestObjectTrackCount = new TrackLength { Len = 2 };
        public EditorDirection SelectedQuestObjectDirection = new EditorDirection { Direction = Direction.North };

        /// <summary>
        /// Awake subscribes the mode handler only when a DOJOManager exists; Initialize subscribes
        /// it regardless of the manager.
        /// </summary>
        public void Awake()
        {
            ShowDebug.Value = true;
            EditorModeText.Value = EditorMode.ToString();
            if (Debug.isDebugBuild)
            {
                Debug.Log("Awake MAIN SCREEN");
            }
            if (DOJOManager.instance != null)
            {
                OnEditorModeChange.RemoveListener(HandlerEditorModeChange);
                OnEditorModeChange.AddListener(HandlerEditorModeChange);
            }
            // QuestWindowsManager is what the save and QR buttons call; Initialize looks it up
            // again.
            QuestWindowsManager = FindObjectOfType<QuestWindowsManager>();

        }
        /// <summary>
        /// MarkLight initialization. It resets the palette lists and selection and wires handlers;
        /// when a manager with a configuration exists it also loads the option lists, settles the
        /// grid size and environment, applies the background colour and allocates gridCheck.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            OnEditorModeChange.RemoveListener(HandlerEditorModeChange);
            OnEditorModeChange.AddListener(HandlerEditorModeChange);

            // Single-pointer input only; GameGridBeginDrag additionally ignores drags made with
            // more than one touch.
            Input.multiTouchEnabled = false;

            QuestWindowsManager = FindObjectOfType<QuestWindowsManager>();

            // New list instances replace whatever the fields held, so items added earlier are
            // dropped.
            QuestMapItemObjects = new ObservableList<UIQuestMapItemGroup>();
            ChildrenUIQuestMapItems = new ObservableList<UIQuestMapItem>();

            // Goes through the setter, which also clears CurrentQuestMapObject and
            // CurrentQuestMapTerrainTile.
            SelectedUIQuestMapItemGroup = null;

            OnLevelModified.AddListener(HandlerLevelModified);
            OnLanguageChanged.AddListener(HandlerLanguageChanged);

            // READ ALL AVAILABLE LENGTHS AND COUNTS AND DIRECTIONS
            if (DOJOManager.instance != null && DOJOManager.instance.DOJOEditorConfiguration != null)
            {
                // FirstOrDefault yields the default value when a configured list is empty.
                SelectedQuestElementLength = DOJOManager.instance.DOJOEditorConfiguration.ElementLengths.FirstOrDefault();
                SelectedQuestObjectTrackCount = DOJOManager.instance.DOJOEditorConfiguration.TracksLengths.FirstOrDefault();
                SelectedQuestObjectDirection = DOJOManager.instance.DOJOEditorConfiguration.Directions.FirstOrDefault();

                ElementLengths.AddRange(DOJOManager.instance.DOJOEditorConfiguration.ElementLengths);
                TracksLengths.AddRange(DOJOManager.instance.DOJOEditorConfiguration.TracksLengths);
                Directions.AddRange(DOJOManager.instance.DOJOEditorConfiguration.Directions);

                if (DOJOManager.instance != null)
                {
                    // The grid size changes only when the current one is not among the configured
                    // sizes. The manager's size wins when non-zero (OnDestroy writes zero to mean
                    // unset); otherwise the last configured size is used. Example: the default
                    // 12x8 is kept when the configuration lists (12,8).
                    if (!DOJOManager.instance.DOJOEditorConfiguration.GridSizes.Contains(CurrentGridSize))
                    {
                        if (DOJOManager.instance.CurrentGridSize.magnitude > 0)
                        {
                            CurrentGridSize = DOJOManager.instance.CurrentGridSize;
                        }
                        else
                        {
                            CurrentGridSize = DOJOManager.instance.DOJOEditorConfiguration.GridSizes.LastOrDefault();
                        }
                    }

                    // Falls back to the first repository environment when none is set or the set
                    // one is no longer in the repository.
                    if (DOJOManager.instance.CurrentQuestSceneEnvironment == null || !DOJOManager.instance.QuestEnvironmentRepository.GetAll().Contains(DOJOManager.instance.CurrentQuestSceneEnvironment))
                    {
                        DOJOManager.instance.CurrentQuestSceneEnvironment = DOJOManager.instance.QuestEnvironmentRepository.GetAll().FirstOrDefault();
                    }
                }

                Camera.main.backgroundColor = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;
                CameraBackgroundColor.Value = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;

                // Sized to the settled grid; ColorCrossPosibleItemPlacement reallocates it each
                // time a conveyor or track drawing starts.
                gridCheck = new bool[CurrentGridSize.x, CurrentGridSize.y];

            }

            // Whenever the context menu becomes visible, the cancel button is hidden.
            ItemContextMenu.IsVisible.ValueSet += ItemContextMenuIsVisible_ValueSet;

            MainCanvas = GameObject.Find("Canvas");
        }
        private void ItemContextMenuIsVisible_ValueSet(object sender, EventArgs e)
        {
            if (ItemContextMenu.IsVisible.Value)
            {
                CancelButtonVisible.Value = false;
            }
        }
        /// <summary>
        /// Positions the item context menu next to the selected object each time its visibility is
        /// set. One world unit in canvas pixels comes from projecting world point (1,1,1) and
        /// taking its viewport offset from the centre times the canvas size. Example with the
        /// camera centred on the origin: a 1080-pixel-high canvas and orthographic size 6 show 12
        /// units, viewport y is 0.5 + 1/12 ≈ 0.583, and 0.583 × 1080 − 540 = 90 pixels per unit.
        /// </summary>
        private void ContexMenuSizeCalculate(object sender, EventArgs e)
        {
            if (CurrentQuestMapObject != null)
            {
                //RECT SIZE
                var canvasReferenceResolution = UserInterface.RectTransform.sizeDelta;
                Vector3 viewportSize = Camera.main.WorldToViewportPoint(Vector3.one);
                Vector2 WorldUnitInPixels = new Vector2((viewportSize.x * UserInterface.RectTransform.sizeDelta.x - UserInterface.RectTransform.sizeDelta.x * 0.5f) * 1f, (viewportSize.y * UserInterface.RectTransform.sizeDelta.y - UserInterface.RectTransform.sizeDelta.y * 0.5f) * 1f);

                //TOP
                Vector2 pos = new Vector2(CurrentQuestMapObject.GetBoundariesRelativeTo(CurrentQuestMapObject.position).center.x, CurrentQuestMapObject.GetBoundariesRelativeTo(CurrentQuestMapObject.position).yMax);
                Vector3 position = Vector3.zero;

                // yMax is the row just above the object's top edge. While it lies inside the grid
                // the menu goes above the object; when the object reaches the top row (yMax equals
                // the grid height) the menu is placed at its bottom edge instead.
                if (pos.y < CurrentGridSize.y)
                {
                    position = new Vector3(pos.x + Scene.transform.position.x, pos.y + Scene.transform.position.y + Camera.main.transform.position.y / 2, 1);
                    position = Camera.main.WorldToViewportPoint(position);
                    ContexButtonWidthAndHeight.Value = Mathf.Abs(WorldUnitInPixels.x);
                    // Offsets are in canvas pixels: Left turns viewport x into pixels and moves
                    // half a unit left so the buttons centre on the point, and Top turns viewport
                    // y into a distance from the top edge; both then subtract half the canvas
                    // size.
                    ItemContextMenu.Offset.Value = new ElementMargin()
                    {
                        Bottom = 0,
                        Left = position.x * canvasReferenceResolution.x - WorldUnitInPixels.x / 2 - UserInterface.RectTransform.sizeDelta.x / 2,
                        Right = 0,
                        Top = canvasReferenceResolution.y - position.y * canvasReferenceResolution.y - WorldUnitInPixels.y / 2 - UserInterface.RectTransform.sizeDelta.y / 2
                    };
                }
                else
                {
                    //BOTTOM
                    pos = new Vector2(CurrentQuestMapObject.GetBoundariesRelativeTo(CurrentQuestMapObject.position).center.x, CurrentQuestMapObject.GetBoundariesRelativeTo(CurrentQuestMapObject.position).yMin);
                    // In the lower placement the full camera y is added, and half a unit is added
                    // to Top rather than subtracted, pushing the menu down below the object.
                    position = new Vector3(pos.x + Scene.transform.position.x, pos.y + Scene.transform.position.y + Camera.main.transform.position.y, 1);
                    position = Camera.main.WorldToViewportPoint(position);
                    ContexButtonWidthAndHeight.Value = Mathf.Abs(WorldUnitInPixels.x);
                    ItemContextMenu.Offset.Value = new ElementMargin()
                    {
                        Bottom = 0,
                        Left = position.x * canvasReferenceResolution.x - WorldUnitInPixels.x / 2 - UserInterface.RectTransform.sizeDelta.x / 2,
                        Right = 0,
                        Top = canvasReferenceResolution.y - position.y * canvasReferenceResolution.y + WorldUnitInPixels.y / 2 - UserInterface.RectTransform.sizeDelta.y / 2
                    };
                }
            }
        }
        public void Start()
        {
            // InitializeView needs Camera.main and an object named EditorScene to exist in the
            // scene.
            InitializeView();

        }
        /// <summary>
        /// Builds the editor scene graph, then starts a new quest or rebuilds the loaded one.
        /// Markers are created before the quest so HideSelection and later selection code have
        /// renderers to work with.
        /// </summary>
        private void InitializeView()
        {
            QuestSceneBuilder = gameObject.AddComponent<QuestSceneBuilder>();
            QuestRequirementsBuilder = gameObject.AddComponent<QuestRequirementsBuilder>();

            // Every container below is parented to this object, so it must be found.
            Scene = GameObject.Find("EditorScene");

            if (Camera.main != null)
            {
                // Provisional position; both quest branches later recentre the scene on the grid.
                Scene.transform.position = new Vector3(-Camera.main.orthographicSize / 2, -Camera.main.orthographicSize / 2, 1);
            }
            else
            {
                Scene.transform.position = new Vector3(0, 0, 1);
            }
            Scene.transform.rotation = Quaternion.identity;

            TilesContainer = new GameObject("TilesContainer");
            TilesContainer.transform.parent = Scene.transform;
            TilesContainer.transform.localPosition = Vector3.zero;
            TilesContainer.transform.rotation = Quaternion.identity;
            TilesContainer.tag = "MapTiles";

            SelectionContainer = new GameObject("SelectionContainer");
            SelectionContainer.transform.parent = Scene.transform;
            SelectionContainer.transform.localPosition = Vector3.zero;
            SelectionContainer.transform.rotation = Quaternion.identity;

            ActivationContainer = new GameObject("ActivationContainer");
            ActivationContainer.transform.parent = Scene.transform;
            ActivationContainer.transform.localPosition = Vector3.zero;
            ActivationContainer.transform.rotation = Quaternion.identity;

            // Tiled draw mode makes size stretch the sprite in world units, which is how the
            // selection rectangle matches multi-cell footprints; the 1x5 size is replaced by
            // MoveSelection or the drag code on first use.
            SelectionContainerGameObject = new GameObject("SelectionContainer");
            SelectionContainerGameObject.transform.parent = SelectionContainer.transform;
            SelectionContainerSpriteRenderer = SelectionContainerGameObject.AddComponent<SpriteRenderer>();
            SelectionContainerSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.SelectionContainerSprite : null;
            SelectionContainerSpriteRenderer.drawMode = SpriteDrawMode.Tiled;
            SelectionContainerSpriteRenderer.size = new Vector2(1f, 5f);
            SelectionContainerSpriteRenderer.sortingLayerName = "Bottom of Obstacles";

            // HideSelection also clears SelectedItemCanResize.
            HideSelection();

            ClickContainerGameObject = new GameObject("ClickContainer");
            ClickContainerGameObject.transform.parent = SelectionContainer.transform;
            ClickContainerSpriteRenderer = ClickContainerGameObject.AddComponent<SpriteRenderer>();
            ClickContainerSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.ClickContainerSprite : null;
            ClickContainerSpriteRenderer.drawMode = SpriteDrawMode.Simple;
            // Quarter-size anchor marker, drawn on the Characters layer so it shows above the map.
            ClickContainerSpriteRenderer.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            ClickContainerSpriteRenderer.sortingLayerName = "Characters";
            ClickContainerSpriteRenderer.enabled = false;

            CornerTopLeftGameObject = new GameObject("CornerTopLeftContainer");
            CornerTopLeftGameObject.transform.parent = SelectionContainer.transform;
            CornerTopLeftSpriteRenderer = CornerTopLeftGameObject.AddComponent<SpriteRenderer>();
            CornerTopLeftSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.TopLeftContainerSprite : null;
            CornerTopLeftSpriteRenderer.drawMode = SpriteDrawMode.Simple;
            CornerTopLeftSpriteRenderer.size = new Vector2(1f, 1f);
            CornerTopLeftSpriteRenderer.sortingLayerName = "Bottom of Obstacles";
            CornerTopLeftSpriteRenderer.enabled = false;

            CornerBottomRightGameObject = new GameObject("CornerBottomRightContainer");
            CornerBottomRightGameObject.transform.parent = SelectionContainer.transform;
            CornerBottomRIghtSpriteRenderer = CornerBottomRightGameObject.AddComponent<SpriteRenderer>();
            CornerBottomRIghtSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.BottomRightContainerSprite : null;
            CornerBottomRIghtSpriteRenderer.drawMode = SpriteDrawMode.Simple;
            CornerBottomRIghtSpriteRenderer.size = new Vector2(1f, 1f);
            CornerBottomRIghtSpriteRenderer.sortingLayerName = "Bottom of Obstacles";
            CornerBottomRIghtSpriteRenderer.enabled = false;

            // Link marker templates use the Top of Obstacles layer so clones appear above map
            // objects.
            ActivableAssignedGameObject = new GameObject("ActivatorAssignedContainer");
            ActivableAssignedGameObject.transform.parent = SelectionContainer.transform;
            ActivatorAssignedSpriteRenderer = ActivableAssignedGameObject.AddComponent<SpriteRenderer>();
            ActivatorAssignedSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.ActivatorAssignedSprite : null;
            ActivatorAssignedSpriteRenderer.drawMode = SpriteDrawMode.Simple;
            ActivatorAssignedSpriteRenderer.size = new Vector2(1f, 1f);
            ActivatorAssignedSpriteRenderer.sortingLayerName = "Top of Obstacles";
            ActivatorAssignedSpriteRenderer.enabled = false;

            ActivableNotAssignedGameObject = new GameObject("ActivatorNotAssignedContainer");
            ActivableNotAssignedGameObject.transform.parent = SelectionContainer.transform;
            ActivatorNotAssignedSpriteRenderer = ActivableNotAssignedGameObject.AddComponent<SpriteRenderer>();
            ActivatorNotAssignedSpriteRenderer.sprite = DOJOManager.instance != null ? DOJOManager.instance.DOJOEditorConfiguration.ActivatorNotAssignedSprite : null;
            ActivatorNotAssignedSpriteRenderer.drawMode = SpriteDrawMode.Simple;
            ActivatorNotAssignedSpriteRenderer.size = new Vector2(1f, 1f);
            ActivatorNotAssignedSpriteRenderer.sortingLayerName = "Top of Obstacles";
            ActivatorNotAssignedSpriteRenderer.enabled = false;

            ObjectsContainer = new GameObject("ObjectsContainer");
            ObjectsContainer.transform.parent = Scene.transform;
            ObjectsContainer.transform.localPosition = Vector3.zero;
            ObjectsContainer.transform.rotation = Quaternion.identity;

            InventoryContainer = new GameObject("InventoryContainer");
            InventoryContainer.transform.parent = Scene.transform;
            InventoryContainer.transform.localPosition = Vector3.zero;
            InventoryContainer.transform.rotation = Quaternion.identity;

            // QuestSceneBuilder draws into these transforms; the tint methods later walk their
            // direct children by rounded local position.
            QuestSceneBuilder.tilesContainer = TilesContainer.transform;
            QuestSceneBuilder.objectsContainer = ObjectsContainer.transform;
            QuestSceneBuilder.inventoryContainer = InventoryContainer.transform;

            // No quest loaded: create an empty map of the current size. Otherwise rebuild
            // everything from the loaded quest.
            if (LoadingSceneManager.currentQuest == null)
            {
                if (DOJOManager.instance != null)
                {
                    CurrentGridSize = DOJOManager.instance.CurrentGridSize;
                }
                else
                {
                    // Default size when there is no manager.
                    CurrentGridSize = new Vector2Int(12, 8);
                }
                // QuestMap takes rows then columns, so a 12x8 grid becomes QuestMap(8, 12); the
                // loaded branch reads them back with GetCols and GetRows.
                QuestMap = new QuestMap(CurrentGridSize.y, CurrentGridSize.x);
                

                if (LoadingSceneManager.currentQuest == null || LoadingSceneManager.currentQuest.GetQuestEnvironment() == null)
                {
                    // The repository is initialised and its first environment taken only when the
                    // manager has no environment yet; EnvironmentReader.Read then runs with this
                    // view and the configuration.
                    if (DOJOManager.instance.CurrentQuestSceneEnvironment == null)
                    {
                        DOJOManager.instance.QuestEnvironmentRepository.Initialize();
                        DOJOManager.instance.CurrentQuestSceneEnvironment = DOJOManager.instance.QuestEnvironmentRepository.GetAll().FirstOrDefault();
                        EnvironmentReader.Read(DOJOManager.instance.CurrentQuestSceneEnvironment, this, DOJOManager.instance.DOJOEditorConfiguration);
                    }
                }
                else
                {
                    DOJOManager.instance.CurrentQuestSceneEnvironment = EnvironmentReader.Read(LoadingSceneManager.currentQuest.GetQuestEnvironment(), this, DOJOManager.instance.DOJOEditorConfiguration);
                }

                // Stored in LoadingSceneManager.currentQuest before OnLevelModified fires, because
                // HandlerLevelModified validates currentQuest and the save, QR and play buttons
                // read it.
                Quest quest = new Quest(QuestMap, DOJOManager.instance.CurrentQuestSceneEnvironment);

                LoadingSceneManager.currentQuest = quest;
                
                // The quest is handed to both builders before BuildAll draws it.
                QuestSceneBuilder.SetQuest(quest, true);
                QuestRequirementsBuilder.SetQuest(quest);

                // A new quest starts with the main character at the grid centre facing East;
                // integer division puts it at (6,4) on a 12x8 grid. DeleteItem and DeleteItemClick
                // refuse to remove this character.
                QuestMap.AddObject(new Vector2Int(CurrentGridSize.x / 2, CurrentGridSize.y / 2), new QuestMapCharacter(QuestMapCharacter.Slot.Main, Direction.East), false);
                
                QuestSceneBuilder.BuildAll();

                // Runs validation and CheckPanelsState once for the fresh map so the palette
                // starts in the right state.
                OnLevelModified.Invoke(false, true);

                // Half the grid width: 12 columns give size 6, that is 12 world units of visible
                // height.
                Camera.main.orthographicSize = CurrentGridSize.x / 2f;

                // Centres the grid on the origin: 12x8 moves the scene to (-6,-4). The selection
                // and link marker formulas subtract half the grid size for the same reason.
                Scene.transform.localPosition = new Vector3(-CurrentGridSize.x / 2f, -CurrentGridSize.y / 2f, 1);

                Camera.main.backgroundColor = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;
                CameraBackgroundColor.Value = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;
            }
            else
            {
                // Loaded quest: its map becomes the working map and its dimensions define
                // CurrentGridSize.
                QuestMap = LoadingSceneManager.currentQuest.GetQuestMap();
                
                QuestSceneBuilder.SetQuest(LoadingSceneManager.currentQuest, true);
                QuestRequirementsBuilder.SetQuest(LoadingSceneManager.currentQuest);

                QuestSceneBuilder.BuildAll();

                // Same centring as the new-quest branch, from the loaded map's columns and rows.
                Scene.transform.localPosition = new Vector3(-QuestMap.GetCols() / 2f, -QuestMap.GetRows() / 2f, 1);

                // Written to both places so bounds checks here and the next Initialize use the
                // loaded size.
                DOJOManager.instance.CurrentGridSize = CurrentGridSize = new Vector2Int(QuestMap.GetCols(), QuestMap.GetRows());
                                
                // The value returned by EnvironmentReader.Read becomes the manager's current
                // environment and supplies the background colour below.
                DOJOManager.instance.CurrentQuestSceneEnvironment = EnvironmentReader.Read(LoadingSceneManager.currentQuest.GetQuestEnvironment(), this, DOJOManager.instance.DOJOEditorConfiguration);
                
                // Notifies the palette list bindings with an empty property path after the
                // environment has been read.
                QuestMapItemObjects.ItemsModified("");
                

                Camera.main.backgroundColor = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;
                CameraBackgroundColor.Value = DOJOManager.instance.CurrentQuestSceneEnvironment.screenBackgroundColor;

                // Moves this scene's main camera to (0,-0.5,0); the FirstOrDefault result is used
                // directly, so such a camera must exist.
                FindObjectsOfType<Camera>().ToList().Where(cam => cam.tag == "MainCamera" && cam.gameObject.scene == gameObject.scene).FirstOrDefault().transform.position = new Vector3(0, -0.5f, 0);
                // LayoutChanged refreshes the MarkLight layout before CheckPanelsState recomputes
                // palette availability for the loaded map; the objects list then scrolls to 1, the
                // top in Unity's normalized scroll convention.
                LayoutChanged();
                CheckPanelsState();
                DOJOQuestElementsView.UIQuestObjectsList.VerticalNormalizedPosition.Value = 1;

                // Loaded quests may already be invalid, so validity is set here rather than
                // waiting for the first edit.
                ValidQuest.Value = LoadingSceneManager.currentQuest.IsValid();

                // Cameras tagged MainCamera in the scene named QuestEditor get the environment
                // colour, a size fitted to the map width and a z of -10; any exception is
                // swallowed.
                try
                {
                    FindObjectsOfType<Camera>().ToList().ForEach(x =>
                    {
                        if (x.tag == "MainCamera")
                        {
                            if (x.gameObject.scene.name == "QuestEditor")
                            {
                                x.backgroundColor = LoadingSceneManager.currentQuest.GetQuestEnvironment().screenBackgroundColor;
                                x.orthographicSize = QuestMap.GetCols() / 2f;
                                x.transform.position = new Vector3(0, -0.5f, -10);
                            }
                        }
                    });
                }
                catch { }
            }

            OnViewInitialized.Invoke();

            // From here on every visibility assignment of the context menu recomputes its position
            // and button size.
            ItemContextMenu.IsVisible.ValueSet += ContexMenuSizeCalculate;
        }

        /// <summary>
        /// Syncs panels, buttons and marker sprites with the new mode after clearing the
        /// requirements selection. Drag, PlaceAndDrag and Resize have no case and only get popups
        /// hidden by the check after the switch.
        /// </summary>
        private void HandlerEditorModeChange()
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            switch (EditorMode)
            {
                case EditorMode.Normal:
                    CancelButtonVisible.Value = false;
                    ClearColorPosibleItemPlacement();
                    DeleteButton.IsPressed = false;
                    DOJOQuestElementsView.RightPanelGroup.IsVisible.Value = true;
                    DeleteButton.IsVisible.Value = true;
                    SelectionContainerSpriteRenderer.enabled = false;
                    ClickContainerSpriteRenderer.enabled = false;
                    IsDraggingActive = false;
                    ActionButtonsVisible.Value = true;
                    break;
                case EditorMode.Place:
                    DeleteButton.IsPressed = false;
                    // In Place mode the cancel button shows only when no object is prepared for
                    // placement.
                    if (CurrentQuestMapObject != null)
                    {
                        CancelButtonVisible.Value = false;
                    }
                    else
                    {
                        CancelButtonVisible.Value = true;
                    }
                    ActionButtonsVisible.Value = true;
                    break;
                case EditorMode.Delete:
                    CancelButtonVisible.Value = false;
                    HideSelection();
                    break;
                case EditorMode.ConnectActivables:
                    // Link selection hides the palette, action buttons and context menu.
                    // ActivatorsButton keeps its Item, so the grid clicks and
                    // DisableSelectOptionsMode still know which activator is being linked.
                    ItemContextMenu.IsVisible.Value = false;
                    SelectingItemsToActivateMode.Value = true;
                    CancelButtonVisible.Value = false;
                    DeleteButton.IsVisible.Value = false;
                    ClearColorPosibleItemPlacement();
                    SelectionContainerSpriteRenderer.enabled = false;
                    DOJOQuestElementsView.RightPanelGroup.IsVisible.Value = false;
                    ActionButtonsVisible.Value = false;
                    break;
                case EditorMode.PanelDrag:
                    ItemContextMenu.IsVisible.Value = false;
                    SelectingItemsToActivateMode.Value = false;
                    CancelButtonVisible.Value = true;
                    SelectionContainerSpriteRenderer.enabled = true;
                    DOJOQuestElementsView.RightPanelGroup.IsVisible.Value = false;
                    ActionButtonsVisible.Value = false;
                    DeleteButton.IsVisible.Value = false;
                    break;
            }
            // Any mode other than Normal closes the child panel and the context menu.
            if (EditorMode != EditorMode.Normal)
            {
                HidePopups();
            }
            // Leaving ConnectActivables restores the delete button, palette and action buttons
            // that its case hid.
            if(previousEditorMode == EditorMode.ConnectActivables)
            {
                DeleteButton.IsVisible.Value = true;
                SelectingItemsToActivateMode.Value = false;
                DOJOQuestElementsView.RightPanelGroup.IsVisible.Value = true;
                ActionButtonsVisible.Value = true;
            }
        }
        /// <summary>
        /// Runs after each map change: regenerates the prepared objects when asked, resets length
        /// and count, revalidates the quest and flags the palette, re-tints in Place or Delete, and
        /// finally rechecks which palette entries still fit.
        /// </summary>
        private void HandlerLevelModified(bool modified, bool regenerateObject = true)
        {
            if (CurrentQuestMapObject != null && regenerateObject == true)
            {
                // Replaced by EnvironmentReader.SelectQuestMapObject for the same type and slot
                // name, with CurrentQuestMapObjectDirection, length 2 and count 1.
                CurrentQuestMapObject =
                    EnvironmentReader.SelectQuestMapObject(CurrentQuestMapObject.GetType(), CurrentQuestMapObject.GetSlot().ToString(),
                    CurrentQuestMapObjectDirection, 2, 1);
            }

            if (CurrentDragQuestMapObject != null && regenerateObject == true)
            {
                CurrentDragQuestMapObject =
                    EnvironmentReader.SelectQuestMapObject(CurrentDragQuestMapObject.GetType(), CurrentDragQuestMapObject.GetSlot().ToString(),
                    CurrentQuestMapObjectDirection, 2, 1);
            }
            // Sizes set while drawing do not carry over to the next placement.
            SelectedQuestObjectTrackCount = DOJOManager.instance.DOJOEditorConfiguration.TracksLengths.FirstOrDefault();
            SelectedQuestElementLength = DOJOManager.instance.DOJOEditorConfiguration.ElementLengths.FirstOrDefault();

            // currentQuest must be set before any modification is raised, since it is dereferenced
            // here.
            ValidQuest.Value = LoadingSceneManager.currentQuest.IsValid();


            if (!ValidQuest.Value)
            {
                // Only the first validation error is reported; its object class completes the
                // message and chooses which palette entries get flagged.
                var qerror = LoadingSceneManager.currentQuest.GetValidationErrors().FirstOrDefault();
                if (qerror != null)
                {
                    ErrorMessage.Value = "Dojo/Editor/Errors/" + qerror.GetQuestMapObjectType().objectClass;

                    // Groups whose selected item has the erroring class get HasError on the group
                    // and on matching children, with other children cleared; groups of another
                    // class are cleared completely, and groups without a selected item or type are
                    // left as they were.
                    QuestMapItemObjects.ForEach(x =>
                    {
                        if(x.SelectedUIQuestMapItem != null)
                        {
                            if(x.SelectedUIQuestMapItem.Type != null)
                            {
                                if (x.SelectedUIQuestMapItem.Type == qerror.GetQuestMapObjectType().objectClass)
                                {

                                    x.ChildrenUIQuestMapItems.ForEach(y =>
                                    {
                                        if (y.Type == qerror.GetQuestMapObjectType().objectClass)
                                        {
                                            y.HasError.Value = true;
                                            x.HasError.Value = true;
                                            QuestMapItemObjects.ItemModified(x, nameof(x.HasError));
                                        }
                                        else
                                        {
                                            y.HasError.Value = false;
                                            QuestMapItemObjects.ItemModified(x, nameof(x.HasError));
                                        }
                                    });
                                }
                                else
                                {
                                    x.ChildrenUIQuestMapItems.ForEach(y =>
                                    {
                                        y.HasError.Value = false;
                                    });
                                    x.HasError.Value = false;
                                    QuestMapItemObjects.ItemModified(x, nameof(x.HasError));
                                }
                            }
                        }
                        
                        
                    });
                }
                else
                {
                    ErrorMessage.Value = "UNKNOWN ERROR";
                }
            }
            else
            {
                // A valid quest clears the error flag of every group and child.
                QuestMapItemObjects.ForEach(x =>
                {
                    x.ChildrenUIQuestMapItems.ForEach(y =>
                    {
                        y.HasError.Value = false;
                    });
                    x.HasError.Value = false;
                    QuestMapItemObjects.ItemModified(x, nameof(x.HasError));
                });
            }

            // The map changed, so the fit preview for the prepared object is recomputed and
            // tinted.
            if (EditorMode == EditorMode.Place || EditorMode == EditorMode.Delete)
            {
                ColorPosibleItemPlacement(null, true, true);
            }
            CheckPanelsState();
        }
        /// <summary>
        /// Pushes ItemModified with the text property paths so labels re-read their text after a
        /// language switch.
        /// </summary>
        private void HandlerLanguageChanged()
        {
            for (int i = 0; i < QuestMapItemObjects.Count; i++)
            {
                QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "SelectedUIQuestMapItem.Text");
            }
            for (int i = 0; i < ChildrenUIQuestMapItems.Count; i++)
            {
                ChildrenUIQuestMapItems.ItemModified(ChildrenUIQuestMapItems[i], "Text");
            }
        }
        /// <summary>
        /// For each palette group decides whether its selected item, or failing that one of its
        /// children, still fits somewhere, and updates IsDisabled and the selected child. The probe
        /// uses length 2 and count 1 and tries North, East, West and South in turn;
        /// ColorPosibleItemPlacement runs with tinting off and returns true for a null element.
        /// </summary>
        private void CheckPanelsState()
        {
            for (int i = 0; i < QuestMapItemObjects.Count; i++)
            {
                if (QuestMapItemObjects[i].SelectedUIQuestMapItem != null)
                {
                    if (QuestMapItemObjects[i].SelectedUIQuestMapItem.Type == typeof(QuestMapCharacter) && Debug.isDebugBuild)
                    {
                        Debug.Log("Panel Check QuestMapCharacter");
                    }
                }

                // canBePlaced is a field so the ForEach closures below can read and set it for the
                // current group.
                canBePlaced = ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                    QuestMapItemObjects[i].SelectedUIQuestMapItem, Direction.North, 2, 1), false, false);
                if (!canBePlaced)
                {
                    canBePlaced = ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                        QuestMapItemObjects[i].SelectedUIQuestMapItem, Direction.East, 2, 1), false, false);
                }
                if (!canBePlaced)
                {
                    canBePlaced = ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                        QuestMapItemObjects[i].SelectedUIQuestMapItem, Direction.West, 2, 1), false, false);
                }
                if (!canBePlaced)
                {
                    canBePlaced = ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                        QuestMapItemObjects[i].SelectedUIQuestMapItem, Direction.South, 2, 1), false, false);
                }
                if (QuestMapItemObjects[i].SelectedUIQuestMapItem != null)
                {
                    // A teleport slot counts as full once the map holds two teleports of it: with
                    // two slot-A teleports placed, the group is treated as unplaceable even when
                    // free cells remain.
                    if (QuestMapItemObjects[i].SelectedUIQuestMapItem.Type == typeof(QuestMapTeleport))
                    {
                        if (LoadingSceneManager.currentQuest.GetQuestMap().FindObjectsOfClass(typeof(QuestMapTeleport),
                                (QuestMapTeleport.Slot)Enum.Parse(typeof(QuestMapTeleport.Slot), QuestMapItemObjects[i].SelectedUIQuestMapItem.Slot.Value)).Count() >= 2)
                        {
                            canBePlaced = false;
                        }
                    }
                }
                
                if (!canBePlaced)
                {
                    // Children are probed facing North. The first child that fits becomes the
                    // group's selected item, later fitting ones are only re-enabled, and children
                    // that do not fit are disabled.
                    QuestMapItemObjects[i].ChildrenUIQuestMapItems.ForEach(item =>
                    {
                        if (CheckPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                        item, Direction.North, 2, 1)))
                        {
                            if (!canBePlaced)
                            {
                                canBePlaced = true;
                                QuestMapItemObjects[i].SelectedUIQuestMapItem = item;
                                if(QuestMapItemObjects.SelectedItem == QuestMapItemObjects[i])
                                {
                                    // Reassigning the selected group makes its setter rebuild
                                    // CurrentQuestMapObject from the newly chosen child.
                                    SelectedUIQuestMapItemGroup = QuestMapItemObjects[i];
                                }
                                QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "SelectedUIQuestMapItem");
                                ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(item, Direction.North, 2, 1), true, true);
                            }
                            
                            

                            if (item.IsDisabled.Value)
                            {
                                item.IsDisabled.Value = false;
                                QuestMapItemObjects[i].ChildrenUIQuestMapItems.ItemModified(item, nameof(item.IsDisabled));
                                QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "ChildrenUIQuestMapItems");
                            }
                            
                        }
                        else
                        {
                            if (!item.IsDisabled.Value)
                            {
                                item.IsDisabled.Value = true;

                                if (DOJOQuestElementsView.UIChildrenQuestMapItemsList.SelectedItem.Value == item)
                                {
                                    DOJOQuestElementsView.UIChildrenQuestMapItemsList.SelectItem(item);
                                }

                                QuestMapItemObjects[i].ChildrenUIQuestMapItems.ItemModified(item, nameof(item.IsDisabled));
                                QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "ChildrenUIQuestMapItems");
                            }
                        }
                    });
                    
                    // Nothing in the group fits. If a palette drag of the same type is under way,
                    // the list selection and SelectedUIQuestMapItemGroup are cleared; the group's
                    // selected item is then disabled and the list notified.
                    if (!canBePlaced)
                    {
                        if (SelectedUIQuestMapItemGroup != null)
                        {
                            if (QuestMapItemObjects[i].SelectedUIQuestMapItem.Type == SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type && DragedUIQuestMapItemGroup != null)
                            {
                                if (DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value.GetType() == SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type)
                                {
                                    DOJOQuestElementsView.UIQuestObjectsList.SelectItem(SelectedUIQuestMapObjectListItem, false);
                                }

                                if (QuestMapItemObjects.SelectedItem != null)
                                {
                                    if (QuestMapItemObjects.SelectedItem == QuestMapItemObjects[i])
                                    {

                                        SelectedUIQuestMapItemGroup = null;

                                    }
                                }
                            }
                        }

                        QuestMapItemObjects[i].SelectedUIQuestMapItem.IsDisabled.Value = true;

                        

                        if (DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value != null)
                        {
                            if (QuestMapItemObjects[i].SelectedUIQuestMapItem == (DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value as UIQuestMapItemGroup).SelectedUIQuestMapItem)
                            {
                                DOJOQuestElementsView.UIQuestObjectsList.SelectItem((DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value));
                            }
                        }

                        QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "SelectedUIQuestMapItem");
                        QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "SelectedUIQuestMapItem.IsDisabled");
                    }
                    else
                    {
                        // A child fits: the group shows the first enabled child and the list's
                        // selected items are cleared.
                        QuestMapItemObjects[i].SelectedUIQuestMapItem = QuestMapItemObjects[i].ChildrenUIQuestMapItems.Where(child => child.IsDisabled.Value == false).FirstOrDefault();
                        QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], nameof(QuestMapItemObjects.SelectedItem.SelectedUIQuestMapItem));
                        DOJOQuestElementsView.UIQuestObjectsList.SelectedItems.Value.Clear();
                    }
                }
                else
                {
                    // The selected item fits directly; if it had been disabled it is re-enabled
                    // and its still-disabled children are probed again.
                    if (QuestMapItemObjects[i].SelectedUIQuestMapItem != null)
                    {
                        if (QuestMapItemObjects[i].SelectedUIQuestMapItem.IsDisabled.Value)
                        {
                            QuestMapItemObjects[i].SelectedUIQuestMapItem.IsDisabled.Value = false;
                            QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "SelectedUIQuestMapItem");
                            DOJOQuestElementsView.UIQuestObjectsList.SelectedItems.Value.Clear();

                            // Each direction retests only children that are still disabled, so a
                            // child that fits in any direction ends up enabled.
                            foreach (Direction dir in (Direction[])Enum.GetValues(typeof(Direction)))
                            {
                                QuestMapItemObjects[i].ChildrenUIQuestMapItems.ForEach(x =>
                                {
                                    if (x.IsDisabled.Value == true)
                                    {
                                        x.IsDisabled.Value = !ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                                            x, dir, 2, 1), false, false);
                                    }
                                });

                            }
                            QuestMapItemObjects.ItemModified(QuestMapItemObjects[i], "ChildrenUIQuestMapItems");

                            if (SelectedUIQuestMapItemGroup != null)
                            {
                                if (QuestMapItemObjects[i].SelectedUIQuestMapItem == SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem)
                                {
                                    // When this group is the selected one, the child panel
                                    // switches to its refreshed children.
                                    ChildrenUIQuestMapItems.Replace(QuestMapItemObjects[i].ChildrenUIQuestMapItems);
                                }
                                foreach (Direction dir in (Direction[])Enum.GetValues(typeof(Direction)))
                                {
                                    if (ColorPosibleItemPlacement(EnvironmentReader.SelectQuestMapElement(
                                            SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem, dir, 2, 1), false, false))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unity can call OnGUI more than once per frame, so the animator may advance several times
        /// in one frame.
        /// </summary>
        private void OnGUI()
        {
            Animator.Update();
        }

        /// <summary>
        /// Dispatches a grid click by EditorMode: Place puts or starts the prepared item, Normal
        /// selects, Delete removes, ConnectActivables toggles links, and PanelDrag completes a
        /// conveyor or track dropped from the palette. It also keeps the double-click timer and
        /// click count.
        /// </summary>
        public void GameGridMouseClick(System.Object sender, MarkLight.View view)
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            if (Debug.isDebugBuild)
            {
                Debug.Log("GameGridMouseClick at " + Input.mousePosition);
            }
            IsDraggingActive = false;

            DOJOQuestElementsView.HideChildsPanel();

            //LEFT MOUSE BUTTON
            float currentTime = Time.fixedTime;


            // A zero DoubleClickGridElementTime means no click is pending; FastCLickOnGridCount
            // counts clicks since then and dragging resets it.
            if (DoubleClickGridElementTime == 0f)
            {
                DoubleClickGridElementTime = currentTime;

                FastCLickOnGridCount = 1;
            }
            else
            {
                FastCLickOnGridCount++;
            }

            Vector3 mousePosition = Input.mousePosition;
            // z gives ScreenToWorldPoint the distance in front of the camera at which to place the
            // point.
            mousePosition.z = 10f;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

            if (SelectedUIQuestMapItemGroup != null && EditorMode == EditorMode.Place)
            {
                if (CurrentQuestMapObject != null || CurrentQuestMapTerrainTile != null)
                {
                    // Single-cell objects are placed at once; conveyors and tracks instead go
                    // through the palette drop path as if they had been dragged there.
                    if (CurrentQuestMapObject != null && CurrentQuestMapObject.GetType() != typeof(QuestMapConveyor) &&
                        CurrentQuestMapObject.GetType() != typeof(QuestMapTrack))
                    {
                        PlaceItem(mousePosition);
                    }

                    if (CurrentQuestMapObject != null &&
                        (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor) ||
                        CurrentQuestMapObject.GetType() == typeof(QuestMapTrack)))
                    {
                        // Setting the dragged group rebuilds CurrentDragQuestMapObject before
                        // QuestMapItemEndDrag handles it.
                        DragedUIQuestMapItemGroup = SelectedUIQuestMapItemGroup;

                        DOJOQuestElementsView.QuestMapItemEndDrag(this, view);
                    }
                    else if (CurrentQuestMapTerrainTile != null)
                    {
                        PlaceItem(mousePosition);
                    }
                }
                else
                {
                    // With neither an object nor a terrain tile prepared, the drop path is used
                    // only on an empty cell.
                    if (QuestMap.GetObjectsAt(EditHelper.GetClampGridPosition()).Count == 0)
                    {
                        DragedUIQuestMapItemGroup = SelectedUIQuestMapItemGroup;

                        DOJOQuestElementsView.QuestMapItemEndDrag(this, view);
                    }

                }
            }
            else if (SelectedUIQuestMapItemGroup == null && EditorMode == EditorMode.Normal &&
               !IsDraggingActive)
            {
                // Double click means a second click within DoubleClickTimeInSeconds (0.2 s) and
                // strictly later. Example: clicks at fixedTime 3.00 and 3.14 differ by 0.14 and
                // count. The first click of a sequence set the timer just above, so its difference
                // is 0 and it restarts the timer; Time.fixedTime advances in fixed steps, so two
                // clicks within one step also differ by 0.
                if (currentTime - DoubleClickGridElementTime < DoubleClickTimeInSeconds &&
                    currentTime - DoubleClickGridElementTime > 0)
                {
                    DoubleClickOnGrid = true;

                    DoubleClickGridElementTime = 0f;
                }
                else
                {
                    DoubleClickGridElementTime = currentTime;

                    DoubleClickOnGrid = false;
                }

                // Zeroing the grab offset keeps MoveSelection from shifting the rectangle by the
                // last drag's pick-up point.
                Vector2Int pos = EditHelper.GetGridCoordinates(mousePosition);

                draggingStartPickUpDifference = Vector3.zero;

                MoveSelection(pos, Vector3.zero);
            }
            else if (EditorMode == EditorMode.Delete)
            {
                // DeleteItem fires OnLevelModified itself, including when it refuses to delete.
                DeleteItem(mousePosition);
            }
            else if (EditorMode == EditorMode.ConnectActivables)
            {
                // Link targets are found by interface name, and only the first such object at the
                // clicked cell is toggled.
                Vector2Int pos = EditHelper.GetGridCoordinates(mousePosition);
                QuestMapObject obj = QuestMap.GetObjectsAt(pos).Where(x => x.GetType().GetInterface(nameof(ActivatorAwareQuestMapObject)) != null).FirstOrDefault();

                if (obj != null)
                {
                    Vector2 center = obj.GetBoundariesRelativeTo(obj.position).center;
                    // An object already linked to the activator in ActivatorsButton is unlinked
                    // and its marker swapped to not-assigned; any other target is linked and shown
                    // with the assigned marker.
                    if (((ActivatorAwareQuestMapObject)obj).GetActivator() == ActivatorsButton.Item.Value as QuestMapObject)
                    {
                        // Markers are matched by world position: object centre minus half the grid
                        // and half a cell. On a 12x8 grid a one-cell object at (3,2) has centre
                        // (3.5,2.5) and marker (-3,-2,1), the world point that cell has with the
                        // scene at (-6,-4). Unity's Vector3 equality is approximate, so float
                        // rounding does not break the match.
                        tempActivablesList = ActivatorsAssigned.Where(x => x.transform.position == new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1)).ToList();
                        tempActivablesList.ForEach(x =>
                        {
                            ActivatorsAssigned.Remove(x);
                            Destroy(x);
                        });
                        tempActivablesList.Clear();
                        tempActivator = Instantiate(ActivableNotAssignedGameObject, new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1), Quaternion.identity, ActivationContainer.transform);
                        tempActivator.GetComponent<SpriteRenderer>().enabled = true;
                        tempActivator.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        ActivablesNotAssigned.Add(tempActivator);
                        ((ActivatorAwareQuestMapObject)obj).SetActivator(null);
                    }
                    else
                    {
                        tempActivablesList = ActivablesNotAssigned.Where(x => x.transform.position == new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1)).ToList();
                        tempActivablesList.ForEach(x =>
                        {
                            ActivablesNotAssigned.Remove(x);
                            Destroy(x);
                        });
                        tempActivablesList.Clear();
                        tempActivator = Instantiate(ActivableAssignedGameObject, new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1), Quaternion.identity, ActivationContainer.transform);
                        tempActivator.GetComponent<SpriteRenderer>().enabled = true;
                        ActivatorsAssigned.Add(tempActivator);
                        ((ActivatorAwareQuestMapObject)obj).SetActivator(ActivatorsButton.Item.Value as QuestMapActivator);
                    }
                }
            }
            else if (EditorMode == EditorMode.PanelDrag)
            {
                // DragedUIQuestMapItemGroup must be set whenever the editor is in PanelDrag.
                if (DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                    DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    Vector2Int PLACEMENT = EditHelper.GetGridCoordinates(mousePosition);
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("FINISH BIG OBJECT AT POSTION: " + PLACEMENT);
                    }

                    // Only cells collected by ColorCrossPosibleItemPlacement are accepted;
                    // elsewhere a lose sound plays and nothing changes.
                    if (!gridCheckPossiblePlacement.Contains(PLACEMENT))
                    {
                        if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                        {
                            AlvaLor.Singleton<GeneralAudio>.instance.PlayResultLose();
                        }
                    }
                    else
                    {
                        if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                        {
                            AlvaLor.Singleton<GeneralAudio>.instance.PlayBounce();
                        }
                        // The shape comes from V, the clicked cell minus the anchor: the larger
                        // axis gives direction and length, the other the track count, both
                        // counting the anchor cell. Example: anchor (2,3), click (6,4) gives V
                        // (4,1), East, length 5, count 2. Ties count as horizontal, and
                        // Mathf.Sign(0) is 1, so V (0,0) gives East with length 1.
                        Vector2Int V = PLACEMENT - new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y);

                        Direction direction = Direction.East;
                        int lenght = 2; int count = 1;
                        if (Mathf.Abs(V.x) >= Mathf.Abs(V.y))
                        {
                            if (Mathf.Sign(V.x) > 0)
                            {
                                direction = Direction.East;
                            }
                            else
                            {
                                direction = Direction.West;
                            }
                            lenght = Mathf.Abs(V.x) + 1;
                            count = Mathf.Abs(V.y) + 1;
                        }
                        else
                        {
                            if (Mathf.Sign(V.y) > 0)
                            {
                                direction = Direction.North;
                            }
                            else
                            {
                                direction = Direction.South;
                            }
                            lenght = Mathf.Abs(V.y) + 1;
                            count = Mathf.Abs(V.x) + 1;
                        }

                        // The object is anchored at BigObjectPlacementPosition and added straight
                        // to the map; conveyors use only the length.
                        if (CurrentDragQuestMapObject.GetType() == typeof(QuestMapConveyor))
                        {
                            CurrentDragQuestMapObject = new QuestMapConveyor(QuestMapConveyor.Slot.A, direction, lenght,
                            null, false);
                            QuestMap.AddObject(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y),
                            CurrentDragQuestMapObject, false);
                        }
                        if (CurrentDragQuestMapObject.GetType() == typeof(QuestMapTrack))
                        {
                            CurrentDragQuestMapObject = new QuestMapTrack(QuestMapTrack.Slot.A, direction, count,
                            lenght);
                            QuestMap.AddObject(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y),
                            CurrentDragQuestMapObject, false);
                        }

                        // Regeneration replaces CurrentDragQuestMapObject, so the field stops
                        // pointing at the object just added.
                        OnLevelModified.Invoke(true, true);

                        if (SelectedUIQuestMapItemGroup == null)
                        {
                            // Both paths reach Normal first; with a palette selection the mode
                            // then moves on to Place, so the Normal handler resets panels and tint
                            // before the Place handler runs.
                            EditorMode = EditorMode.Normal;
                        }
                        else
                        {
                            EditorMode = EditorMode.Normal;
                            EditorMode = EditorMode.Place;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a press-and-drag on the grid. In Normal mode with no palette selection it picks
        /// up the object under the pointer; with a conveyor or track selected it starts drawing one
        /// from the pressed cell; with a terrain tile selected it starts painting.
        /// </summary>
        public void GameGridBeginDrag(System.Object sender, MarkLight.View view)
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            if (Input.touchCount > 1)
            {
                return;
            }
            ElementToModify = null;
            Vector2Int pos = EditHelper.GetClampGridPosition();

            // Without a palette list selection there is nothing to place, even if the group field
            // was still set.
            if (DOJOQuestElementsView.UIQuestObjectsList.SelectedItem == null || DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value == null)
            {
                SelectedUIQuestMapItemGroup = null;
            }

            if (SelectedUIQuestMapItemGroup == null && EditorMode == EditorMode.Normal)
            {
                draggingStartPosition = pos;
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Try BeginDrag at" + pos);
                }
                if (pos.x < CurrentGridSize.x && pos.x >= 0 && pos.y <= CurrentGridSize.y && pos.y >= 0)
                {
                    try
                    {
                        // Lowest slot first when slots can be ordered; if ordering throws, the
                        // first object at the cell is taken.
                        ElementToModify = QuestMap.GetObjectsAt(pos).OrderBy(x => x.GetSlot()).FirstOrDefault();
                    }
                    catch
                    {
                        ElementToModify = QuestMap.GetObjectsAt(pos).FirstOrDefault();
                    }
                    if (ElementToModify != null)
                    {
                        EditorMode = EditorMode.Drag;

                        SelectedItemCanResize.Value = false;

                        // The start position is the object's anchor, which for multi-cell objects
                        // can differ from the pressed cell; GameGridEndDrag moves the object back
                        // here when the move fails.
                        draggingStartPosition = ElementToModify.position;

                        draggingStartPickUpPosition = EditHelper.GetGridPositionFloat();

                        // Anchor minus grab point. Example: anchor (4,2) grabbed at (5.3,2.6)
                        // gives (-1.3,-0.6); GameGridEndDrag rounds it to (-1,-1) and adds it to
                        // the release cell to get the new anchor.
                        draggingStartPickUpDifference = (Vector2)draggingStartPosition - draggingStartPickUpPosition;

                        IsDraggingActive = true;

                        // Scene objects drawing this map object; they are moved by hand during the
                        // drag and the map is updated only on release.
                        GridElementsToDrag = QuestSceneBuilder.FindQuestMapObjectGOs(ElementToModify).Select(x => x.transform).ToList();

                        // anchor minus difference equals the grab point, so each stored offset is
                        // localPosition minus grab point, and setting pointer plus offset keeps
                        // the grab point under the pointer.
                        GridElementsToDragTranslations =
                            GridElementsToDrag.
                            Select(x => x.transform.localPosition -
                                    new Vector3(ElementToModify.position.x - draggingStartPickUpDifference.x,
                                    ElementToModify.position.y - draggingStartPickUpDifference.y, 0))
                            .ToList();

                        GridElementsToDragTranslations.ForEach(x => { Debug.Log("Pos: " + x); });
                    }
                }
            }
            // Applies in any mode but PanelDrag, including after the Normal pick-up above left a
            // palette selection in place.
            if (EditorMode != EditorMode.PanelDrag && SelectedUIQuestMapItemGroup != null)
            {

                if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                    SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    // Anchors the new conveyor or track at the pressed cell and shows the click
                    // marker there.
                    EditorMode = EditorMode.PlaceAndDrag;
                    BigObjectPlacementPosition = FixedBigObjectPlacementPosition = pos;

                    Vector3 mousePosition = Input.mousePosition;
                    mousePosition.z = 10f;
                    BigObjectPlacementClickPosition = Camera.main.ScreenToWorldPoint(mousePosition);

                    SelectionContainerSpriteRenderer.enabled = true;
                    CancelButtonVisible.Value = true;


                    ClickContainerSpriteRenderer.enabled = true;
                    ClickContainerSpriteRenderer.transform.localPosition = new Vector3(BigObjectPlacementPosition.x, BigObjectPlacementPosition.y, 1);

                    // Provisional East shape of length 2 (tracks also count 2);
                    // ColorCrossPosibleItemPlacement needs CurrentDragQuestMapObject to already
                    // have the dragged type.
                    if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor))
                    {
                        CurrentDragQuestMapObject = new QuestMapConveyor(QuestMapConveyor.Slot.A, Direction.East, 2,
                        null, false);
                    }
                    if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                    {
                        CurrentDragQuestMapObject = new QuestMapTrack(QuestMapTrack.Slot.A, Direction.East, 2, 2);
                    }

                    // Tints cells some shape from the anchor could cover and refills
                    // gridCheckPossiblePlacement.
                    ColorCrossPosibleItemPlacement();

                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("BEGIN Drag BIG OBJECT at" + pos);
                    }


                }

            }
            // Terrain painting keeps both markers hidden; the cells themselves are painted in
            // GameGridMouseDrag.
            if (EditorMode != EditorMode.PanelDrag && SelectedUIQuestMapItemGroup != null && SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type.IsSubclassOf(typeof(QuestMapTerrainTile)))
            {
                EditorMode = EditorMode.PlaceAndDrag;
                BigObjectPlacementPosition = FixedBigObjectPlacementPosition = pos;

                Vector3 mousePosition = Input.mousePosition;
                mousePosition.z = 10f;
                BigObjectPlacementClickPosition = Camera.main.ScreenToWorldPoint(mousePosition);

                SelectionContainerSpriteRenderer.enabled = false;
                CancelButtonVisible.Value = true;


                ClickContainerSpriteRenderer.enabled = false;
                ClickContainerSpriteRenderer.transform.localPosition = new Vector3(BigObjectPlacementPosition.x, BigObjectPlacementPosition.y, 1);

                if (Debug.isDebugBuild)
                {
                    Debug.Log("BEGIN Drag BIG TERRAIN at" + pos);
                }
            }
        }

        /// <summary>
        /// Updates a drag on each pointer move: sizes the conveyor or track being drawn, moves a
        /// picked-up object, or paints terrain under the pointer.
        /// </summary>
        public void GameGridMouseDrag(System.Object sender, MarkLight.View view)
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            IsDraggingActive = true;

            // Dragging ends any pending click sequence.
            FastCLickOnGridCount = 0;

            Vector3 mousePosition = Input.mousePosition;
            mousePosition.z = 10f;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

            if (EditorMode == EditorMode.PanelDrag)
            {
                if (DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                    DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("FINISH BIG OBJECT AT POSTION: " + EditHelper.GetGridPositionFloat());
                    }

                }
            }

            if (EditorMode == EditorMode.PlaceAndDrag && SelectedUIQuestMapItemGroup != null &&
                (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack)))
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("DRAGGING BIG OBJECT");
                }

                // The axis with the larger pointer offset from the anchor becomes the object's
                // main axis; ties go horizontal.
                DragPlacementMode hv = DragPlacementMode.Horizontal;
                if (Mathf.Abs(EditHelper.GetGridPositionFloat().x - BigObjectPlacementPosition.x) >=
                    Mathf.Abs(EditHelper.GetGridPositionFloat().y - BigObjectPlacementPosition.y))
                {
                    hv = DragPlacementMode.Horizontal;
                }
                else
                {
                    hv = DragPlacementMode.Vertical;
                }

                // Cell offset from the anchor; each component is then widened by one cell in its
                // own sign so it counts cells including the anchor: 3 becomes 4, -2 becomes -3,
                // and 0 becomes 1 because Mathf.Sign(0) is 1.
                DiffrenceStartAndEnd = (Vector2)EditHelper.GetClampGridPosition() - BigObjectPlacementPosition;

                Debug.Log(BigObjectPlacementPosition + " " + DiffrenceStartAndEnd);

                if (Mathf.Abs(DiffrenceStartAndEnd.x) - (int)Mathf.Abs(DiffrenceStartAndEnd.x) >= 0)
                {
                    DiffrenceStartAndEnd.x = (int)DiffrenceStartAndEnd.x + (int)Mathf.Sign(DiffrenceStartAndEnd.x);
                }

                if (Mathf.Abs(DiffrenceStartAndEnd.y) - (int)Mathf.Abs(DiffrenceStartAndEnd.y) >= 0)
                {
                    DiffrenceStartAndEnd.y = (int)DiffrenceStartAndEnd.y + (int)Mathf.Sign(DiffrenceStartAndEnd.y);
                }

                // Conveyors are one cell wide, so the cross axis is forced to 1.
                if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor))
                {
                    if (hv == DragPlacementMode.Horizontal)
                    {
                        DiffrenceStartAndEnd.y = 1;
                    }
                    else
                    {
                        DiffrenceStartAndEnd.x = 1;
                    }
                }

                // Rectangle centre: anchor plus half the signed size, minus half a cell towards
                // the drag. Example conveyor from anchor (2,3) to cell (5,3): size (4,1), centre
                // (4,3.5), local position (3.5,3), covering cells 2 to 5. Hill terrain under the
                // anchor lifts it by 0.2.
                Vector2 dPos = BigObjectPlacementPosition + new Vector2(DiffrenceStartAndEnd.x / 2, DiffrenceStartAndEnd.y / 2);
                TerrainLevel terrLVL = QuestMap.GetTerrainTileAt(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y)).GetLevel();
                Vector2 h = Vector2.zero;

                if (terrLVL == TerrainLevel.Hill)
                {
                    h = new Vector2(0, 0.2f);
                }

                SelectionContainerSpriteRenderer.size = new Vector2(Mathf.Abs(DiffrenceStartAndEnd.x),
                Mathf.Abs(DiffrenceStartAndEnd.y));

                SelectionContainerSpriteRenderer.transform.localPosition = h + dPos - new Vector2(Mathf.Sign(DiffrenceStartAndEnd.x) * 0.5f,
                Mathf.Sign(DiffrenceStartAndEnd.y) * 0.5f);

                // Direction follows the drag sign on the main axis; length is the main-axis size
                // and count the cross-axis size, with 0 treated as positive.
                if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor))
                {
                    if (hv == DragPlacementMode.Horizontal)
                    {
                        if (DiffrenceStartAndEnd.x >= 0)
                        {
                            SelectedQuestObjectDirection.Direction = Direction.East;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                        }
                        else
                        {
                            SelectedQuestObjectDirection.Direction = Direction.West;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                        }
                    }
                    else
                    {
                        if (DiffrenceStartAndEnd.y >= 0)
                        {
                            SelectedQuestObjectDirection.Direction = Direction.North;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                        }
                        else
                        {
                            SelectedQuestObjectDirection.Direction = Direction.South;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                        }
                    }

                    // A conveyor of length 2 or more that fits at the anchor shows the
                    // environment's selection colour, otherwise red.
                    if (SelectedQuestElementLength.Len > 1 && QuestMap.CanBePlacedAt(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y), new QuestMapConveyor(QuestMapConveyor.Slot.A, SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len,
                        null, false), null))
                    {
                        SelectionContainerSpriteRenderer.color = LoadingSceneManager.currentQuest.GetQuestEnvironment().editorSelectionColor;
                    }
                    else
                    {
                        SelectionContainerSpriteRenderer.color = Color.red;
                    }
                }

                else if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    if (hv == DragPlacementMode.Horizontal)
                    {
                        if (DiffrenceStartAndEnd.x >= 0)
                        {
                            SelectedQuestObjectDirection.Direction = Direction.East;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                        }
                        else
                        {
                            SelectedQuestObjectDirection.Direction = Direction.West;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                        }
                    }
                    else
                    {
                        if (DiffrenceStartAndEnd.y >= 0)
                        {
                            SelectedQuestObjectDirection.Direction = Direction.North;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                        }
                        else
                        {
                            SelectedQuestObjectDirection.Direction = Direction.South;
                            SelectedQuestObjectTrackCount.Len = Mathf.Abs((int)DiffrenceStartAndEnd.x);
                            SelectedQuestElementLength.Len = Mathf.Abs((int)DiffrenceStartAndEnd.y);
                        }
                    }
                }
                // This block runs for both conveyors and tracks and sets the final colour: a track
                // of the current count and length, anchored at the adjusted position, must fit. A
                // count of zero, a length under 2 or any exception gives red.
                try
                {
                    FixedBigObjectPlacementPosition = FixBigObjectPlacementPosition(BigObjectPlacementPosition);

                    if (SelectedQuestObjectTrackCount.Len > 0 && SelectedQuestElementLength.Len > 1 && QuestMap.CanBePlacedAt(
                        new Vector2Int((int)FixedBigObjectPlacementPosition.x, (int)FixedBigObjectPlacementPosition.y),
                        new QuestMapTrack(QuestMapTrack.Slot.A, SelectedQuestObjectDirection.Direction,
                        SelectedQuestObjectTrackCount.Len, SelectedQuestElementLength.Len), null))
                    {
                        SelectionContainerSpriteRenderer.color = LoadingSceneManager.currentQuest.GetQuestEnvironment().editorSelectionColor;
                    }
                    else
                    {
                        SelectionContainerSpriteRenderer.color = Color.red;
                    }
                }
                catch
                {
                    SelectionContainerSpriteRenderer.color = Color.red;
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log("SelectedQuestObjectTrackCount.Len " + SelectedQuestObjectTrackCount.Len + " SelectedQuestElementLength.Len " + SelectedQuestElementLength.Len);
                }
            }
            else if (EditorMode == EditorMode.Drag && ElementToModify != null)
            {
                // Moving a picked-up object: the pointer is clamped to the grid unless the object
                // is a QuestMapActivator, each scene object goes to pointer plus its stored offset
                // tinted DragColor, and cells where the object fits are tinted.
                Vector2 pos = EditHelper.GetGridPositionFloat();

                if (GridElementsToDrag.Count > 0)
                {
                    if (ElementToModify.IsInstanceOf(typeof(QuestMapActivator), null))
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log("Draging QuestMapActivable");
                        }
                    }
                    else
                    {
                        pos.x = Mathf.Clamp(pos.x, 0, CurrentGridSize.x - 1);
                        pos.y = Mathf.Clamp(pos.y, 0, CurrentGridSize.y - 1);
                    }

                    int i = 0;
                    GridElementsToDrag.ForEach(x =>
                    {
                        // i walks GridElementsToDragTranslations in step with GridElementsToDrag,
                        // so the two lists must stay the same length and order.
                        x.localPosition = new Vector3(pos.x + GridElementsToDragTranslations[i].x, pos.y + GridElementsToDragTranslations[i].y, x.position.z);
                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(z => z.color = DragColor);
                        i++;
                    });
                    ColorPosibleItemMove(ElementToModify);
                }
                // false keeps the context menu hidden while dragging.
                MoveSelection(EditHelper.GetGridPosition(), EditHelper.GetGridPositionFloat(), false);
            }
            else if (EditorMode == EditorMode.PlaceAndDrag && SelectedUIQuestMapItemGroup != null && SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type.IsSubclassOf(typeof(QuestMapTerrainTile)))
            {
                // Each cell the pointer crosses is painted when the map allows that tile there; no
                // modification event fires until GameGridEndDrag.
                EditorMode = EditorMode.PlaceAndDrag;
                mousePosition = Input.mousePosition;
                mousePosition.z = 10f;
                if (LoadingSceneManager.currentQuest.GetQuestMap().CanSetTerrainTile(EditHelper.GetGridPosition(), CurrentQuestMapTerrainTile))
                {
                    QuestMap.FillTerrainArea(new RectInt(EditHelper.GetGridPosition(), Vector2Int.one), CurrentQuestMapTerrainTile);
                }

                if (Debug.isDebugBuild)
                {
                    Debug.Log("Drag SET TERRAIN at " + EditHelper.GetGridPosition());
                }
            }
        }
        /// <summary>
        /// Finishes a grid drag: commits or reverts a move, places a drawn conveyor or track, or
        /// closes terrain painting.
        /// </summary>
        public void GameGridEndDrag(System.Object sender, MarkLight.View view)
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            // New anchor = release cell + rounded grab offset. Example: offset (-1.3,-0.6) rounds
            // to (-1,-1), and release at (7,5) gives anchor (6,4).
            Vector2Int DEPOS = new Vector2Int((int)Mathf.Round(draggingStartPickUpDifference.x),
                    (int)Mathf.Round(draggingStartPickUpDifference.y));

            Vector2Int POS = EditHelper.GetClampGridPosition() + DEPOS;

            if (ElementToModify != null && EditorMode != EditorMode.PanelDrag)
            {
                // The move is tried first; when it is refused the object returns to its start
                // anchor.
                if (ElementToModify.CanMoveTo(POS))
                {
                    ElementToModify.MoveTo(POS);
                }
                else
                {
                    if (ElementToModify.GetType() == typeof(QuestMapConveyor) || ElementToModify.GetType() == typeof(QuestMapTrack))
                    {
                        if (ElementToModify.CanMoveTo(draggingStartPosition))
                        {
                            ElementToModify.MoveTo(draggingStartPosition);
                            POS = draggingStartPosition;
                        }
                        else
                        {
                            ElementToModify.MoveTo(draggingStartPosition);
                        }
                        // Conveyors and tracks get their resize handles back after a refused move.
                        SelectedItemCanResize.Value = true;
                    }
                    else
                    {
                        ElementToModify.MoveTo(draggingStartPosition);
                    }
                }
                if (GridElementsToDrag.Count > 0)
                {
                    POS.x = Mathf.Clamp(POS.x, 0, CurrentGridSize.x - 1);
                    POS.y = Mathf.Clamp(POS.y, 0, CurrentGridSize.y - 1);
                    GridElementsToDrag.ForEach(x =>
                    {
                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(z => z.color = Color.white);
                    });
                    // Removes the move preview tint from every sprite.
                    ClearColorPosibleItemPlacement();
                }
                FastCLickOnGridCount = 0;
                EditorMode = EditorMode.Normal;

                Vector3 mousePosition = Input.mousePosition;
                mousePosition.z = 10f;
                mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
                // The simulated click runs in Normal mode with ElementToModify still set, so
                // MoveSelection reselects the moved object; ElementToModify is cleared only
                // afterwards.
                GameGridMouseClick(this, this);
                ElementToModify = null;

                // After 0.1 s the coroutine resets the tints and clears IsDraggingActive again.
                StartCoroutine(DisableDraging(0.1f));
            }

            // End of drawing a conveyor or track: the prepared object is rebuilt from the dragged
            // direction, length and count, placed at the anchor if it fits, and the mode returns
            // to Place.
            if (EditorMode != EditorMode.PanelDrag && SelectedUIQuestMapItemGroup != null)
            {

                if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("END Drag BIG OBJECT from " + BigObjectPlacementPosition + " TO " + POS);
                    }

                    HideSelection();

                    ClickContainerSpriteRenderer.enabled = false;


                    // Conveyors are rebuilt only for length 2 or more, tracks also need a count of
                    // 1 to 3; a constructor exception leaves CurrentQuestMapObject null.
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor) && SelectedQuestElementLength.Len >= 2)
                    {
                        if (SelectedQuestElementLength.Len < 2)
                        {
                            SelectedQuestElementLength.Len = 2;
                        }
                        try
                        {
                            CurrentQuestMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)CurrentQuestMapObject.GetSlot(),
                            SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len,
                            null, false);
                        }
                        catch
                        {
                            CurrentQuestMapObject = null;
                        }

                    }
                    else if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack) && SelectedQuestElementLength.Len >= 2 && SelectedQuestObjectTrackCount.Len <= 3 && SelectedQuestObjectTrackCount.Len > 0)
                    {

                        if (SelectedQuestElementLength.Len < 2)
                        {
                            SelectedQuestElementLength.Len = 2;
                        }
                        try
                        {
                            CurrentQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)CurrentQuestMapObject.GetSlot(),
                            SelectedQuestObjectDirection.Direction, SelectedQuestObjectTrackCount.Len,
                            SelectedQuestElementLength.Len);
                        }
                        catch
                        {
                            CurrentQuestMapObject = null;
                        }

                    }
                    // Tracks use the adjusted anchor so their footprint covers the dragged area.
                    if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                    {
                        BigObjectPlacementPosition = FixBigObjectPlacementPosition(BigObjectPlacementPosition);
                    }

                    if (CanPlaceItemAt(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y)))
                    {
                        // PlaceItemAtGridPosition rebuilds the object again from the selections
                        // and raises OnLevelModified when it places.
                        PlaceItemAtGridPosition(new Vector2Int((int)BigObjectPlacementPosition.x, (int)BigObjectPlacementPosition.y));
                    }





                    ClearColorPosibleItemPlacement();

                    EditorMode = EditorMode.Place;
                }

            }
            // Terrain painting ends here: back to Place and one modification event for all painted
            // cells.
            if (EditorMode == EditorMode.PlaceAndDrag && SelectedUIQuestMapItemGroup != null && SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type.IsSubclassOf(typeof(QuestMapTerrainTile)))
            {
                EditorMode = EditorMode.Place;
                OnLevelModified.Invoke(true, true);
            }

            if (EditorMode == EditorMode.PanelDrag)
            {
                if (DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapConveyor) ||
                    DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type == typeof(QuestMapTrack))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("FINISH BIG OBJECT AT POSTION: " + POS);
                    }

                }
            }

            IsDraggingActive = false;
        }

        /// <summary>
        /// Begins resizing the selected conveyor or track. resizeEndPosition becomes the footprint
        /// cell farthest from the anchor, the first one found winning ties. Example: a four-cell
        /// East conveyor at (2,3) covers x 2 to 5, so the end is (5,3).
        /// </summary>
        public void ResizeElementBeginDrag(System.Object sender, MarkLight.Views.UI.Button view)
        {
            DOJOQuestObjectsRequirementsView.ClearRequirementsSelection();
            EditorMode = EditorMode.Resize;

            resizeStartRect = CurrentQuestMapObject.GetBoundariesRelativeTo(CurrentQuestMapObject.position);

            resizeEndPosition = resizeStartPosition = CurrentQuestMapObject.position;

            resizeObjectStartPosition = EditHelper.GetClampGridPosition();

            foreach (Vector2Int position in resizeStartRect.allPositionsWithin)
            {
                if (Vector2Int.Distance(resizeEndPosition, resizeStartPosition) <
                    Vector2Int.Distance(position, resizeStartPosition))
                {
                    resizeEndPosition = resizeObjectEndPosition = position;
                }
            }
            ObjectEndCorner = EditHelper.GetObjectEndCorner(CurrentQuestMapObject);

            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("DRAG BEGIN -> START " + resizeStartPosition + " END " + resizeEndPosition);
            }
        }
        /// <summary>
        /// Handles a drag of either resize handle, told apart by view Id. The handle follows the
        /// pointer, and nothing else happens until the pointer enters a cell other than that
        /// handle's last committed cell.
        /// </summary>
        public void ResizeElementDrag(System.Object sender, MarkLight.Views.UI.Button view)
        {
            view.Alignment.Value = ElementAlignment.TopLeft;
            view.Transform.position = Input.mousePosition;

            Vector2Int POS = EditHelper.GetClampGridPosition();

            if (view.Id == "ResizeStartButton")
            {
                if (POS == resizeObjectStartPosition)
                {
                    return;
                }
            }
            if (view.Id == "ResizeEndButton")
            {
                if (POS == resizeObjectEndPosition)
                {
                    return;
                }
            }

            if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
            {
                if (view.Id == "ResizeStartButton")
                {
                    // Start handle on a conveyor: rebuilt from the new cell to the fixed end, with
                    // length equal to the offset magnitude plus one; (1,3) to (5,3) gives length
                    // 5. The activator is carried over.
                    if (((QuestMapConveyor)CurrentQuestMapObject).CanUpdatePositions(POS, resizeEndPosition))
                    {
                        QuestMap.RemoveObject(CurrentQuestMapObject);
                        QuestMap.AddObject(POS, CurrentQuestMapObject = new QuestMapConveyor(0,
                        Utilities.Vec2Dir(resizeEndPosition - POS), (int)(resizeEndPosition - POS).magnitude + 1,
                        ((QuestMapConveyor)CurrentQuestMapObject).GetActivator(), false), false);
                        resizeObjectStartPosition = POS;

                        // Passing to Normal runs the mode handler; later events of the same
                        // gesture keep resizing because only the handle Id is checked, not the
                        // mode.
                        EditorMode = EditorMode.Normal;
                    }
                }
                else
                {
                    // End handle: same rebuild, from the fixed anchor to the new cell.
                    if (((QuestMapConveyor)CurrentQuestMapObject).CanUpdatePositions(resizeStartPosition, POS))
                    {
                        QuestMap.RemoveObject(CurrentQuestMapObject);
                        QuestMap.AddObject(resizeStartPosition, CurrentQuestMapObject = new QuestMapConveyor(QuestMapConveyor.Slot.A,
                        Utilities.Vec2Dir(POS - resizeStartPosition), (int)(POS - resizeStartPosition).magnitude + 1,
                        ((QuestMapConveyor)CurrentQuestMapObject).GetActivator(), false), false);
                        resizeObjectEndPosition = POS;

                        EditorMode = EditorMode.Normal;
                    }
                }
            }

            // Tracks are rebuilt from the rectangle between the fixed corner and the pointer cell.
            if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack))
            {
                Direction CurrentDir = ((QuestMapTrack)CurrentQuestMapObject).GetDirection();

                Vector2Int start = Vector2Int.zero;
                Vector2Int end = Vector2Int.zero;

                if (view.Id == "ResizeStartButton")
                {
                    start = POS;
                    end = ObjectEndCorner;
                }
                else
                {
                    start = resizeStartPosition;
                    end = POS;
                }

                Direction dir = EditHelper.GetBigObjectDirection(start, end, ((QuestMapTrack)CurrentQuestMapObject).GetDirection());
                int trkCount = 1;
                int trkLen = 1;
                // Width and height are cell differences, one less than the cell counts; a square
                // keeps the track's current direction.
                RectInt result = new RectInt(Mathf.Min(start.x, end.x), Mathf.Min(start.y, end.y),
                    Mathf.Abs(start.x - end.x),
                    Mathf.Abs(start.y - end.y));

                if (result.width == result.height)
                {
                    dir = ((QuestMapTrack)CurrentQuestMapObject).GetDirection();
                }

                // Anchor corner per direction: West (xMax,yMin), East (xMin,yMax), South
                // (xMax,yMax), North (xMin,yMin). The axis along the direction gives length, the
                // other gives count, each plus one. Example: start (2,2), end (6,3), East:
                // rectangle at (2,2) of 4x1, anchor (2,3), count 2, length 5.
                Vector2Int RESULT_POS = Vector2Int.zero;

                if (dir == Direction.West)
                {
                    RESULT_POS = new Vector2Int(result.xMax, result.yMin);
                    trkCount = result.height + 1;
                    trkLen = result.width + 1;
                }

                if (dir == Direction.East)
                {
                    RESULT_POS = new Vector2Int(result.xMin, result.yMax);
                    trkCount = result.height + 1;
                    trkLen = result.width + 1;
                }

                if (dir == Direction.South)
                {
                    RESULT_POS = new Vector2Int(result.xMax, result.yMax);
                    trkCount = result.width + 1; trkLen = result.height + 1;
                }

                if (dir == Direction.North)
                {
                    RESULT_POS = new Vector2Int(result.xMin, result.yMin);
                    trkCount = result.width + 1; trkLen = result.height + 1;
                }


                // Count is held to 1..3 and length to 2..the grid size along the track's axis.
                trkCount = Mathf.Clamp(trkCount, 1, 3);
                trkLen = Mathf.Clamp(trkLen, 2, (dir == Direction.South || dir == Direction.North) ? CurrentGridSize.y : CurrentGridSize.x);
                if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("DIR " + dir.ToString() + " trkCount " + trkCount + " trkLen " + trkLen + " POS " + RESULT_POS + " END ");
                }
                try
                {
                    QuestMapTrack trk = new QuestMapTrack(QuestMapTrack.Slot.A, dir, trkCount, trkLen);
                    // The current track is passed as the third argument, as the object being
                    // replaced; exceptions from building or testing are swallowed and leave the
                    // track unchanged.
                    if (QuestMap.CanBePlacedAt(RESULT_POS, trk, CurrentQuestMapObject))
                    {
                        QuestMap.RemoveObject(CurrentQuestMapObject);
                        QuestMap.AddObject(RESULT_POS, CurrentQuestMapObject = trk, false);
                        resizeObjectStartPosition = POS;

                        // BuildObjects redraws scene objects so the new track appears during the
                        // drag.
                        QuestSceneBuilder.BuildObjects();
                        EditorMode = EditorMode.Normal;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Ends resizing: repositions the handles and simulates a click so the selection and
        /// context menu follow the new shape.
        /// </summary>
        public void ResizeElementEndDrag(System.Object sender, MarkLight.Views.UI.Button view)
        {
            EditorMode = EditorMode.Normal;

            if (CurrentQuestMapObject != null)
            {
                PlaceResizeDragButtons(CurrentQuestMapObject);
            }

            GameGridMouseClick(this, this);
        }
        /// <summary>
        /// Puts the two resize handles over the object's anchor and end corner, each sized to one
        /// grid cell on screen, and marks the object as current and resizable.
        /// </summary>
        public void PlaceResizeDragButtons(QuestMapObject questMapObject)
        {
            Vector2Int start = questMapObject.position;
            Vector2Int end = EditHelper.GetObjectEndCorner(questMapObject);


            TerrainLevel terrLVL = QuestMap.GetTerrainTileAt(start).GetLevel();
            Vector2 h = Vector2.zero;

            if (terrLVL == TerrainLevel.Hill)
            {
                h = new Vector2(0, 0.2f);
            }

            SelectedItemCanResize.Value = true;

            CurrentQuestMapObject = questMapObject;

            Vector3 viewportPosition = Camera.main.WorldToViewportPoint(Vector3.one);

            // One world unit in canvas pixels, computed the same way as in
            // ContexMenuSizeCalculate.
            Vector2 WorldUnitInPixels2 = new Vector2((viewportPosition.x * UserInterface.RectTransform.sizeDelta.x - UserInterface.RectTransform.sizeDelta.x * 0.5f) * 1f, (viewportPosition.y * UserInterface.RectTransform.sizeDelta.y - UserInterface.RectTransform.sizeDelta.y * 0.5f) * 1f);

            Vector3 endPos = new Vector3(start.x + Scene.transform.position.x, start.y + Scene.transform.position.y + Camera.main.transform.position.y / 2, 1) + new Vector3(h.x, h.y, 0);
            Vector3 endPos2 = new Vector3(end.x + Scene.transform.position.x, end.y + Scene.transform.position.y + Camera.main.transform.position.y / 2, 1) + new Vector3(h.x, h.y, 0);


            endPos = Camera.main.WorldToViewportPoint(endPos);
            endPos2 = Camera.main.WorldToViewportPoint(endPos2);

            ResizeStartButton.Width.Value = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = Mathf.Abs(WorldUnitInPixels2.x) };
            ResizeEndButton.Width.Value = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = Mathf.Abs(WorldUnitInPixels2.x) };
            ResizeStartButton.Height.Value = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = Mathf.Abs(WorldUnitInPixels2.x) };
            ResizeEndButton.Height.Value = new ElementSize() { Unit = ElementSizeUnit.Pixels, Value = Mathf.Abs(WorldUnitInPixels2.x) };

            // Margin offsets are set first; the transform positions from EditHelper.WorldToCanvas
            // are assigned afterwards.
            ResizeStartButton.Offset.Value = new ElementMargin()
            {
                Bottom = 0,
                Left = endPos.x * UserInterface.RectTransform.sizeDelta.x - WorldUnitInPixels2.x / 2,
                Right = 0,
                Top = UserInterface.RectTransform.sizeDelta.y - endPos.y * UserInterface.RectTransform.sizeDelta.y - WorldUnitInPixels2.y / 2
            };
            ResizeEndButton.Offset.Value = new ElementMargin()
            {
                Bottom = 0,
                Left = endPos2.x * UserInterface.RectTransform.sizeDelta.x - WorldUnitInPixels2.x / 2,
                Right = 0,
                Top = UserInterface.RectTransform.sizeDelta.y - endPos2.y * UserInterface.RectTransform.sizeDelta.y - WorldUnitInPixels2.y / 2
            };
            ResizeStartButton.transform.position = EditHelper.WorldToCanvas(UserInterface.Canvas, endPos, null);
            ResizeEndButton.transform.position = EditHelper.WorldToCanvas(UserInterface.Canvas, endPos2, null);
        }

        /// <summary>
        /// Moves a track's anchor across its width so the footprint lies on the side the user
        /// dragged toward, using DiffrenceStartAndEnd and the track count left by
        /// GameGridMouseDrag. By the anchor corners in ResizeElementDrag, East tracks extend down
        /// from their anchor, West up, North right and South left, so only drags toward the other
        /// side shift it. Example: East, count 3, anchor (2,1) dragged upward becomes (2,3),
        /// covering rows 1 to 3.
        /// </summary>
        private Vector2 FixBigObjectPlacementPosition(Vector2 PlacementPosition)
        {
            if (SelectedQuestObjectDirection.Direction == Direction.East)
            {
                if (DiffrenceStartAndEnd.y > 0)
                {
                    PlacementPosition.y = PlacementPosition.y + SelectedQuestObjectTrackCount.Len - 1;
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                }
                if (DiffrenceStartAndEnd.y < 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                }
            }
            if (SelectedQuestObjectDirection.Direction == Direction.West)
            {
                if (DiffrenceStartAndEnd.y > 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }

                }
                if (DiffrenceStartAndEnd.y < 0)
                {
                    PlacementPosition.y = PlacementPosition.y - SelectedQuestObjectTrackCount.Len + 1;
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                }
            }
            if (SelectedQuestObjectDirection.Direction == Direction.North)
            {
                if (DiffrenceStartAndEnd.x > 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                }
                if (DiffrenceStartAndEnd.x < 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                    PlacementPosition.x = PlacementPosition.x - SelectedQuestObjectTrackCount.Len + 1;
                }
            }
            if (SelectedQuestObjectDirection.Direction == Direction.South)
            {
                if (DiffrenceStartAndEnd.x > 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                    PlacementPosition.x = PlacementPosition.x + SelectedQuestObjectTrackCount.Len - 1;
                }
                if (DiffrenceStartAndEnd.x < 0)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogWarning("Direction " + SelectedQuestObjectDirection.Direction.ToString() + " X " + PlacementPosition.x + " Y " + PlacementPosition.y);
                    }
                }
            }
            return PlacementPosition;
        }
        /// <summary>
        /// After nearly the whole double-click window, selects the clicked cell if the editor is
        /// still in Normal with no palette selection and the cell is inside the grid; then resets
        /// the double-click flag and click count.
        /// </summary>
        public IEnumerator CheckGridDoubleClick(Vector2 searchPosition, Vector3 inputPosition)
        {
            yield return new WaitForSeconds(DoubleClickTimeInSeconds * 0.99f);
            Vector2Int pos = EditHelper.GetGridCoordinates(searchPosition);
            if (Debug.isDebugBuild)
            {
                Debug.Log("DoubleClickOnGrid " + (DoubleClickOnGrid ? "TAK" : "NIE") + " COUNT " + FastCLickOnGridCount + " POS " + pos);
            }
            if (SelectedUIQuestMapItemGroup == null && EditorMode == EditorMode.Normal)
            {
                if (pos.x >= 0 && pos.x < CurrentGridSize.x && pos.y >= 0 && pos.y < CurrentGridSize.y)
                {
                    MoveSelection(pos, Vector3.zero);
                }
            }

            DoubleClickOnGrid = false;
            FastCLickOnGridCount = 0;

        }
        /// <summary>
        /// After the delay applies and then clears the placement tint, leaving every sprite white,
        /// and clears IsDraggingActive.
        /// </summary>
        public IEnumerator DisableDraging(float time)
        {
            yield return new WaitForSeconds(time);
            if (Debug.isDebugBuild)
            {
                Debug.Log("Disable DRAG");
            }
            ColorPosibleItemPlacement(null, true, true);
            ClearColorPosibleItemPlacement();
            IsDraggingActive = false;
        }
        /// <summary>
        /// Invalid quests are not loaded; the play button is disabled instead.
        /// </summary>
        public void PlayCurrentQuest(System.Object sender, MarkLight.Views.UI.Button button)
        {
            if (LoadingSceneManager.currentQuest.IsValid())
            {
                AlvaLor.Singleton<LoadingSceneManager>.instance.LoadQuest(LoadingSceneManager.currentQuest);
            }
            else
            {
                button.IsDisabled.Value = true;
            }
        }
        /// <summary>
        /// Places the prepared object or terrain tile at the clicked cell; drag true skips object
        /// placement.
        /// </summary>
        public void PlaceItem(Vector2 clickedPosition, bool drag = false)
        {
            Vector2Int pos = EditHelper.GetGridCoordinates(clickedPosition);
            if (Debug.isDebugBuild)
            {
                Debug.Log("Try PLACE at" + pos);
            }
            if (pos.x < CurrentGridSize.x && pos.x >= 0 && pos.y <= CurrentGridSize.y && pos.y >= 0)
            {
                if (SelectedUIQuestMapItemGroup != null)
                {
                    if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem != null)
                    {
                        if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type != null)
                        {
                            if (!drag && CurrentQuestMapObject != null)
                            {
                                // Conveyors and tracks are rebuilt to the selected direction,
                                // length and count before the fit test.
                                if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                                {
                                    CurrentQuestMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)(object)CurrentQuestMapObject.GetSlot(),
                                    SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len,
                                    null, false);
                                }
                                
                                if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack))
                                {
                                    CurrentQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)(object)CurrentQuestMapObject.GetSlot(),
                                    SelectedQuestObjectDirection.Direction, SelectedQuestObjectTrackCount.Len,
                                    SelectedQuestElementLength.Len);
                                }
                                if (CanPlaceItemAt(pos))
                                {
                                    // What is added is the element SelectQuestMapElement returns
                                    // for CurrentQuestMapObjectDirection (which CanPlaceItemAt may
                                    // just have turned for a bridge), length 2 and count 1; it is
                                    // stored in both the current and dragged fields.
                                    QuestMap.AddObject(pos, CurrentDragQuestMapObject = CurrentQuestMapObject =
                                    EnvironmentReader.SelectQuestMapElement(SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem,
                                    CurrentQuestMapObjectDirection, 2, 1), false);

                                    if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                                    {
                                        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
                                    }

                                    OnLevelModified.Invoke(true, true);
                                }
                            }
                            // Terrain is painted only when no object is prepared and the map
                            // accepts the tile on that single cell.
                            if (CurrentQuestMapTerrainTile != null && CurrentQuestMapObject == null &&
                                QuestMap.CanFillTerrainArea(new RectInt(pos, Vector2Int.one),
                                            CurrentQuestMapTerrainTile))
                            {
                                QuestMap.FillTerrainArea(new RectInt(pos, Vector2Int.one),
                                            CurrentQuestMapTerrainTile);

                                OnLevelModified.Invoke(true, true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Drop counterpart of PlaceItem using the dragged group and fields. Unlike PlaceItem it
        /// adds CurrentDragQuestMapObject itself, and a dragged track keeps its own direction,
        /// count and length.
        /// </summary>
        public void DropItem(Vector2 clickedPosition, bool drag = false)
        {
            Vector2Int pos = EditHelper.GetGridCoordinates(clickedPosition);
            if (Debug.isDebugBuild)
            {
                Debug.Log("Try DROP at" + pos);
            }
            if (pos.x < CurrentGridSize.x && pos.x >= 0 && pos.y <= CurrentGridSize.y && pos.y >= 0)
            {
                if (DragedUIQuestMapItemGroup != null)
                {
                    if (DragedUIQuestMapItemGroup.SelectedUIQuestMapItem != null)
                    {
                        if (DragedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type != null)
                        {
                            if (!drag && CurrentDragQuestMapObject != null)
                            {
                                if (CurrentDragQuestMapObject.GetType() == typeof(QuestMapConveyor))
                                {
                                    CurrentDragQuestMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)(object)CurrentDragQuestMapObject.GetSlot(),
                                    SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len,
                                    null, false);
                                }
                                if (CurrentDragQuestMapObject.GetType() == typeof(QuestMapTrack))
                                {
                                    CurrentDragQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)(object)CurrentDragQuestMapObject.GetSlot(),
                                    ((QuestMapTrack)CurrentDragQuestMapObject).GetDirection(), ((QuestMapTrack)CurrentDragQuestMapObject).GetTrackCount(),
                                    ((QuestMapTrack)CurrentDragQuestMapObject).GetLength());
                                }
                                if (CanDropItemAt(pos))
                                {
                                    QuestMap.AddObject(pos, CurrentDragQuestMapObject, false);
                                    if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                                    {
                                        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
                                    }

                                    OnLevelModified.Invoke(true, true);
                                }
                            }

                            if (CurrentDragQuestMapTerrainTile != null && CurrentDragQuestMapObject == null &&
                                QuestMap.CanFillTerrainArea(new RectInt(pos, Vector2Int.one),
                                            CurrentDragQuestMapTerrainTile))
                            {
                                QuestMap.FillTerrainArea(new RectInt(pos, Vector2Int.one),
                                            CurrentDragQuestMapTerrainTile);

                                OnLevelModified.Invoke(true, true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Used when drawing a conveyor or track ends. It returns without placing when a conveyor
        /// is shorter than 2 or a track has a count outside 1..3 or a length under 2; terrain is
        /// filled without a CanFillTerrainArea test.
        /// </summary>
        public void PlaceItemAtGridPosition(Vector2Int gridPosition, bool drag = false)
        {
            if (gridPosition.x < CurrentGridSize.x && gridPosition.x >= 0 && gridPosition.y <= CurrentGridSize.y && gridPosition.y >= 0)
            {
                if (SelectedUIQuestMapItemGroup != null)
                {
                    if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem != null)
                    {
                        if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.Type != null)
                        {
                            if (!drag && CurrentQuestMapObject != null)
                            {
                                if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                                {
                                    if (SelectedQuestElementLength.Len >= 2)
                                    {
                                        CurrentQuestMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)(object)CurrentQuestMapObject.GetSlot(),
                                        SelectedQuestObjectDirection.Direction, SelectedQuestElementLength.Len,
                                        null, false);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack))
                                {
                                    if (SelectedQuestObjectTrackCount.Len <= 3 && SelectedQuestObjectTrackCount.Len > 0 && SelectedQuestElementLength.Len >= 2)
                                    {
                                        CurrentQuestMapObject = new QuestMapTrack((QuestMapTrack.Slot)(object)CurrentQuestMapObject.GetSlot(),
                                        SelectedQuestObjectDirection.Direction, SelectedQuestObjectTrackCount.Len,
                                        SelectedQuestElementLength.Len);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                if (CanPlaceItemAt(gridPosition))
                                {
                                    QuestMap.AddObject(gridPosition, CurrentQuestMapObject, false);

                                    if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                                    {
                                        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
                                    }

                                    OnLevelModified.Invoke(true, true);
                                }
                            }

                            if (CurrentQuestMapTerrainTile != null && CurrentQuestMapObject == null)
                            {
                                QuestMap.FillTerrainArea(new RectInt(gridPosition, Vector2Int.one),
                                            CurrentQuestMapTerrainTile);

                                OnLevelModified.Invoke(true, true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the first object at the clicked cell unless it is the main character, which
        /// plays a bounce instead; either way OnLevelModified fires. The deleted item's palette
        /// entry is then re-enabled.
        /// </summary>
        public void DeleteItem(Vector2 clickedPosition)
        {
            Vector2Int pos = EditHelper.GetGridCoordinates(clickedPosition);
            if (Debug.isDebugBuild)
            {
                Debug.Log("Try DELETE at" + pos);
            }
            if (pos.x < CurrentGridSize.x && pos.x >= 0 && pos.y <= CurrentGridSize.y && pos.y >= 0)
            {
                ElementToModify = QuestMap.GetObjectsAt(pos).FirstOrDefault();
                if (ElementToModify != null)
                {
                    if (ElementToModify.GetType().IsSubclassOf(typeof(QuestMapObject)) &&
                        (ElementToModify.GetType() != typeof(QuestMapCharacter) || (QuestMapCharacter.Slot)(object)((QuestMapCharacter)ElementToModify).GetSlot() != QuestMapCharacter.Slot.Main))
                    {
                        QuestMap.RemoveObject(ElementToModify);
                        if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                        {
                            AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
                        }
                        // The entry is matched by type and slot name, first among the groups'
                        // selected items and otherwise among every group's children. A matching
                        // child also becomes the selected group's item when that group's current
                        // item is disabled.
                        UIQuestMapItemGroup SELECTED_UI_ITEM = QuestMapItemObjects.Where(x => x.SelectedUIQuestMapItem != null && x.SelectedUIQuestMapItem.Type == ElementToModify.GetType() && x.SelectedUIQuestMapItem.Slot.Value == ElementToModify.GetSlotName()).FirstOrDefault();
                        if (SELECTED_UI_ITEM != null)
                        {
                            SELECTED_UI_ITEM.SelectedUIQuestMapItem.IsDisabled.Value = false;
                            QuestMapItemObjects.ItemModified(SELECTED_UI_ITEM, nameof(SELECTED_UI_ITEM.SelectedUIQuestMapItem));
                        }
                        else
                        {
                            QuestMapItemObjects.ForEach(x =>
                            {
                                UIQuestMapItem CHILD_ITEM = x.ChildrenUIQuestMapItems.Where(z => z.Type == ElementToModify.GetType() && z.Slot.Value == ElementToModify.GetSlotName()).FirstOrDefault();
                                if (CHILD_ITEM != null)
                                {
                                    CHILD_ITEM.IsDisabled.Value = false;
                                    ChildrenUIQuestMapItems.ItemModified(CHILD_ITEM, nameof(CHILD_ITEM.IsDisabled));

                                    if (SelectedUIQuestMapItemGroup != null)
                                    {
                                        if (SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem.IsDisabled == true)
                                        {
                                            if (SelectedUIQuestMapItemGroup.ChildrenUIQuestMapItems.Contains(CHILD_ITEM))
                                            {
                                                SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem = CHILD_ITEM;
                                                QuestMapItemObjects.ItemModified(SelectedUIQuestMapItemGroup, nameof(SelectedUIQuestMapItemGroup.SelectedUIQuestMapItem));
                                            }
                                        }
                                    }
                                }
                            });
                        }
                    }
                    else
                    {
                        if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                        {
                            AlvaLor.Singleton<GeneralAudio>.instance.PlayBounce();
                        }
                    }
                    OnLevelModified.Invoke(true, true);
                    ElementToModify = null;
                }

            }
        }
        /// <summary>
        /// Drops the palette lists and the prepared placement.
        /// </summary>
        public void Clear()
        {
            QuestMapItemObjects.Clear();
            ChildrenUIQuestMapItems.Clear();
            CurrentQuestMapObject = null;
            CurrentQuestMapTerrainTile = null;
        }

        public _bool ShowDebug = new _bool { Value = true };
        public _string EditorModeText = new _string();

        #region Buttons
        /// <summary>
        /// Delete toggle: on switches to Delete; off returns to Place when a palette entry is
        /// selected, otherwise to Normal.
        /// </summary>
        public void ToggleEditorModeToDelete(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            DeleteModeIsActivated.Value = uiElement.ToggleValue.Value;
            if (uiElement.TogglePressed)
            {
                EditorMode = EditorMode.Delete;
            }
            else
            {
                if (SelectedUIQuestMapObjectListItem != null)
                {
                    EditorMode = EditorMode.Place;
                }
                else
                {
                    EditorMode = EditorMode.Normal;
                }
            }
        }
        public void OpenQuestRequirements(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            QuestRequirementsRegion.Activate();
            QuestRequirementsWindow.Open();
        }
        public void CloseQuestRequirements(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            QuestRequirementsRegion.Deactivate();
            RequirementsIsVisible.Value = false;
        }
        /// <summary>
        /// Rotates right when the object allows it, otherwise by 180 degrees, then reselects it so
        /// the rectangle and rotate flags follow the new footprint.
        /// </summary>
        public void RotateItemClick(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            if (CurrentQuestMapObject != null)
            {
                if (CurrentQuestMapObject.GetType().IsSubclassOf(typeof(QuestMapObject)) &&
               CurrentQuestMapObject.GetType().GetInterface(nameof(RotateableQuestMapObject)) != null)
                {
                    if (((RotateableQuestMapObject)CurrentQuestMapObject).CanRotateRight())
                    {
                        ((RotateableQuestMapObject)CurrentQuestMapObject).RotateRight();
                        MoveSelection(CurrentQuestMapObject.position, Vector3.zero);
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log(CurrentQuestMapObject.GetType() + "ROTATE RIGHT");
                        }
                    }
                    else if (((RotateableQuestMapObject)CurrentQuestMapObject).CanRotate180())
                    {
                        ((RotateableQuestMapObject)CurrentQuestMapObject).Rotate180();
                        MoveSelection(CurrentQuestMapObject.position, Vector3.zero);
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log(CurrentQuestMapObject.GetType() + "ROTATE 180");
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Flips a conveyor or track by re-creating it facing the opposite way, anchored at the old
        /// end corner, with the same slot, length, track count, activator and activation; the
        /// handles then move to the new ends.
        /// </summary>
        public void FlipItemClick(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            if (CurrentQuestMapObject != null)
            {
                if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor) ||
                    CurrentQuestMapObject.GetType() == typeof(QuestMapTrack))
                {
                    Vector2Int position = CurrentQuestMapObject.position;
                    Vector2Int endPos = EditHelper.GetObjectEndCorner(CurrentQuestMapObject);
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                    {
                        QuestMapObject NEW_OBJECT = new QuestMapConveyor((QuestMapConveyor.Slot)(object)((QuestMapConveyor)CurrentQuestMapObject).GetSlot(),
                        EditHelper.GetOpositeDirection(((QuestMapConveyor)CurrentQuestMapObject).GetDirection()),
                        ((QuestMapConveyor)CurrentQuestMapObject).GetLength(),
                        ((QuestMapConveyor)CurrentQuestMapObject).GetActivator(),
                        ((QuestMapConveyor)CurrentQuestMapObject).IsInitiallyActivated());

                        QuestMap.RemoveObject(CurrentQuestMapObject);
                        QuestMap.AddObject(endPos, NEW_OBJECT, false);
                        CurrentQuestMapObject = NEW_OBJECT;
                    }
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack))
                    {
                        QuestMapObject NEW_OBJECT = new QuestMapTrack((QuestMapTrack.Slot)(object)((QuestMapTrack)CurrentQuestMapObject).GetSlot(),
                        EditHelper.GetOpositeDirection(((QuestMapTrack)CurrentQuestMapObject).GetDirection()),
                        ((QuestMapTrack)CurrentQuestMapObject).GetTrackCount(),
                        ((QuestMapTrack)CurrentQuestMapObject).GetLength());

                        QuestMap.RemoveObject(CurrentQuestMapObject);
                        QuestMap.AddObject(endPos, NEW_OBJECT, false);
                        CurrentQuestMapObject = NEW_OBJECT;
                    }
                }
            }
            PlaceResizeDragButtons(CurrentQuestMapObject);
        }

        /// <summary>
        /// Removes the selected object unless it is the main character, then hides the selection
        /// and context menu and raises OnLevelModified.
        /// </summary>
        public void DeleteItemClick(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            if (CurrentQuestMapObject.GetType().IsSubclassOf(typeof(QuestMapObject)))
            {
                if (CurrentQuestMapObject.GetType() != typeof(QuestMapCharacter) || (QuestMapCharacter.Slot)(object)((QuestMapCharacter)CurrentQuestMapObject).GetSlot() != QuestMapCharacter.Slot.Main)
                {
                    QuestMap.RemoveObject(CurrentQuestMapObject);
                    if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                    {
                        AlvaLor.Singleton<GeneralAudio>.instance.PlayButtonPop();
                    }
                    HideSelection();
                    HideContextMenu();
                    OnLevelModified.Invoke(true, true);
                }
            }
        }

        /// <summary>
        /// Toggles the initial activation of a conveyor or activator; the modification event passes
        /// false so CurrentQuestMapObject stays the edited map object.
        /// </summary>
        public void SetActiveItemClick(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            if (CurrentQuestMapObject != null)
            {
                if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                {
                    SelectedItemIsActivated.Value = uiElement.TogglePressed;
                    ((QuestMapConveyor)CurrentQuestMapObject).SetIsInitiallyActivated(uiElement.TogglePressed);
                    OnLevelModified.Invoke(true, false);
                }
                if (CurrentQuestMapObject.GetType() == typeof(QuestMapActivator))
                {
                    SelectedItemIsActivated.Value = uiElement.TogglePressed;
                    ((QuestMapActivator)CurrentQuestMapObject).SetIsInitiallyActivated(uiElement.TogglePressed);
                    OnLevelModified.Invoke(true, false);
                }
            }
        }
        /// <summary>
        /// Same pattern for objects implementing InitiallyCompletableQuestMapObject: no
        /// regeneration, so the selection keeps pointing at the edited object.
        /// </summary>
        public void ToggleCompletedItemClick(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            if (CurrentQuestMapObject != null)
            {
                if (CurrentQuestMapObject.GetType().GetInterface(nameof(InitiallyCompletableQuestMapObject)) != null)
                {
                    ((InitiallyCompletableQuestMapObject)CurrentQuestMapObject).SetIsInitiallyCompleted(uiElement.TogglePressed);

                    OnLevelModified.Invoke(true, false);
                }
            }
        }

        /// <summary>
        /// Enters link mode for the activator in uiElement.Item, which MoveSelection set to the
        /// selected object. With no activatable objects on the map it plays a lose sound and leaves
        /// the mode unchanged; otherwise it dims the activator to half alpha and puts an assigned
        /// or not-assigned marker over each candidate.
        /// </summary>
        public void EnableSelectOptionsMode(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            ObjectsPossibleToActivate.Replace(QuestMap.GetAllObjects().Where(x => x.GetType().GetInterface(nameof(ActivatorAwareQuestMapObject)) != null).ToList());

            if (ObjectsPossibleToActivate.Count > 0)
            {
                ActivablesNotAssigned = new List<GameObject>();
                ActivatorsAssigned = new List<GameObject>();

                EditorMode = EditorMode.ConnectActivables;

                GameObject tempGO = null;

                SpriteRenderer spRend = QuestSceneBuilder.FindQuestMapObjectGOs(uiElement.Item.Value as QuestMapObject).FirstOrDefault().GetComponent<SpriteRenderer>();

                if (spRend != null)
                {
                    spRend.color = new Color(1, 1, 1, 0.5f);
                }

                foreach (QuestMapObject questMapObject in ObjectsPossibleToActivate)
                {
                    if (questMapObject is ActivatorAwareQuestMapObject)
                    {
                        Vector2 center = questMapObject.GetBoundariesRelativeTo(questMapObject.position).center;
                        // Candidates already linked to this activator get the assigned marker.
                        if (((ActivatorAwareQuestMapObject)questMapObject).GetActivator() == (QuestMapObject)uiElement.Item.Value)
                        {
                            tempGO = Instantiate(ActivableAssignedGameObject, new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1), Quaternion.identity, ActivationContainer.transform);
                            tempGO.GetComponent<SpriteRenderer>().enabled = true;
                            ActivatorsAssigned.Add(tempGO);
                        }
                        else
                        {
                            tempGO = Instantiate(ActivableNotAssignedGameObject, new Vector3(center.x - CurrentGridSize.x / 2 - 0.5f, center.y - CurrentGridSize.y / 2 - 0.5f, 1), Quaternion.identity, ActivationContainer.transform);
                            tempGO.GetComponent<SpriteRenderer>().enabled = true;
                            ActivablesNotAssigned.Add(tempGO);
                        }
                    }
                }
            }
            else
            {
                if (AlvaLor.Singleton<GeneralAudio>.instance != null)
                {
                    AlvaLor.Singleton<GeneralAudio>.instance.PlayResultLose();
                }
            }
        }
        /// <summary>
        /// Leaves link mode: restores the activator's opacity, destroys all markers in both lists
        /// and returns to Normal; links set while in the mode stay on the map objects.
        /// </summary>
        public void DisableSelectOptionsMode(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            SpriteRenderer spRend = QuestSceneBuilder.FindQuestMapObjectGOs(ActivatorsButton.Item.Value as QuestMapObject).FirstOrDefault().GetComponent<SpriteRenderer>();

            if (spRend != null)
            {
                spRend.color = new Color(1, 1, 1, 1);
            }
            ActivablesNotAssigned.ForEach(x =>
            {
                Destroy(x);
            });
            ActivablesNotAssigned.Clear();
            ActivatorsAssigned.ForEach(x =>
            {
                Destroy(x);
            });
            ActivatorsAssigned.Clear();

            ObjectsPossibleToActivate.Clear();
            EditorMode = EditorMode.Normal;
        }
        /// <summary>
        /// A checked box moves the right panel off to the right by RightPanelWidth; unchecked puts
        /// it back at zero offset.
        /// </summary>
        public void RightPanelGroupToggle(System.Object sender, MarkLight.Views.UI.CheckBox uiElement)
        {
            DOJOQuestElementsView.HideChildsPanel();

            ElementMargin MARGIN = new ElementMargin();

            if ((bool)uiElement.IsChecked)
            {
                MARGIN = new ElementMargin { Left = 0, Top = 0, Right = -RightPanelWidth.Pixels, Bottom = 0 }; 
            }
            else
            {
                MARGIN = new ElementMargin { Left = 0, Top = 0, Right = 0, Bottom = 0 }; 
            }

            DOJOQuestElementsView.RightPanelGroup.Offset.Value = MARGIN;
        }
        #endregion

        /// <summary>
        /// Shows the clicked group's children in the child panel, reset to zero offset.
        /// </summary>
        public void ShowTerrainsChildsPanel(System.Object sender, MarkLight.Views.UI.Button uiElement)
        {
            ChildrenUIQuestMapItems.Replace((uiElement.Item.Value as UIQuestMapItemGroup).ChildrenUIQuestMapItems);

            DOJOQuestElementsView.ChildsElementsView.Offset.Value = new ElementMargin(0, 0, 0, 0);

            DOJOQuestElementsView.ShowObjectsChildsPanel(sender, uiElement);
        }


        public void EditorRebuildScene(System.Object sender, MarkLight.View uiElement)
        {

        }

        public void GameGroupListItemClick(System.Object sender, MarkLight.View view)
        {

        }

        public void SaveCurrentQuest(System.Object sender, MarkLight.Views.UI.Button view)
        {
            QuestWindowsManager.ShowQuestSaveAsWindow(LoadingSceneManager.currentQuest);
        }

        public void GenerateQRforQuest(System.Object sender, MarkLight.Views.UI.Button view)
        {
            QuestWindowsManager.ShowQuestQRCode(LoadingSceneManager.currentQuest);
        }

        /// <summary>
        /// Returns to Normal, restores the right panel after a palette drag, deselects the palette
        /// entry and hides the selection, child panel, tint and context menu before rechecking the
        /// palette. previousEditorMode is read after the assignment, so it holds the mode active
        /// before cancelling unless the mode was already Normal.
        /// </summary>
        public void CancelEdit(System.Object sender, MarkLight.Views.UI.Button view)
        {
            EditorMode = EditorMode.Normal;
            if (previousEditorMode == EditorMode.PanelDrag)
            {
                DOJOQuestElementsView.RightPanelGroup.IsVisible.Value = true;
            }

            if(SelectedUIQuestMapObjectListItem != null)
            {
                if(DOJOQuestElementsView.UIQuestObjectsList.SelectedItem.Value != null)
                {
                    DOJOQuestElementsView.UIQuestObjectsList.SelectItem(SelectedUIQuestMapObjectListItem, false);
                }
            }
            CancelButtonVisible.Value = false;
            DeleteModeIsActivated.Value = false;
            HideSelection();
            HideChildsPanel();
            ClearColorPosibleItemPlacement();
            HideContextMenu();
            CheckPanelsState();
        }

        public System.Collections.IEnumerator Wait(float s)
        {
            yield return new WaitForSeconds(s);
        }

        /// <summary>
        /// Scratch results shared by the placement checks; canBePlaced carries CheckPanelsState's
        /// decision for the current group into its closures.
        /// </summary>
        private bool canPlaceItem = true;
        private bool canPlaceAnywhere = false;
        private bool canBePlaced;

        public float HorizontalNormalizedPosition;

        /// <summary>
        /// temporatyGridCheck marks cells already covered by a fitting conveyor or track in the
        /// current check so they are skipped; gridCheck holds the reach of a conveyor or track
        /// being drawn.
        /// </summary>
        private bool[,] temporatyGridCheck;
        public bool[,] gridCheck;

        /// <summary>
        /// Tests where an object fits by visiting each direct child of the tiles container and then
        /// of the objects container and checking the cell at its rounded local position. Returns
        /// true if any cell fits; with changeColor, fitting cells turn white and others grey. With
        /// no object it returns true and, with changeColor, whitens everything.
        /// </summary>
        public bool ColorPosibleItemPlacement(QuestMapObject questMapObject = null, bool changeColor = true, bool getSelected = true)
        {
            canPlaceItem = true;
            canPlaceAnywhere = false;
            QuestMapObject ObjectToPlace = questMapObject;
            // With getSelected and no argument the prepared object is used, unless a terrain tile
            // is prepared, in which case the no-object branch applies.
            if (questMapObject == null && getSelected == true)
            {
                if (CurrentQuestMapTerrainTile != null)
                {
                    questMapObject = null;
                }
                else
                {
                    questMapObject = CurrentQuestMapObject;
                }
            }
            temporatyGridCheck = new bool[CurrentGridSize.x, CurrentGridSize.y];
            for (int i = 0; i < CurrentGridSize.x; i++)
            {
                for (int j = 0; j < CurrentGridSize.y; j++)
                {
                    temporatyGridCheck[i, j] = false;
                }
            }
            if (questMapObject != null)
            {
                QuestSceneBuilder.tilesContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.tilesContainer)).ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (temporatyGridCheck[i, j] == false)
                            {
                                if (i == Mathf.Round(x.transform.localPosition.x))
                                {
                                    if (j == Mathf.Round(x.transform.localPosition.y))
                                    {
                                        try
                                        {
                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                        questMapObject);
                                            if (!canPlaceItem)
                                            {
                                                // Conveyors, tracks and bridges that do not fit are
                                                // retried in the other directions; the last instance
                                                // tried replaces questMapObject, so later cells
                                                // start from that direction.
                                                if (questMapObject.GetType() == typeof(QuestMapConveyor))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapConveyor)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)(object)((QuestMapConveyor)questMapObject).GetSlot(),
                                                                dir,
                                                                ((QuestMapConveyor)questMapObject).GetLength(),
                                                                ((QuestMapConveyor)questMapObject).GetActivator(),
                                                                ((QuestMapConveyor)questMapObject).IsInitiallyActivated());

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (!canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapTrack))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapTrack)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapTrack((QuestMapTrack.Slot)(object)((QuestMapTrack)questMapObject).GetSlot(),
                                                                dir,
                                                                ((QuestMapTrack)questMapObject).GetTrackCount(),
                                                                ((QuestMapTrack)questMapObject).GetLength());

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (!canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapBridge))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapBridge)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapBridge((QuestMapBridge.Slot)(object)((QuestMapBridge)questMapObject).GetSlot(),
                                                            dir);

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // A fitting conveyor or track marks its whole
                                            // footprint; cells outside the array are dropped by
                                            // the catch.
                                            if (canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapConveyor) || questMapObject.GetType() == typeof(QuestMapTrack))
                                                {
                                                    RectInt tempRect = questMapObject.GetBoundaries();
                                                    foreach (Vector2Int position in tempRect.allPositionsWithin)
                                                    {
                                                        try
                                                        {
                                                            temporatyGridCheck[position.x, position.y] = true;
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                canPlaceAnywhere = true;
                                            }
                                            if (changeColor)
                                            {
                                                x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                              s => s.color = (canPlaceItem == true) ? UnityEngine.Color.white :
                                              new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                                            }
                                        }
                                        catch
                                        {
                                            // An exception during the test counts as not fitting
                                            // for the tint.
                                            if (changeColor)
                                            {
                                                x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                              s => s.color = new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                });
                QuestSceneBuilder.objectsContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.objectsContainer)).ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (temporatyGridCheck[i, j] == false)
                            {
                                if (i == Mathf.Round(x.transform.localPosition.x))
                                {
                                    if (j == Mathf.Round(x.transform.localPosition.y))
                                    {
                                        canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                    questMapObject);
                                        if (canPlaceItem)
                                        {
                                            if (questMapObject.GetType() == typeof(QuestMapConveyor) || questMapObject.GetType() == typeof(QuestMapTrack))
                                            {
                                                RectInt tempRect = questMapObject.GetBoundaries();
                                                foreach (Vector2Int position in tempRect.allPositionsWithin)
                                                {
                                                    try
                                                    {
                                                        temporatyGridCheck[position.x, position.y] = true;
                                                    }
                                                    catch
                                                    {
                                                        if (Debug.isDebugBuild)
                                                        {
                                                            Debug.LogWarning("GridCheck " + questMapObject.GetType().ToString() +
                                                            " AT POS " + i + "x" + j + " BOUNDS AT " + position.x + "x" + position.y);
                                                        }
                                                    }
                                                }
                                            }
                                            canPlaceAnywhere = true;
                                        }
                                        if (changeColor)
                                        {
                                            x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                          s => s.color = (canPlaceItem == true) ? UnityEngine.Color.white :
                                          new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                                        }
                                    }
                                }
                            }
                        }
                    }

                });
            }
            else
            {
                canPlaceAnywhere = true;
                if (changeColor)
                {
                    QuestSceneBuilder.tilesContainer.GetComponentsInChildren<Transform>().Where(t =>
                    t.parent == (QuestSceneBuilder.tilesContainer)).ToList().ForEach(x =>
                    {
                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                      s => s.color = UnityEngine.Color.white);
                    });
                    QuestSceneBuilder.objectsContainer.GetComponentsInChildren<Transform>().Where(t =>
                    t.parent == (QuestSceneBuilder.objectsContainer)).ToList().ForEach(x =>
                    {
                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                      s => s.color = UnityEngine.Color.white);
                    });
                }
            }
            return canPlaceAnywhere;
        }

        /// <summary>
        /// Same search as ColorPosibleItemPlacement without tinting, used by CheckPanelsState for
        /// children. It compares local positions without rounding, matches object sprites by their
        /// own or parent position, and stops scanning a column after the first fit.
        /// </summary>
        public bool CheckPosibleItemPlacement(QuestMapObject questMapObject)
        {
            canPlaceItem = true;
            canPlaceAnywhere = false;
            temporatyGridCheck = new bool[CurrentGridSize.x, CurrentGridSize.y];
            for (int i = 0; i < CurrentGridSize.x; i++)
            {
                for (int j = 0; j < CurrentGridSize.y; j++)
                {
                    temporatyGridCheck[i, j] = false;
                }
            }
            if (questMapObject != null)
            {
                QuestSceneBuilder.tilesContainer.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (temporatyGridCheck[i, j] == false)
                            {
                                if (i == x.transform.localPosition.x)
                                {
                                    if (j == x.transform.localPosition.y)
                                    {
                                        try
                                        {
                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                        questMapObject);


                                            if (!canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapConveyor))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapConveyor)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapConveyor((QuestMapConveyor.Slot)(object)((QuestMapConveyor)questMapObject).GetSlot(),
                                                                dir,
                                                                ((QuestMapConveyor)questMapObject).GetLength(),
                                                                ((QuestMapConveyor)questMapObject).GetActivator(),
                                                                ((QuestMapConveyor)questMapObject).IsInitiallyActivated());

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (!canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapTrack))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapTrack)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapTrack((QuestMapTrack.Slot)(object)((QuestMapTrack)questMapObject).GetSlot(),
                                                                dir,
                                                                ((QuestMapTrack)questMapObject).GetTrackCount(),
                                                                ((QuestMapTrack)questMapObject).GetLength());

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (!canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapBridge))
                                                {
                                                    foreach (Direction dir in Enum.GetValues(typeof(Direction)))
                                                    {
                                                        if (dir != ((QuestMapBridge)questMapObject).GetDirection())
                                                        {
                                                            questMapObject = new QuestMapBridge((QuestMapBridge.Slot)(object)((QuestMapBridge)questMapObject).GetSlot(),
                                                            dir);

                                                            canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                            questMapObject);

                                                            if (canPlaceItem)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (canPlaceItem)
                                            {
                                                if (questMapObject.GetType() == typeof(QuestMapConveyor) || questMapObject.GetType() == typeof(QuestMapTrack))
                                                {
                                                    RectInt tempRect = questMapObject.GetBoundaries();
                                                    foreach (Vector2Int position in tempRect.allPositionsWithin)
                                                    {
                                                        try
                                                        {
                                                            temporatyGridCheck[position.x, position.y] = true;
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                canPlaceAnywhere = true;
                                                break;
                                            }

                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }

                });
                QuestSceneBuilder.objectsContainer.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (temporatyGridCheck[i, j] == false &&
                            ((i == x.transform.localPosition.x && j == x.transform.localPosition.y) ||
                            (i == x.transform.parent.transform.localPosition.x && j == x.transform.parent.transform.localPosition.y)))
                            {
                                canPlaceItem = QuestMap.CanBePlacedAt(new Vector2Int(i, j),
                                                    questMapObject);
                                if (canPlaceItem)
                                {
                                    if (questMapObject.GetType() == typeof(QuestMapConveyor) || questMapObject.GetType() == typeof(QuestMapTrack))
                                    {
                                        RectInt tempRect = questMapObject.GetBoundaries();
                                        foreach (Vector2Int position in tempRect.allPositionsWithin)
                                        {
                                            try
                                            {
                                                temporatyGridCheck[position.x, position.y] = true;
                                            }
                                            catch
                                            {
                                                if (Debug.isDebugBuild)
                                                {
                                                    Debug.LogWarning("GridCheck " + questMapObject.GetType().ToString() +
                                                    " AT POS " + i + "x" + j + " BOUNDS AT " + position.x + "x" + position.y);
                                                }
                                            }
                                        }
                                    }
                                    canPlaceAnywhere = true;
                                    break;
                                }

                            }
                        }
                    }

                });
            }
            else
            {
                canPlaceAnywhere = true;
            }
            return canPlaceAnywhere;
        }

        /// <summary>
        /// Maps each direction to a unit offset as listed; any other value gives (0,0).
        /// </summary>
        public Vector2Int ReturnDirectionVector(Direction dir)
        {
            switch (dir)
            {
                case Direction.North:
                    return new Vector2Int(0, 1);
                case Direction.South:
                    return new Vector2Int(0, -1);
                case Direction.West:
                    return new Vector2Int(1, 0);
                case Direction.East:
                    return new Vector2Int(-1, 0);
                default:
                    return new Vector2Int(0, 0);
            }
        }
        
        /// <summary>
        /// Tests one conveyor or track shape anchored at pos, storing it in
        /// CurrentDragQuestMapObject; when it fits, its footprint is marked in gridCheck and each
        /// footprint cell is added once to gridCheckPossiblePlacement. The conveyor case reads the
        /// activator from CurrentDragQuestMapObject, so that field must already hold a conveyor.
        /// </summary>
        public bool CheckPlacement(Vector2 pos, Direction dir, int distance, int trackCount, Type t)
        {
            int i = (int)pos.x; int j = (int)pos.y;

            if (i > CurrentGridSize.x || j > CurrentGridSize.y || i < 0 || j < 0)
            {
                return false;
            }

            bool b = false;

            if (t == typeof(QuestMapConveyor))
            {
                CurrentDragQuestMapObject =
                                            new QuestMapConveyor(QuestMapConveyor.Slot.A, dir, distance,
                                             ((QuestMapConveyor)CurrentDragQuestMapObject).GetActivator(), ((QuestMapConveyor)CurrentDragQuestMapObject).IsInitiallyActivated());
                b = QuestMap.CanBePlacedAt(new Vector2Int((int)pos.x, (int)pos.y),
                            CurrentDragQuestMapObject);
                // A cell already marked true stays true.
                if (!gridCheck[i,j])
                {
                    gridCheck[i, j] = b;
                }
            }
            if (t == typeof(QuestMapTrack))
            {
                CurrentDragQuestMapObject =
                new QuestMapTrack((QuestMapTrack.Slot)(object)((QuestMapTrack)CurrentDragQuestMapObject).GetSlot(),
                dir, trackCount,
                distance);
                b = QuestMap.CanBePlacedAt(new Vector2Int((int)pos.x, (int)pos.y),
                            CurrentDragQuestMapObject);
                if (!gridCheck[i, j])
                {
                    gridCheck[i, j] = b;
                }
            }
            
            if (b)
            {
                RectInt tempRect = CurrentDragQuestMapObject.GetBoundariesRelativeTo(new Vector2Int((int)pos.x, (int)pos.y));
                foreach (Vector2Int position in tempRect.allPositionsWithin)
                {
                    try
                    {
                        gridCheck[position.x, position.y] = true;
                        if (!gridCheckPossiblePlacement.Contains(new Vector2Int(position.x, position.y)))
                        {
                            gridCheckPossiblePlacement.Add(new Vector2Int(position.x, position.y));
                        }
                    }
                    catch
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.LogWarning("Check place outside grid at pos " + position);
                        }
                    }
                }
            }
            
            if (i != pos.x && j != pos.y)
            {
                return gridCheck[i, j];
            }
            return b;
        }

        /// <summary>
        /// Collects every cell a conveyor or track drawn from BigObjectPlacementPosition could
        /// cover. For each direction, lengths run from the larger grid side down to 2, and for each
        /// length counts 3, 2, 1 until one fits; on 12x8 that is lengths 12 to 2, at most 11 × 3 ×
        /// 4 = 132 tests. Reachable cells are tinted white and others grey, and
        /// CurrentDragQuestMapObject ends as the last shape tested.
        /// </summary>
        public bool ColorCrossPosibleItemPlacement()
        {
            canPlaceItem = true;
            canPlaceAnywhere = false;

            gridCheck = new bool[CurrentGridSize.x, CurrentGridSize.y];
            Direction dir = Direction.East;
            int len = 1;

            for (int i = 0; i < CurrentGridSize.x; i++)
            {
                for (int j = 0; j < CurrentGridSize.y; j++)
                {
                    gridCheck[i, j] = false;
                }
            }

            int maximum = Math.Max(CurrentGridSize.x, CurrentGridSize.y);
            gridCheckPossiblePlacement.Clear();
            for (int i = maximum; i > 1; i--)
            {
                for (int j = 3; j > 0; j--)
                {
                    if (CheckPlacement(BigObjectPlacementPosition, Direction.North, i, j, CurrentDragQuestMapObject.GetType()))
                    {
                        break;
                    }
                }
            }

            for (int i = maximum; i > 1; i--)
            {
                for (int j = 3; j > 0; j--)
                {
                    if (CheckPlacement(BigObjectPlacementPosition, Direction.South, i, j, CurrentDragQuestMapObject.GetType()))
                    {
                        break;
                    }
                }
            }

            for (int i = maximum; i > 1; i--)
            {
                for (int j = 3; j > 0; j--)
                {
                    if (CheckPlacement(BigObjectPlacementPosition, Direction.East, i, j, CurrentDragQuestMapObject.GetType()))
                    {
                        break;
                    }
                }
            }

            for (int i = maximum; i > 1; i--)
            {
                for (int j = 3; j > 0; j--)
                {
                    if (CheckPlacement(BigObjectPlacementPosition, Direction.West, i, j, CurrentDragQuestMapObject.GetType()))
                    {
                        break;
                    }
                }
            }

            QuestSceneBuilder.tilesContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.tilesContainer)).ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (i == Mathf.Round(x.transform.localPosition.x))
                            {
                                if (j == Mathf.Round(x.transform.localPosition.y))
                                {
                                    if (gridCheck[i, j])
                                    {
                                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                  s => s.color = UnityEngine.Color.white);
                                    }
                                    else
                                    {
                                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                      s => s.color = new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                                    }
                                }
                            }
                        }
                    }

                });
            QuestSceneBuilder.objectsContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.objectsContainer)).ToList().ForEach(x =>
                {
                    for (int i = 0; i < CurrentGridSize.x; i++)
                    {
                        for (int j = 0; j < CurrentGridSize.y; j++)
                        {
                            if (i == Mathf.Round(x.transform.localPosition.x))
                            {
                                if (j == Mathf.Round(x.transform.localPosition.y))
                                {
                                    if (gridCheck[i, j])
                                    {
                                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                  s => s.color = UnityEngine.Color.white);
                                    }
                                    else
                                    {
                                        x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                      s => s.color = new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                                    }
                                }
                            }
                        }
                    }

                });
            return canPlaceAnywhere;
        }

        /// <summary>
        /// Resets every sprite under both containers to white.
        /// </summary>
        public void ClearColorPosibleItemPlacement()
        {
            QuestSceneBuilder.tilesContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.tilesContainer)).ToList().ForEach(x =>
                {
                    x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                      s => s.color = UnityEngine.Color.white);
                });
            QuestSceneBuilder.objectsContainer.GetComponentsInChildren<Transform>().Where(t =>
                t.parent == (QuestSceneBuilder.objectsContainer)).ToList().ForEach(x =>
                {
                    x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                      s => s.color = UnityEngine.Color.white);
                });
        }
        /// <summary>
        /// Selects ElementToModify if set, otherwise the object at the cell, and lays out the
        /// selection rectangle, context menu flags and button items for it; with nothing found it
        /// hides the selection and popups. pos is the float pointer position during drags and zero
        /// for a plain click.
        /// </summary>
        private void MoveSelection(Vector2Int position, Vector3 pos, bool showContexMenu = true)
        {
            if (ElementToModify != null)
            {
                CurrentQuestMapObject = ElementToModify;
            }
            else
            {

                try
                {
                    // Lowest slot first; if slots cannot be ordered, order by position; if that
                    // also throws, nothing is selected.
                    CurrentQuestMapObject = QuestMap.GetObjectsAt(position).OrderBy(x => x.GetSlot()).FirstOrDefault();
                }
                catch
                {
                    try
                    {
                        CurrentQuestMapObject = QuestMap.GetObjectsAt(position).OrderBy(x => x.position).FirstOrDefault();
                    }
                    catch
                    {
                        CurrentQuestMapObject = null;
                    }
                }
                    
                
            }
            if (CurrentQuestMapObject != null)
            {
                // Multi-cell objects are framed from their anchor and the frame is drawn on the
                // Characters layer so it shows over them.
                if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack) ||
                    CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor) ||
                    CurrentQuestMapObject.GetType() == typeof(QuestMapBridge))
                {
                    position = CurrentQuestMapObject.position;
                    SelectionContainerSpriteRenderer.sortingLayerName = "Characters";
                }
                else
                {
                    SelectionContainerSpriteRenderer.sortingLayerName = "Bottom of Obstacles";
                }
                pos.x = Mathf.Clamp(pos.x, 0, CurrentGridSize.x - 1);
                pos.y = Mathf.Clamp(pos.y, 0, CurrentGridSize.y - 1);
                position.x = Mathf.Clamp(position.x, 0, CurrentGridSize.x - 1);
                position.y = Mathf.Clamp(position.y, 0, CurrentGridSize.y - 1);

                Vector3 clickedPos = Vector3.zero;
                // During a drag the rectangle is shifted by anchor minus pointer so it follows the
                // pointer.
                if (pos != Vector3.zero)
                {
                    clickedPos = new Vector3(position.x - pos.x, position.y - pos.y, 0);
                }
                RectInt selectionRect = CurrentQuestMapObject.GetBoundariesRelativeTo(position);

                Vector3 center = Vector3.zero;

                if (selectionRect.width > 0)
                {
                    center.x = (selectionRect.xMax - selectionRect.xMin) / 2.0f;
                }
                if (selectionRect.height > 0)
                {
                    center.y = (selectionRect.yMax - selectionRect.yMax) / 2.0f;
                }

                TerrainLevel terrLVL = CurrentQuestMapObject.GetTerrainLevel();
                Vector2 h = Vector2.zero;

                if (terrLVL == TerrainLevel.Hill)
                {
                    h = new Vector2(0, 0.2f);
                }


                // World position = hill lift − drag shift + footprint centre − (half grid + half
                // cell) + grab offset. Example: a one-cell object at (3,2) on 12x8 after a plain
                // click: centre (3.5,2.5) minus (6.5,4.5) gives (-3,-2), the world point of that
                // cell with the scene at (-6,-4).
                SelectionContainerSpriteRenderer.gameObject.transform.position = new Vector3(h.x, h.y, 1) -
                clickedPos +
                    new Vector3(selectionRect.center.x, selectionRect.center.y, 1) -
                    new Vector3(CurrentGridSize.x / 2.0f + 0.5f, CurrentGridSize.y / 2.0f + 0.5f, 0) + new Vector3(this.draggingStartPickUpDifference.x, this.draggingStartPickUpDifference.y, 0);
                SelectionContainerSpriteRenderer.enabled = true;
                SelectionContainerSpriteRenderer.color = LoadingSceneManager.currentQuest.GetQuestEnvironment().editorSelectionColor;
                CancelButtonVisible.Value = true;
                SelectionContainerSpriteRenderer.size = new Vector2(selectionRect.width, selectionRect.height);

                if (pos.x > CurrentGridSize.x - 1 || pos.x < 0 || pos.y > CurrentGridSize.y - 1 || pos.y < 0)
                {
                    SelectionContainerSpriteRenderer.color = Color.red;
                }
                else
                {
                    // Only conveyors and tracks can be flipped and resized, and resizing also
                    // places the handles.
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack) ||
                    CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                    {
                        position = new Vector2Int((int)FixBigObjectPlacementPosition(position).x, (int)FixBigObjectPlacementPosition(position).y);
                        SelectedItemCanFlip.Value = true;
                    }
                    else
                    {
                        SelectedItemCanFlip.Value = false;
                    }
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapTrack) ||
                    CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                    {
                        SelectedItemCanResize.Value = true;
                        PlaceResizeDragButtons(CurrentQuestMapObject);
                    }
                    else
                    {
                        SelectedItemCanResize.Value = false;
                    }
                    // Red when the object does not fit at its anchor as computed above.
                    if (QuestMap.CanBePlacedAt(position, CurrentQuestMapObject))
                    {
                        SelectionContainerSpriteRenderer.color = LoadingSceneManager.currentQuest.GetQuestEnvironment().editorSelectionColor;
                    }
                    else
                    {
                        SelectionContainerSpriteRenderer.color = Color.red;
                    }
                }

                if (CurrentQuestMapObject.GetType().GetInterface(nameof(RotateableQuestMapObject)) != null)
                {
                    SelectedItemIsRotateable.Value = true;

                    if (((RotateableQuestMapObject)CurrentQuestMapObject).CanRotateRight())
                    {
                        SelectedItemCantRotate.Value = false;
                    }
                    else
                    {
                        SelectedItemCantRotate.Value = true;
                    }
                }
                else
                {
                    SelectedItemIsRotateable.Value = false;
                }

                // Initial-completion controls show only for objects implementing
                // InitiallyCompletableQuestMapObject.
                if (CurrentQuestMapObject.GetType().GetInterface(nameof(InitiallyCompletableQuestMapObject)) != null)
                {
                    SelectedItemCanChangeInitialState.Value = ((InitiallyCompletableQuestMapObject)CurrentQuestMapObject).CanSetInitiallyCompletedState();
                    SelectedItemInitiallyCompleted.Value = ((InitiallyCompletableQuestMapObject)CurrentQuestMapObject).IsInitiallyCompleted();
                }
                else
                {
                    SelectedItemCanChangeInitialState.Value = false;
                }

                // Activation toggle for conveyors and activators only; attach for activators only;
                // delete for every QuestMapObject subclass except the main character.
                if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor) || CurrentQuestMapObject.GetType() == typeof(QuestMapActivator))
                {
                    SelectedItemCanActivate.Value = true;
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapConveyor))
                    {
                        SelectedItemIsActivated.Value = ((QuestMapConveyor)CurrentQuestMapObject).IsInitiallyActivated();
                    }
                    if (CurrentQuestMapObject.GetType() == typeof(QuestMapActivator))
                    {
                        SelectedItemIsActivated.Value = ((QuestMapActivator)CurrentQuestMapObject).IsInitiallyActivated();
                    }
                }
                else
                {
                    SelectedItemCanActivate.Value = false;
                    SelectedItemIsActivated.Value = false;
                }

                if (CurrentQuestMapObject.GetType() == typeof(QuestMapActivator))
                {
                    SelectedItemCanAttachObject.Value = true;
                }
                else
                {
                    SelectedItemCanAttachObject.Value = false;
                }

                if (CurrentQuestMapObject.GetType().IsSubclassOf(typeof(QuestMapObject)))
                {
                    if (CurrentQuestMapObject.GetType() != typeof(QuestMapCharacter) || (QuestMapCharacter.Slot)(object)((QuestMapCharacter)CurrentQuestMapObject).GetSlot() != QuestMapCharacter.Slot.Main)
                    {
                        SelectedItemCanDelete.Value = true;
                    }
                    else
                    {
                        SelectedItemCanDelete.Value = false;
                    }
                }
                else
                {
                    SelectedItemCanDelete.Value = false;
                }
                // The buttons carry the selected object in Item for their click handlers.
                ItemContextMenu.IsVisible.Value = showContexMenu;
                DeleteItemButton.Item.Value = CurrentQuestMapObject;
                SetActiveButton.Item.Value = CurrentQuestMapObject;
                ActivatorsButton.Item.Value = CurrentQuestMapObject;
            } 
            else 
            {
                HideSelection();
                HidePopups();
            }
        }


        public MarkLight.Views.UI.Button DeleteItemButton;
        public MarkLight.Views.UI.Button SetActiveButton;
        public MarkLight.Views.UI.Button ActivatorsButton;

        public MarkLight.Views.UI.Group ItemContextMenu;
        public void HidePopups()
        {
            HideChildsPanel();
            HideContextMenu();
        }

        public void HideChildsPanel()
        {
            DOJOQuestElementsView.HideChildsPanel();
        }

        /// <summary>
        /// Clears the menu flags and the delete and set-active buttons' Item; ActivatorsButton
        /// keeps its Item, which link mode relies on.
        /// </summary>
        public void HideContextMenu()
        {
            ItemContextMenu.IsVisible.Value = false;
            SelectedItemIsRotateable.Value = false;
            SelectedItemCanActivate.Value = false;
            SelectedItemCanAttachObject.Value = false;
            SelectedItemCanDelete.Value = false;
            DeleteItemButton.Item.Value = null;
            SetActiveButton.Item.Value = null;
        }
        public void HideSelection()
        {
            SelectionContainerSpriteRenderer.enabled = false;
            SelectedItemCanResize.Value = false;
        }
        public void HideRubber()
        {

        }
        public _bool LeftPanelGroupChecked = new _bool { Value = false };

        /// <summary>
        /// Lowers the main canvas sorting order to -2 while the tutorial is open; closing restores
        /// 0.
        /// </summary>
        private void ShowTutorial(object sender, MarkLight.Views.UI.Button e)
        {
            TutorialRegion.Activate();
            TutorialWindow.Open();
            MainCanvas.GetComponent<Canvas>().sortingOrder = -2;
        }
        private void CloseTutorial(object sender, MarkLight.Views.UI.Button e)
        {
            TutorialRegion.Deactivate();
            TutorialWindow.Close();
            MainCanvas.GetComponent<Canvas>().sortingOrder = 0;
        }
        /// <summary>
        /// Tints each tile and object white where the moving object would fit with its anchor on
        /// some cell and grey elsewhere. A local array shadows the gridCheck field, the object
        /// itself is passed as the third CanBePlacedAt argument, whole fitting footprints are
        /// marked, and object sprites match by their own or parent position.
        /// </summary>
        public bool ColorPosibleItemMove(QuestMapObject movableQuestMapObject)
        {
            bool canPlace = true;

            bool[,] gridCheck = new bool[CurrentGridSize.x, CurrentGridSize.y];
            for (int i = 0; i < CurrentGridSize.x; i++)
            {
                for (int j = 0; j < CurrentGridSize.y; j++)
                {
                    gridCheck[i, j] = false;
                }
            }
            for (int i = 0; i < CurrentGridSize.x; i++)
            {
                for (int j = 0; j < CurrentGridSize.y; j++)
                {
                    if (!gridCheck[i, j])
                    {
                        gridCheck[i, j] = QuestMap.CanBePlacedAt(new Vector2Int(i, j), movableQuestMapObject, movableQuestMapObject);
                        if (gridCheck[i, j])
                        {
                            RectInt tempRect = (movableQuestMapObject.GetBoundariesRelativeTo(new Vector2Int(i, j)));
                            foreach (Vector2Int position in tempRect.allPositionsWithin)
                            {
                                try
                                {
                                    gridCheck[position.x, position.y] = true;
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            QuestSceneBuilder.tilesContainer.GetComponentsInChildren<Transform>().Where(t =>
               t.parent == (QuestSceneBuilder.tilesContainer)).ToList().ForEach(x =>
               {
                   for (int i = 0; i < CurrentGridSize.x; i++)
                   {
                       for (int j = 0; j < CurrentGridSize.y; j++)
                       {
                           if (i == Mathf.Round(x.transform.localPosition.x))
                           {
                               if (j == Mathf.Round(x.transform.localPosition.y))
                               {
                                   x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                 s => s.color = (gridCheck[i, j]) ? UnityEngine.Color.white :
                                 new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                               }
                           }
                       }
                   }

               });
            QuestSceneBuilder.objectsContainer.GetComponentsInChildren<Transform>().Where(t =>
               t.parent == (QuestSceneBuilder.objectsContainer)).ToList().ForEach(x =>
               {
                   for (int i = 0; i < CurrentGridSize.x; i++)
                   {
                       for (int j = 0; j < CurrentGridSize.y; j++)
                       {
                           if ((i == Mathf.Round(x.transform.localPosition.x) && j == Mathf.Round(x.transform.localPosition.y)) ||
                            (i == Mathf.Round(x.transform.parent.transform.localPosition.x) && j == Mathf.Round(x.transform.parent.transform.localPosition.y)))
                           {
                               x.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(
                                   s => s.color = (gridCheck[i, j]) ? UnityEngine.Color.white :
                                   new UnityEngine.Color(0.75f, 0.75f, 0.75f, 1f));
                           }
                       }
                   }

               });
            return canPlace;
        }



        /// <summary>
        /// Tests the prepared object at a cell. A bridge that fits records its direction; one that
        /// does not is turned right once, replacing CurrentQuestMapObject, and tested again, so the
        /// prepared bridge can change even when false is returned.
        /// </summary>
        public bool CanPlaceItemAt(Vector2Int vec)
        {
            bool placement = false;
            if (CurrentQuestMapObject != null)
            {
                placement = QuestMap.CanBePlacedAt(new Vector2Int(vec.x, vec.y),
                                    CurrentQuestMapObject);

                if (placement && CurrentQuestMapObject.GetType() == typeof(QuestMapBridge))
                {
                    CurrentQuestMapObjectDirection = ((QuestMapBridge)CurrentQuestMapObject).GetDirection();
                }

                if (!placement && CurrentQuestMapObject.GetType() == typeof(QuestMapBridge))
                {
                    CurrentQuestMapObjectDirection = Utilities.RotateRight(((QuestMapBridge)CurrentQuestMapObject).GetDirection());
                    CurrentQuestMapObject = new QuestMapBridge((QuestMapBridge.Slot)(object)CurrentQuestMapObject.GetSlot(),
                        CurrentQuestMapObjectDirection);
                    placement = QuestMap.CanBePlacedAt(new Vector2Int(vec.x, vec.y),
                                   CurrentQuestMapObject);
                }
            }
            return placement;
        }
        /// <summary>
        /// Same as CanPlaceItemAt for the dragged object, but it also writes
        /// CurrentQuestMapObjectDirection, which PlaceItem and HandlerLevelModified read.
        /// </summary>
        public bool CanDropItemAt(Vector2Int vec)
        {
            bool placement = false;
            if (CurrentDragQuestMapObject != null)
            {
                placement = QuestMap.CanBePlacedAt(new Vector2Int(vec.x, vec.y),
                                    CurrentDragQuestMapObject);

                if (placement && CurrentDragQuestMapObject.GetType() == typeof(QuestMapBridge))
                {
                    CurrentQuestMapObjectDirection = ((QuestMapBridge)CurrentDragQuestMapObject).GetDirection();
                }

                if (!placement && CurrentDragQuestMapObject.GetType() == typeof(QuestMapBridge))
                {
                    CurrentQuestMapObjectDirection = Utilities.RotateRight(((QuestMapBridge)CurrentDragQuestMapObject).GetDirection());
                    CurrentDragQuestMapObject = new QuestMapBridge((QuestMapBridge.Slot)(object)CurrentDragQuestMapObject.GetSlot(),
                        CurrentQuestMapObjectDirection);
                    placement = QuestMap.CanBePlacedAt(new Vector2Int(vec.x, vec.y),
                                   CurrentDragQuestMapObject);
                }
            }
            return placement;
        }

        public TextMeshProLabel ErrorMessageLabel;

        /// <summary>
        /// Returns an empty string for a null direction.
        /// </summary>
        public static string GetTranlatedDirection(EditorDirection direction)
        {
            if (direction != null)
            {
                return direction.TextDirection;
            }
            return string.Empty;
        }
        /// <summary>
        /// Looks the key up in the Loc dictionary and returns the key itself when no entry exists.
        /// </summary>
        public static string GetQuestItemName(string name)
        {
            bool hasValue = false;
            string val = ResourceDictionary.GetValue("Loc", name, out hasValue);
            if (!hasValue)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("TRANSLATION. Translation not found for dictionary Loc with key " + name);
                }
            }
            return hasValue ? val : name;
        }
        public static bool LocaleHasValue = false;

        /// <summary>
        /// True only when the group has more than one child, so a single-child group counts as
        /// having none.
        /// </summary>
        public static bool HaveChilds(UIQuestMapItemGroup group)
        {
            bool HC = false;
            if (group != null)
            {
                HC = (group.ChildrenUIQuestMapItems.Count > 1) ? true : false;
            }

            return HC;
        }

        /// <summary>
        /// True only when more than one child is flagged; a single flagged child gives false.
        /// </summary>
        public static bool GroupHasErrors(UIQuestMapItemGroup group)
        {
            bool HASERROR = false;
            if (group != null)
            {
                HASERROR = group.ChildrenUIQuestMapItems.Where(x => x.HasError == true).Count() > 1 ? true : false;
            }
            
            return HASERROR;
        }
        /// <summary>
        /// Grid size in cells, x columns by y rows; bounds checks and the check arrays use it, and
        /// InitializeView overwrites it from the manager or the loaded map.
        /// </summary>
        public Vector2Int CurrentGridSize = new Vector2Int(12, 8);

        public void ExitToMainMenu()
        {
            AlvaLor.Singleton<LoadingSceneManager>.instance.LoadMainMenu(0.1f);
        }

        /// <summary>
        /// Writes zero grid size and no environment back to the manager; Initialize treats a zero
        /// size as unset and falls back to configured values.
        /// </summary>
        private void OnDestroy()
        {
            if (DOJOManager.instance != null)
            {
                DOJOManager.instance.CurrentGridSize = Vector2Int.zero;
                DOJOManager.instance.CurrentQuestSceneEnvironment = null;
            }
        }

        /// <summary>
        /// The toggle's value drives RequirementsIsVisible and opens or closes the requirements
        /// window.
        /// </summary>
        private void ToggleRequirements(object sender, MarkLight.Views.UI.Button e)
        {
            RequirementsIsVisible.Value = e.ToggleValue.Value;
            if (e.ToggleValue.Value)
            {
                OpenQuestRequirements(sender, e);
            }
            else
            {
                CloseQuestRequirements(sender, e);
            }
        }

        public _bool SelectedItemIsRotateable = new _bool { Value = false };
        public _bool SelectedItemCantRotate = new _bool { Value = false };
        public _bool SelectedItemCanDelete = new _bool { Value = false };
        public _bool SelectedItemCanActivate = new _bool { Value = false };
        public _bool SelectedItemCanChangeInitialState = new _bool { Value = false };
        public _bool SelectedItemInitiallyCompleted = new _bool { Value = false };
        public _bool SelectedItemIsActivated = new _bool { Value = false };
        public _bool SelectingItemsToActivateMode = new _bool { Value = false };
        public _bool SelectedItemCanResize = new _bool { Value = true };
        public _bool SelectedItemCanFlip = new _bool { Value = true };
        public _bool SelectedItemCanAttachObject = new _bool { Value = false };
        public _bool DeleteModeIsActivated = new _bool { Value = false };
        public _bool CancelButtonVisible = new _bool { Value = false };
        public _bool ActionButtonsVisible = new _bool { Value = true, DirectValue = true };
        public _bool ErrorMessageVisible = new _bool { Value = true };
        public _string ErrorMessage = new _string { Value = "Not a valid quest" };
        public float LongClickTimeInSeconds = 0.7f;
        /// <summary>
        /// Double-click window in seconds for GameGridMouseClick; CheckGridDoubleClick waits 99% of
        /// it.
        /// </summary>
        public float DoubleClickTimeInSeconds = 0.2f;
        public bool ClickOverGridElement;
        /// <summary>
        /// Time.fixedTime of the first click of a sequence, 0 when no click is pending.
        /// </summary>
        public float DoubleClickGridElementTime;
        public bool DoubleClickOnGrid;
        public int FastCLickOnGridCount;
        /// <summary>
        /// True during grid drags; Normal-mode clicks select only while it is false.
        /// </summary>
        public bool IsDraggingActive;

        /// <summary>
        /// Anchor at drag start, used as the fallback when a move is refused; the two fields after
        /// it hold the grab point and anchor minus grab point.
        /// </summary>
        public Vector2Int draggingStartPosition = Vector2Int.zero;
        public Vector2 draggingStartPickUpPosition = Vector2.zero;
        public Vector2 draggingStartPickUpDifference = Vector2.zero;

        /// <summary>
        /// Tint applied to scene objects while they are being moved.
        /// </summary>
        public Color DragColor = new Color(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Parallel lists filled in GameGridBeginDrag: scene transforms and their offsets from the
        /// grab point, index for index.
        /// </summary>
        private List<Transform> GridElementsToDrag = new List<Transform>();
        private List<Vector3> GridElementsToDragTranslations = new List<Vector3>();

        private Vector2 GridElementsToDragTranslation = Vector2.zero;

        /// <summary>
        /// Marker clones of link mode; recreated on entering it and destroyed on leaving.
        /// </summary>
        [HideInInspector]
        private List<GameObject> ActivablesNotAssigned = new List<GameObject>();

        [HideInInspector]
        private List<GameObject> ActivatorsAssigned = new List<GameObject>();

        public _bool RequirementsIsVisible = new _bool { Value = false };
        public _bool RequirementIsNotEmpty = new _bool { Value = false };

        /// <summary>
        /// Track end corner at resize start; start-handle drags use it as the fixed opposite
        /// corner.
        /// </summary>
        private Vector2Int ObjectEndCorner = Vector2Int.zero;

        /// <summary>
        /// Anchor cell of the conveyor or track being drawn, stored as a Vector2 with whole values
        /// and cast to ints where used.
        /// </summary>
        public Vector2 BigObjectPlacementPosition = (Vector2)Vector2Int.zero;

        /// <summary>
        /// Anchor after FixBigObjectPlacementPosition, tested during the drag.
        /// </summary>
        public Vector2 FixedBigObjectPlacementPosition = (Vector2)Vector2Int.zero;

        public Vector2 BigObjectPlacementClickPosition = Vector2.zero;

        /// <summary>
        /// Signed size of the drawn shape in cells, anchor included, set in GameGridMouseDrag.
        /// </summary>
        public Vector2 DiffrenceStartAndEnd = Vector2.zero;

        /// <summary>
        /// Cleared and refilled by ColorCrossPosibleItemPlacement; PanelDrag clicks are accepted
        /// only on these cells.
        /// </summary>
        public List<Vector2Int> gridCheckPossiblePlacement = new List<Vector2Int>();
        private List<GameObject> tempActivablesList = new List<GameObject>();

        private GameObject tempActivator;






        /// <summary>
        /// resizeStartPosition is the anchor and resizeEndPosition the far corner at resize start;
        /// the Object positions hold each handle's last committed cell so repeated events in one
        /// cell are skipped.
        /// </summary>
        private Vector2Int resizeStartPosition = Vector2Int.zero;
        private Vector2Int resizeObjectStartPosition = Vector2Int.zero;
        private Vector2Int resizeObjectEndPosition = Vector2Int.zero;
        private Vector2Int resizeEndPosition = Vector2Int.zero;
        private RectInt resizeStartRect = new RectInt(0, 0, 0, 0);


        public MarkLight._ElementSize GridWidth;
        public MarkLight._ElementSize GridHeight;
        public MarkLight._ElementMargin GridOffset;
        public UnityEngine.EventSystems.PointerEventData PointerEventData;
        public DOJOQuestElementsView DOJOQuestElementsView;
        public DOJOBlocksRequirementsView DOJOBlocksRequirementsView;
        public DOJOQuestObjectsRequirementsView DOJOQuestObjectsRequirementsView;
        public DOJOInventoryView DOJOInventoryView;
        public DOJOTutorialView DOJOTutorialView;

        public MarkLight.Views.UI.Region TutorialRegion;
        public MarkLight.Views.UI.Window TutorialWindow;
        public MarkLight.Views.UI.List UIQuestRequirementsList;
        public MarkLight.Views.UI.List UIBlocksRequirementsList;

        public MarkLight.Views.UI.Button DeleteButton;
        public MarkLight.Views.UI.Button CloseSelectionMode;
        public MarkLight.Views.UI.Button ResizeStartButton;
        public MarkLight.Views.UI.Button ResizeEndButton;
        public MarkLight.Views.UI.CheckBox LeftPanelGroupToggleButton;
        public MarkLight.Views.UI.Group ActionButtons;

        public MarkLight.Views.UI.Group LeftPanelGroup;

        public MarkLight.Views.UI.Button PlayQuestButton;
        public MarkLight.Views.UI.Button ShareQuestButton;
        public MarkLight.Views.UI.Button SaveQuestButton;
        public MarkLight.Views.UI.Button CancelButton;
        public MarkLight.Views.UI.Region QuestRequirementsRegion;
        public MarkLight.Views.UI.Window QuestRequirementsWindow;
        /// <summary>
        /// Its RectTransform.sizeDelta is used as the canvas size in every pixel conversion.
        /// </summary>
        public MarkLight.Views.UI.UserInterface UserInterface;

        /// <summary>
        /// Looked up in Awake and Initialize; the save and QR buttons open their windows through
        /// it.
        /// </summary>
        private QuestWindowsManager QuestWindowsManager;
    }
}
