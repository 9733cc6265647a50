/*
 * Turns a webcam view of a physical board into a live quest map. OnEnable creates an empty Quest,
 * the scene containers and a webcam, then schedules BuildQuest to run repeatedly. Each tick scans
 * the current frame into BasicTokens, adds or replaces map content for each token through
 * ChangeObjects, removes objects on cells that no token covers, and renders the built scene
 * through a separate camera into a UI image. Token coordinates pass through FlipYPosition before
 * they touch the map. The TerrainChanges and ObjectChanges counters are reset each tick and decide
 * how much of the scene ChangeObjects rebuilds.
 */
using Dordeno.Markers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using static Utils;
using QuestModel;
using Newtonsoft.Json;

/// <summary>
/// OnEnable fetches the builder with GetComponent, so the attribute keeps one on the same
/// GameObject.
/// </summary>
[RequireComponent(typeof(QuestSceneBuilder))]
public class MarkersTest : MonoBehaviour
{
    /// <summary>
    /// Index into WebCamTexture.devices used to pick the camera in OnEnable.
    /// </summary>
    [SerializeField]
    int camidx;

    [SerializeField]
    GameObject gridFieldPrefab;

    [SerializeField]
    GameObject previewPrefab;

    [SerializeField]
    public Slider ThresholdSlider;

    [SerializeField]
    public Text ThresholdText;

    [SerializeField]
    public Transform previewTransform;

    [SerializeField]
    public SpriteRenderer previewSpriteRenderer;

    /// <summary>
    /// Emptied pairwise with gridFieldsPreviews in Reset, so both lists are expected to hold the
    /// same number of entries.
    /// </summary>
    List<GameObject> gridFields = new List<GameObject>();

    List<GameObject> gridFieldsPreviews = new List<GameObject>();

    [SerializeField]
    public RawImage cameraRawImage;

    [SerializeField]
    public RawImage levelRawImage;

    [SerializeField]
    public Material SpriteRendererMaterial;

    Vector2 offset;

    /// <summary>
    /// Tokens from the most recent scan. When the webcam is not playing, BuildQuest keeps working
    /// from this last list.
    /// </summary>
    public List<BasicToken> BASICTokens = new List<BasicToken>();

    WebCamTexture wctex;

    BasicMapScanner scanner;

    /// <summary>
    /// The three lists are filled by scanner.Scan and disposed in OnDestroy; only map's BasicTokens
    /// are read back.
    /// </summary>
    MarkersList markers;
    BasicTokensList tokens;
    BasicTokensList map;

    public QuestSceneBuilder QuestSceneBuilder;
    public Quest Quest;

    public GameObject ScanPreview;
    public GameObject TilesContainer;
    public GameObject ObjectsContainer;
    public GameObject InventoryContainer;
    public RenderTexture BuilderRenderTexture;
    Texture2D cameraImage;

    public Camera MainCamera;
    public Camera BuilderCamera;

    public Button PlayButton;
    public Button EditButton;
    /// <summary>
    /// Only x is read, by FlipYPosition, where it serves as the row count for the y flip.
    /// </summary>
    public Vector2Int CurrentGridSize = new Vector2Int(8, 12);

    /// <summary>
    /// Both counters accumulate across every ChangeObjects call in one BuildQuest tick and are
    /// zeroed at the start of the next tick.
    /// </summary>
    public int TerrainChanges = 0;
    public int ObjectChanges = 0;

    int changesCount;

    public List<QuestMapObject> QuestMapObjectsToDelete = new List<QuestMapObject>();

    /// <summary>
    /// Delay and repeat interval in seconds passed to every InvokeRepeating of BuildQuest.
    /// </summary>
    public float BuildTimeStart = 1f;
    public float BuildTimeGap = 1f;

    /// <summary>
    /// Rebuilt each tick: flipped cells covered by a token, and positions of map objects outside
    /// those cells.
    /// </summary>
    private List<Vector2Int> tokenPositions = new List<Vector2Int>();
    private List<Vector2Int> positionsWithoutToken = new List<Vector2Int>();

