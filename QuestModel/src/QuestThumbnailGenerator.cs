using QuestModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a temporary quest scene, renders it once with an offscreen orthographic camera and
/// returns the result as a Texture2D owned by the caller.
/// </summary>
public class QuestThumbnailGenerator {

    public static Texture2D GenerateThumbnailTexture(Quest quest, int maxInnerWidth, int maxInnerHeight, int maxPixelsPerTile = 200, int borderSize = 0, int outerMarginSize = 0)
    {
        QuestMap map = quest.GetQuestMap();
        // Picks the largest tile size that fits: with a cap of 200, a 400x300 area and a 10x5 map,
        // min(200, 40, 60) gives 40 pixels per tile.
        float pixelsPerTile = Mathf.Min(maxPixelsPerTile, (float)maxInnerWidth / map.GetCols(), (float)maxInnerHeight / map.GetRows());

        /* create actual scene we capture later */
        GameObject questSceneGameObject = new GameObject();

        GameObject tilesContainer = new GameObject();
        tilesContainer.transform.parent = questSceneGameObject.transform;

        GameObject objectsContainer = new GameObject();
        objectsContainer.transform.parent = questSceneGameObject.transform;

        GameObject inventoryContainer = new GameObject();
        inventoryContainer.transform.parent = questSceneGameObject.transform;

        /* center quest scene in a 2D space */
        questSceneGameObject.transform.position = new Vector3(0, 0, 100);
        QuestSceneBuilder questSceneBuilder = questSceneGameObject.AddComponent<QuestSceneBuilder>();
        questSceneBuilder.tilesContainer = tilesContainer.transform;
        questSceneBuilder.objectsContainer = objectsContainer.transform;
        questSceneBuilder.inventoryContainer = inventoryContainer.transform;
        // followQuestChanges is false because the scene is destroyed at the end of this call and
        // must not listen to the quest afterwards.
        questSceneBuilder.SetQuest(quest, followQuestChanges: false);
        questSceneBuilder.BuildAll();

        /* create camera that we will use for capturing a thumbnail image from the scene */
        GameObject cameraGO = new GameObject();
        cameraGO.transform.SetParent(questSceneGameObject.transform);
        // The camera is centred on the tile grid; tile centres run from 0 to cols-1, so the middle
        // is cols/2 - 0.5.
        cameraGO.transform.localPosition = new Vector3(map.GetCols() / 2f - 0.5f, map.GetRows() / 2f - 0.5f, -1);

        /* make a border around the whole quest */
        if (borderSize > 0)
        {
            // The border is turned from pixels into camera units: a 4-pixel border at 40 pixels
            // per tile adds 0.1 units on each side.
            CreateBackgroundFrame(cameraGO.transform, new Vector2(map.GetCols() + 2 * borderSize / pixelsPerTile, map.GetRows() + 2 * borderSize / pixelsPerTile),
                Color.white, 0);
        }

        /* one quad to display the background of this quest */
        CreateBackgroundFrame(cameraGO.transform, new Vector2(map.GetCols(), map.GetRows()),
            quest.GetQuestEnvironment().screenBackgroundColor, 1);

        /* setup orthographic camera so we get a 2D image in the end */
        Camera camera = cameraGO.AddComponent<Camera>();
        camera.enabled = false;
        // Only the default layer is drawn, so objects on other layers do not show in thumbnails.
        camera.cullingMask = (1 << 0); /* default layer only */
        camera.orthographic = true;
        camera.nearClipPlane = -1;
        camera.farClipPlane = 1f;
        camera.backgroundColor = new Color(1, 1, 1, 0f); /* make transparent */
        // The orthographic size is half the visible height in world units; the border and margin
        // are converted to units so the image matches the pixel size computed next.
        camera.orthographicSize = map.GetRows() / 2f + borderSize / pixelsPerTile + outerMarginSize / pixelsPerTile;

        // A 10-column map at 40 pixels per tile with a border of 4 and a margin of 2 gives 400+8+4
        // = 412 pixels.
        int previewImageWidth = (int)(map.GetCols() * pixelsPerTile) + 2 * borderSize + 2 * outerMarginSize;
        int previewImageHeight = (int)(map.GetRows() * pixelsPerTile) + 2 * borderSize + 2 * outerMarginSize;

        /* render to bitmap */
        RenderTexture bitmap = RenderTexture.GetTemporary(previewImageWidth, previewImageHeight, 32);
        var oldRenderTexture = RenderTexture.active;
        RenderTexture.active = bitmap;
        camera.targetTexture = bitmap;

        camera.Render(); /* render manually because camera is not active marked above */

        /* transfer rendered texture into proper 2d texture so we can use it as a normal texture */
        camera.targetTexture = null;
        Texture2D tex = new Texture2D(bitmap.width, bitmap.height, TextureFormat.RGBA32, false);
        // ReadPixels reads from RenderTexture.active, which is why the bitmap is made active
        // before this and restored only after the read.
        tex.ReadPixels(new Rect(0, 0, previewImageWidth, previewImageHeight), 0, 0);
        tex.Apply();

        RenderTexture.active = oldRenderTexture;
        RenderTexture.ReleaseTemporary(bitmap);

        /* cleanup */
        GameObject.DestroyImmediate(questSceneGameObject);

        return tex;
    }

    /**
     * Creates a 2D background quad of specified size with given color for capturing thumbnails.
     **/
    protected static GameObject CreateBackgroundFrame(Transform parent, Vector2 sizeInCameraUnits, Color color, int sortingOrder)
    {
        if (whiteSprite == null)
        {
            /* create sprite once and reuse */
            Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            tex.SetPixel(0, 0, Color.white);
            tex.Apply();
            // One pixel per unit, so scaling the sprite by a size in camera units covers exactly
            // that many units; it is created once and shared by all frames.
            whiteSprite = Sprite.Create(tex, Rect.MinMaxRect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
        }
        GameObject frameBackground = new GameObject();
        frameBackground.transform.parent = parent;
        frameBackground.transform.localPosition = Vector3.zero;
        frameBackground.transform.localScale = new Vector3(sizeInCameraUnits.x, sizeInCameraUnits.y, 1); /* camera units! */
        frameBackground.AddComponent<SpriteRenderer>();
        frameBackground.GetComponent<SpriteRenderer>().sprite = whiteSprite;
        frameBackground.GetComponent<SpriteRenderer>().color = color;
        // Frames need a "Background" sorting layer; the border uses order 0 and the quest
        // background order 1, so the background draws over the border's centre.
        frameBackground.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
        frameBackground.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;

        return frameBackground;
    }

    protected static Sprite whiteSprite = null;

}