    /// <summary>
    /// Holds the previously active RenderTexture so the preview render can restore it.
    /// </summary>
    RenderTexture rendText;

    private void OnEnable()
    {
        // Selects the 12×8 entry, so the Quest below is created with 8 and then 12 as its first
        // two arguments.
        DOJOManager.instance.CurrentGridSize = DOJOManager.instance.DOJOEditorConfiguration.GridSizes.Where(item => item.x == 12 && item.y == 8).FirstOrDefault();

        // Screen-sized target for BuilderCamera; RenderBASICPreviewToTexture shows this texture in
        // levelRawImage.
        BuilderRenderTexture = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32);

        // The builder camera is found by GameObject name, so a camera named "BuilderCamera" has to
        // exist in the loaded scenes.
        BuilderCamera = FindObjectsOfType<Camera>().Where(x => x.gameObject.name == "BuilderCamera").FirstOrDefault();
        BuilderCamera.targetTexture = BuilderRenderTexture;
        MainCamera = Camera.main;

        // The Quest has to be set on the builder before PrepareEditorTiles, which reads the map's
        // column count and calls BuildAll.
        QuestSceneBuilder = GetComponent<QuestSceneBuilder>();
        //Create a new quest for an editor and add it to the builder
        Quest = new Quest(DOJOManager.instance.CurrentGridSize.y, DOJOManager.instance.CurrentGridSize.x, DOJOManager.instance.QuestEnvironmentRepository.GetAll().First());
        QuestSceneBuilder.SetQuest(Quest);

        Debug.Log("Starting...");
        // Requests 1280×720 from the device at camidx; an out-of-range camidx throws here.
        wctex = new WebCamTexture(WebCamTexture.devices[camidx].name, 1280, 720);
        wctex.Play();

        scanner = new BasicMapScanner(64, 0.7f);
        // The scanner created with 64 and 0.7f is then handed to a configurator found in the
        // scene, which may change those settings.
        FindObjectOfType<BasicMapScannerConfigurator>().Configure(scanner);
        markers = new MarkersList();
        tokens = new BasicTokensList();
        map = new BasicTokensList();

        offset = new Vector2(-wctex.width / 2, -wctex.height / 2);
        Debug.Log("Started");

        PrepareEditorTiles();

        // Cancelling first keeps a single repeating schedule of BuildQuest however often this
        // runs.
        if (IsInvoking(nameof(BuildQuest)))
        {
            CancelInvoke(nameof(BuildQuest));
        }
        InvokeRepeating(nameof(BuildQuest), BuildTimeStart, BuildTimeGap);
        if (PlayButton != null)
        {
            PlayButton.onClick.AddListener(PlayQuest);
            // Both buttons start disabled; ChangeObjects enables them once the quest is playable
            // or holds a character.
            PlayButton.interactable = false;
        }
        if (EditButton != null)
        {
            EditButton.onClick.AddListener(EditQuest);
            EditButton.interactable = false;
        }
        if (wctex != null && !wctex.isPlaying)
        {
            wctex.Play();
        }
        // A failed first preview render is only logged, so enabling continues and the slider still
        // gets wired.
        try
        {
            RenderBASICPreviewToTexture();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            if (ex.InnerException != null)
            {
                Debug.LogError(ex.InnerException.Message);
            }
        }

        if (ThresholdSlider != null)
        {
            // Clearing listeners first keeps one ChangeCameraThreshold handler across repeated
            // enables.
            ThresholdSlider.onValueChanged.RemoveAllListeners();
            ThresholdSlider.onValueChanged.AddListener(ChangeCameraThreshold);
        }

        if (IsInvoking(nameof(BuildQuest)))
        {
            CancelInvoke(nameof(BuildQuest));
        }
        InvokeRepeating(nameof(BuildQuest), BuildTimeStart, BuildTimeGap);
    }
    /// <summary>
    /// Stopping the schedule and the webcam leaves the scanner and lists alive; they are disposed
    /// only in OnDestroy.
    /// </summary>
    private void OnDisable()
    {
        CancelInvoke(nameof(BuildQuest));
        ReleaseCamera();
    }
    private void EditQuest()
    {
        LoadingSceneManager.instance.LoadQuestEditor(Quest);
    }
    private void PlayQuest()
    {
        LoadingSceneManager.instance.LoadQuest(Quest);
    }
    /// <summary>
    /// Maps a token orientation 0–3 to South, East, North, West. Any other value falls back to
    /// South.
    /// </summary>
    public Direction ParsedDirecton(int orientation)
    {
        switch (orientation)
        {
            case 0:
                return Utils.Direction.South;
            case 1:
                return Utils.Direction.East;
            case 2:
                return Utils.Direction.North;
            case 3:
                return Utils.Direction.West;
            default:
                return Utils.Direction.South;
        }
    }
    /// <summary>
    /// Track orientation is turned 180° from ParsedDirecton: 0–3 give North, West, South, East, and
    /// other values fall back to South.
    /// </summary>
    public Direction ParsedTrackDirecton(int orientation)
    {
        switch (orientation)
        {
            case 0:
                return Utils.Direction.North;
            case 1:
                return Utils.Direction.West;
            case 2:
                return Utils.Direction.South;
            case 3:
                return Utils.Direction.East;
            default:
                return Utils.Direction.South;
        }
    }
    /// <summary>
    /// BuildQuest compares objects already on a cell with this type to decide whether a token's
    /// content must be replaced.
    /// </summary>
    public Type GetParsedType(BasicTokenType basicTokenType)
    {
        switch (basicTokenType)
        {
            case BasicTokenType.BigPlayground:
                return typeof(QuestMapTrack);
            case BasicTokenType.BigWater:
                return typeof(QuestMapTerrainWater);
            case BasicTokenType.Bridge:
                return typeof(QuestMapTerrainPlain);
            case BasicTokenType.Checkpoint:
                return typeof(QuestMapCheckpoint);
            case BasicTokenType.Feather:
                return typeof(QuestMapCollectible);
            case BasicTokenType.Hill:
                return typeof(QuestMapTerrainHill);
            case BasicTokenType.Ice:
                return typeof(QuestMapIsland);
            case BasicTokenType.None:
                return typeof(QuestMapTerrainPlain);
            case BasicTokenType.Obstacle:
                return typeof(QuestMapObstacle);
            case BasicTokenType.Scottie:
                return typeof(QuestMapCharacter);
            case BasicTokenType.Snail:
                return typeof(QuestMapCollectible);
            case BasicTokenType.Water:
                return typeof(QuestMapTerrainWater);
            default:
                return typeof(QuestMapTerrainPlain);
        }
    }
    /// <summary>
    /// Translates one scanned token into a terrain tile, a map object, or both, and applies it to
    /// the Quest. The token position is flipped with FlipYPosition for every map call. Add only
    /// changes cells whose content differs. Remove deletes matching objects and repaints the
    /// token's terrain. Afterwards the scene is rebuilt as far as the accumulated counters require,
    /// and the Play and Edit buttons are refreshed.
    /// </summary>
    public void ChangeObjects(BasicTokenType basicTokenType, Vector2Int position, int orientation, ActionType action)
    {
        QuestMapObject questMapObject = null;
        QuestMapTerrainTile terrainTile = null;
        // Default facing used by the character. The BigPlayground and BigWater cases overwrite it
        // with the track mapping.
        Direction direction = ParsedDirecton(orientation);

        switch (basicTokenType)
        {
            // The track anchor is moved 4 cells against its facing before flipping. For example,
            // orientation 1 gives West, so a token at (2,3) is handled at (6,3).
            case BasicTokenType.BigPlayground:
                direction = ParsedTrackDirecton(orientation);
                questMapObject = new QuestMapTrack(QuestMapTrack.Slot.A, direction, 3, 5);
                if (direction == Direction.West)
                {
                    position += new Vector2Int(4, 0);
                }
                if (direction == Direction.East)
                {
                    position += new Vector2Int(-4, 0);
                }
                if (direction == Direction.South)
                {
                    position += new Vector2Int(0, -4);
                }
                if (direction == Direction.North)
                {
                    position += new Vector2Int(0, 4);
                }
                break;
            // BigWater uses the same mapping, but East and West shift the opposite way to
            // BigPlayground. Orientation 3 gives East, so (2,3) becomes (6,3).
            case BasicTokenType.BigWater:
                direction = ParsedTrackDirecton(orientation);
                questMapObject = new QuestMapTrack(QuestMapTrack.Slot.A, direction, 3, 5);
                if (direction == Direction.East)
                {
                    position += new Vector2Int(4, 0);
                }
                if (direction == Direction.West)
                {
                    position += new Vector2Int(-4, 0);
                }
                if (direction == Direction.South)
                {
                    position += new Vector2Int(0, -4);
                }
                if (direction == Direction.North)
                {
                    position += new Vector2Int(0, 4);
                }

                break;
            case BasicTokenType.Bridge:
                terrainTile = new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Jetty);
                break;
            case BasicTokenType.Checkpoint:
                questMapObject = new QuestMapCheckpoint(QuestMapCheckpoint.Slot.X, false);
                break;
            case BasicTokenType.Feather:
                questMapObject = new QuestMapCollectible(QuestMapCollectible.Slot.A);
                break;
            case BasicTokenType.Hill:
                terrainTile = new QuestMapTerrainHill(QuestMapTerrainHill.Slot.Primary);
                break;
            // Ice yields both an island object and water terrain, so one Add can change terrain
            // and objects together.
            case BasicTokenType.Ice:
                questMapObject = new QuestMapIsland(QuestMapIsland.Slot.A);
                terrainTile = new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary);
                break;
            case BasicTokenType.None:
                terrainTile = new QuestMapTerrainPlain(QuestMapTerrainPlain.Slot.Primary);
                break;
            case BasicTokenType.Obstacle:
                questMapObject = new QuestMapObstacle(QuestMapObstacle.Slot.A);
                break;
            case BasicTokenType.Scottie:
                questMapObject = new QuestMapCharacter(QuestMapCharacter.Slot.Main, direction);
                break;
            case BasicTokenType.Snail:
                questMapObject = new QuestMapCollectible(QuestMapCollectible.Slot.B);
                break;
            case BasicTokenType.Water:
                terrainTile = new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary);
                break;
        }

        // Terrain is applied before the object, so an object such as the island can be checked
        // against the new terrain.
        if (action == ActionType.Add)
        {
            if (terrainTile != null)
            {
                // The fill happens only when the tile class differs from the current one and the
                // map allows it. Re-scanning an unchanged water cell therefore counts no change.
                if (Quest.GetQuestMap().GetTerrainTileAt(FlipYPosition(position)).GetType() != terrainTile.GetType() && Quest.GetQuestMap().CanFillTerrainArea(new RectInt(FlipYPosition(position), new Vector2Int(1, 1)), terrainTile))
                {
                    Quest.GetQuestMap().FillTerrainArea(new RectInt(FlipYPosition(position), new Vector2Int(1, 1)), terrainTile);

                    Debug.LogWarning($"Can fill area with object {terrainTile.GetType().Name} at position {FlipYPosition(position)}");
                    TerrainChanges++;
                }
                else
                {
                    Debug.LogWarning($"Can't fill area with object {terrainTile.GetType().Name} at position {FlipYPosition(position)}");
                }
            }

            if (questMapObject != null)
            {
                // BigWater also has to pass this placement check for its track before any water is
                // painted.
                if (Quest.GetQuestMap().CanBePlacedAt(FlipYPosition(position), questMapObject, null))
                {
                    if (questMapObject.GetType() == typeof(QuestMapTrack) && basicTokenType == BasicTokenType.BigWater)
                    {
                        terrainTile = new QuestMapTerrainWater(QuestMapTerrainWater.Slot.Primary);

                        // For BigWater the track is never added as an object; each cell of its
                        // boundary, taken around the cell it would be placed at, is painted as water
                        // instead.
                        foreach (Vector2Int cellPosition in ((QuestMapTrack)questMapObject).GetBoundariesRelativeTo(FlipYPosition(position)).allPositionsWithin)
                        {
                            if (Quest.GetQuestMap().GetTerrainTileAt(cellPosition).GetType() != terrainTile.GetType() && Quest.GetQuestMap().CanFillTerrainArea(new RectInt(cellPosition, new Vector2Int(1, 1)), terrainTile))
                            {
                                Quest.GetQuestMap().FillTerrainArea(new RectInt(cellPosition, new Vector2Int(1, 1)), terrainTile);

                                Debug.LogWarning($"Can fill area with object QuestMapBigWater at position {questMapObject.position}");
                                TerrainChanges++;
                            }
                            else
                            {
                                Debug.LogWarning($"Can't fill area with object QuestMapBigWater at position {FlipYPosition(position)}");
                            }
                        }
                    }
                    else
                    {
                        Quest.GetQuestMap().AddObject(FlipYPosition(position), questMapObject, false);
                    }

                    Debug.LogWarning($"Can put object {questMapObject.GetType().Name} at position {FlipYPosition(position)}");
                    // Counted even on the BigWater path, where only terrain was painted, so a
                    // BuildAll follows.
                    ObjectChanges++;
                }
                else
                {
                    Debug.LogWarning($"Can't put object {questMapObject.GetType().Name} at position {FlipYPosition(position)} with direction {direction}");
                }
            }
        }

        if (action == ActionType.Remove)
        {
            Debug.LogWarning($"Scan - Remove Object {basicTokenType.ToString()} at position {FlipYPosition(position)}");

            if (questMapObject != null)
            {
                // Matches on both class and slot, so Feather (slot A) and Snail (slot B)
                // collectibles on one cell are told apart.
                if (Quest.GetQuestMap().GetObjectsAt(FlipYPosition(position)).Where(x => x.GetType() == questMapObject.GetType() && object.Equals(x.GetSlot(), questMapObject.GetSlot())).FirstOrDefault() != null)
                {
                    QuestMapObjectsToDelete = Quest.GetQuestMap().GetObjectsAt(FlipYPosition(position)).Where(x => x.GetType() == questMapObject.GetType() && object.Equals(x.GetSlot(), questMapObject.GetSlot())).ToList();

                    // Each removal swallows its own exception, so one failing object does not stop
                    // the others.
                    QuestMapObjectsToDelete.ForEach(del =>
                    {
                        try
                        {
                            Quest.GetQuestMap().RemoveObject(del);

                        }
                        catch { }
                    });
                    QuestMapObjectsToDelete.Clear();
                    ObjectChanges++;
                }
            }
            // Remove repaints the cell with the token's own terrain class rather than plain
            // terrain, and only when the map allows the fill.
            if (terrainTile != null)
            {
                if (Quest.GetQuestMap().CanFillTerrainArea(new RectInt(FlipYPosition(position), new Vector2Int(1, 1)), terrainTile))
                {
                    Quest.GetQuestMap().FillTerrainArea(new RectInt(FlipYPosition(position), new Vector2Int(1, 1)), terrainTile);
                    TerrainChanges++;
                }
            }
        }

        // The counters are zeroed only at the start of each BuildQuest tick. Once any change
        // happens in a tick, every later call in that tick rebuilds again.
        if (ObjectChanges > 0 && TerrainChanges > 0)
        {
            QuestSceneBuilder.BuildAll();
        }
        else if (ObjectChanges > 0)
        {
            QuestSceneBuilder.BuildObjects();
        }
        else if (TerrainChanges > 0)
        {
            QuestSceneBuilder.BuildTerrain();
        }

        if (Quest.IsPlayable())
        {
            PlayButton.interactable = true;
        }
        else
        {
            PlayButton.interactable = false;
        }

        // Edit is enabled as soon as at least one character exists, even when the quest is not yet
        // playable.
        if (Quest.GetQuestMap().FindObjectsOfClass(typeof(QuestMapCharacter)).Count > 0)
        {
            EditButton.interactable = true;
        }
        else
        {
            EditButton.interactable = false;
        }

        questMapObject = null;
        terrainTile = null;
    }
    /// <summary>
    /// Creates the tile, object and inventory containers under the scene's "ScanPreview" object and
    /// hands them to QuestSceneBuilder. It then frames the main camera on the map and builds the
    /// empty quest.
    /// </summary>
    private void PrepareEditorTiles()
    {
        ScanPreview = GameObject.Find("ScanPreview");

        if (Camera.main != null)
        {
            ScanPreview.transform.position = new Vector3(-Camera.main.orthographicSize/2, -Camera.main.orthographicSize/2, 0);
        }
        else
        {
            ScanPreview.transform.position = Vector3.zero;
        }
        ScanPreview.transform.rotation = Quaternion.identity;

        TilesContainer = new GameObject("TilesContainer");
        TilesContainer.transform.position = Vector3.zero;
        TilesContainer.transform.rotation = Quaternion.identity;

        ObjectsContainer = new GameObject("ObjectsContainer");
        ObjectsContainer.transform.position = Vector3.zero;
        ObjectsContainer.transform.rotation = Quaternion.identity;

        InventoryContainer = new GameObject("InventoryContainer");
        InventoryContainer.transform.position = Vector3.zero;
        InventoryContainer.transform.rotation = Quaternion.identity;

        TilesContainer.transform.parent = ScanPreview.transform;
        ObjectsContainer.transform.parent = ScanPreview.transform;
        InventoryContainer.transform.parent = ScanPreview.transform;

        TilesContainer.transform.localPosition = Vector3.zero;
        ObjectsContainer.transform.localPosition = Vector3.zero;
        InventoryContainer.transform.localPosition = Vector3.zero;

        QuestSceneBuilder.tilesContainer = TilesContainer.transform;
        QuestSceneBuilder.objectsContainer = ObjectsContainer.transform;
        QuestSceneBuilder.inventoryContainer = InventoryContainer.transform;

        // orthographicSize is half the view height, so the view spans as many units as the map has
        // columns. For example, 12 columns give a size of 6.
        Camera.main.orthographicSize = Quest.GetQuestMap().GetCols() / 2f;
        Camera.main.transform.position = Vector3.zero;

        // This final placement uses the column count for both axes. For example, 12 columns give
        // (-6, -6, 1).
        ScanPreview.transform.localPosition = new Vector3(-Quest.GetQuestMap().GetCols() / 2f, -Quest.GetQuestMap().GetCols() / 2f, 1);

        QuestSceneBuilder.BuildAll();
    }
    /// <summary>
    /// Reassigned every frame while the webcam plays, so the raw image shows it once it is running.
    /// </summary>
    public void Update()
    {
        if (wctex != null && wctex.isPlaying)
        {
            cameraRawImage.texture = wctex;
        }


    }
    /// <summary>
    /// Runs on the InvokeRepeating schedule. It scans a frame, reconciles each token with the map,
    /// removes objects left on cells without tokens, then renders the preview. The render also
    /// happens when the component is inactive.
    /// </summary>
    public void BuildQuest()
    {
        TerrainChanges = 0;
        ObjectChanges = 0;
        if (wctex != null && wctex.isPlaying)
        {
            // BottomTop line order is passed to the scanner; the resulting positions are still
            // flipped by FlipYPosition before any map lookup.
            scanner.Scan(wctex, LineOrder.BottomTop, tokens, markers, map);

            BASICTokens = map.BasicTokens.ToList();

        }
        if (this.isActiveAndEnabled)
        {
            try
            {
                foreach (BasicToken bt in BASICTokens)
                {
                    // An empty cell gets the token added. A cell holding any object of a class
                    // other than the token's mapped type is removed and re-added. A cell holding
                    // only objects of that class is left alone.
                    if (Quest.GetQuestMap().GetObjectsAt(FlipYPosition(bt.Position)).Count() == 0)
                    {
                        ChangeObjects(bt.Type, bt.Position, bt.Orientation, ActionType.Add);
                    }
                    else if (Quest.GetQuestMap().GetObjectsAt(FlipYPosition(bt.Position)).Where(x => x.GetType() != GetParsedType(bt.Type)).Count() > 0)
                    {
                        // The token's orientation is passed so removal uses the same cell as adding.
                        ChangeObjects(bt.Type, bt.Position, bt.Orientation, ActionType.Remove);
                        ChangeObjects(bt.Type, bt.Position, bt.Orientation, ActionType.Add);
                    }
                }

                // The placed position is included because BigPlayground tracks sit 4 cells from
                // their token. Without it, the track would be removed on the next tick as
                // tokenless.
                tokenPositions = BASICTokens.SelectMany(z => new[] { FlipYPosition(z.Position), FlipYPosition(GetPlacedPosition(z)) }).Distinct().ToList();
                // One entry per object, so a cell with several stray objects appears several times
                // and loses one object per entry.
                positionsWithoutToken = Quest.GetQuestMap().GetAllObjects().Where(x => !tokenPositions.Contains(x.position)).Select(x => x.position).ToList();
                {
                    changesCount = 0;
                    positionsWithoutToken.ForEach(x =>
                    {
                        // Earlier entries may already have emptied this cell, so it is checked
                        // again before removing.
                        if (Quest.GetQuestMap().GetObjectsAt(x).Count > 0)
                        {
                            Debug.Log($"Remove {Quest.GetQuestMap().GetObjectsAt(x).FirstOrDefault().GetType()} pos {FlipYPosition(x)}");
                            Quest.GetQuestMap().RemoveObject(Quest.GetQuestMap().GetObjectsAt(x).FirstOrDefault());
                            changesCount++;
                        }
                    });
                    if (changesCount > 0)
                    {
                        QuestSceneBuilder.BuildAll();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        RenderBASICPreviewToTexture();
    }
    /// <summary>
    /// Moves every ScanPreview descendant to the "Builder" layer and gives each sprite the shared
    /// material. This runs on each call, so objects built since the last tick are included too. It
    /// then renders BuilderCamera once into its target texture while the main camera is switched
    /// off, and restores the previously active RenderTexture.
    /// </summary>
    private void RenderBASICPreviewToTexture()
    {
        try
        {
            ScanPreview.GetComponentsInChildren<Transform>().ToList().ForEach(x =>
            {
                x.gameObject.layer = LayerMask.NameToLayer("Builder");
            });
            ScanPreview.GetComponentsInChildren<SpriteRenderer>().ToList().ForEach(x =>
            {
                x.material = SpriteRendererMaterial;
            });
            rendText = RenderTexture.active;

            BuilderCamera.enabled = true;
            MainCamera.enabled = false;

            RenderTexture.active = BuilderCamera.targetTexture;
            BuilderCamera.Render();

            levelRawImage.texture = BuilderCamera.targetTexture;

            RenderTexture.active = rendText;

            MainCamera.enabled = true;
            BuilderCamera.enabled = false;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            if (ex.InnerException != null)
            {
                Debug.LogError(ex.InnerException.Message);
            }
        }
    }
    /// <summary>
    /// Mirrors y across the grid rows, using CurrentGridSize.x as the row count. With x = 8, (3,2)
    /// becomes (3,5) and (3,7) becomes (3,0).
    /// </summary>
    public Vector2Int FlipYPosition(Vector2Int position)
    {
        return new Vector2Int(position.x, CurrentGridSize.x - position.y - 1);
    }
    /// <summary>
    /// Returns where ChangeObjects anchors a token's content. Only BigPlayground differs from the
    /// token position.
    /// </summary>
    private Vector2Int GetPlacedPosition(BasicToken bt)
    {
        // Large-board tokens place their track shifted by 4 along their facing, as in ChangeObjects.
        if (bt.Type != BasicTokenType.BigPlayground)
        {
            return bt.Position;
        }
        Direction direction = ParsedTrackDirecton(bt.Orientation);
        if (direction == Direction.West)
        {
            return bt.Position + new Vector2Int(4, 0);
        }
        if (direction == Direction.East)
        {
            return bt.Position + new Vector2Int(-4, 0);
        }
        if (direction == Direction.South)
        {
            return bt.Position + new Vector2Int(0, -4);
        }
        return bt.Position + new Vector2Int(0, 4);
    }
    public Vector2Int FlipBackYPosition(Vector2Int position)
    {
        return new Vector2Int(position.x, -CurrentGridSize.x + position.y + 1);
    }

    /// <summary>
    /// Stopping the webcam alone would leave BuildQuest running on the last token list, so the
    /// schedule is cancelled too.
    /// </summary>
    public void ReleaseCamera()
    {
        if (wctex != null)
        {
            wctex.Stop();
        }
        if (IsInvoking(nameof(BuildQuest)))
        {
            CancelInvoke(nameof(BuildQuest));
        }

    }
    /// <summary>
    /// Counterpart to ReleaseCamera: restarts the webcam and schedules BuildQuest afresh.
    /// </summary>
    public void StartCamera()
    {
        if (wctex != null && !wctex.isPlaying)
        {
            wctex.Play();
        }
        if (IsInvoking(nameof(BuildQuest)))
        {
            CancelInvoke(nameof(BuildQuest));
        }
        InvokeRepeating(nameof(BuildQuest), BuildTimeStart, BuildTimeGap);


    }

    /// <summary>
    /// Uses the slider's value rather than the argument to map 0–1 onto 0.6–0.9. A value of 0.5
    /// gives 0.75.
    /// </summary>
    public void ChangeCameraThreshold(float threshold)
    {
        Debug.Log("threshold "+ThresholdSlider.value);
        scanner.Threshold = 0.6f + ThresholdSlider.value * 0.3f;
        ThresholdText.text = scanner.Threshold.ToString();
    }
    /// <summary>
    /// Discards all scanned state and starts over with a fresh Quest of the current grid size,
    /// rebuilt immediately.
    /// </summary>
    public void Reset()
    {
        while (gridFields.Count > 0)
        {
            Destroy(gridFields[gridFields.Count - 1]);
            gridFields.RemoveAt(gridFields.Count - 1);
            Destroy(gridFieldsPreviews[gridFieldsPreviews.Count - 1]);
            gridFieldsPreviews.RemoveAt(gridFieldsPreviews.Count - 1);
        }

        scanner.Reset();
        if (IsInvoking(nameof(BuildQuest)))
        {
            CancelInvoke(nameof(BuildQuest));
        }
        InvokeRepeating(nameof(BuildQuest), BuildTimeStart, BuildTimeGap);
        Quest = new Quest(DOJOManager.instance.CurrentGridSize.y, DOJOManager.instance.CurrentGridSize.x, DOJOManager.instance.QuestEnvironmentRepository.GetAll().First());
        // The second argument to SetQuest is not passed in OnEnable, where the builder gets its
        // first quest.
        QuestSceneBuilder.SetQuest(Quest, true);
        QuestSceneBuilder.BuildAll();
    }

    /// <summary>
    /// Releases the webcam and disposes the scanner and its three lists; OnDisable only stops them.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("Destroying...");
        wctex.Stop();

        map.Dispose();
        markers.Dispose();
        tokens.Dispose();
        scanner.Dispose();

        Debug.Log("Destroyed");
    }

    /// <summary>
    /// Chooses whether ChangeObjects puts a token's content onto the map or takes it off.
    /// </summary>
    public enum ActionType
    {
        Add,
        Remove
    }
}
