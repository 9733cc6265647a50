/*
 * Shows a live webcam feed on this object's renderer and runs a BasicMapScanner on every frame. It
 * draws the outlines of found markers and tokens as debug lines, then places one prefab instance
 * per token of the scanned map. Start opens the camera, builds the scanner and has the scene's
 * BasicMapScannerConfigurator register images before any scan. Update reuses the same three result
 * lists each frame, and OnDestroy stops the camera and disposes them with the scanner. Dividing by
 * 100 turns pixels into world units.
 */
using System.Collections.Generic;
using UnityEngine;
using Dordeno.Markers;

public class DordenoMarkersTest : MonoBehaviour
{
    [SerializeField]
    private int camidx;
    /// <summary>
    /// Half the frame size, negated, so that for 1280 by 720 a pixel at (640, 360) maps to the
    /// world origin.
    /// </summary>
    private Vector2 offset;

    /// <summary>
    /// One prefab instance per token in map, grown and shrunk in Update to match its count.
    /// </summary>
    private List<GameObject> gridFields;
    [SerializeField]
    private GameObject gridFieldPrefab;
    /// <summary>
    /// A token type missing here would throw KeyNotFoundException at the texture lookup in Update.
    /// </summary>
    private IDictionary<BasicTokenType, Texture2D> gridFieldImages;

    [SerializeField]
    private Texture2D bigplayground;
    [SerializeField]
    private Texture2D bigwater;
    [SerializeField]
    private Texture2D scottie;
    [SerializeField]
    private Texture2D hill;
    [SerializeField]
    private Texture2D obstacle;
    [SerializeField]
    private Texture2D bridge;
    [SerializeField]
    private Texture2D checkpoint;
    [SerializeField]
    private Texture2D snail;
    [SerializeField]
    private Texture2D feather;
    [SerializeField]
    private Texture2D water;
    [SerializeField]
    private Texture2D ice;

    private WebCamTexture wctex;
    private BasicMapScanner scanner;
    /// <summary>
    /// Filled by Scan each frame and disposed in OnDestroy.
    /// </summary>
    private MarkersList markers;
    private BasicTokensList tokens;
    private BasicTokensList map;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Starting...");
        
        WebCamDevice devInfo = WebCamTexture.devices[camidx];
        wctex = new WebCamTexture(devInfo.name, 1280, 720);
        wctex.Play();
        GetComponent<Renderer>().material.mainTexture = wctex;

        // Fix aspect ratio
        gameObject.transform.localScale = new Vector3(wctex.width / 100f, wctex.height / 100f, 1);

        scanner = new BasicMapScanner(64, 0.7f);

        (FindObjectOfType(typeof(BasicMapScannerConfigurator)) as BasicMapScannerConfigurator).Configure(scanner);

        markers = new MarkersList();
        tokens = new BasicTokensList();
        map = new BasicTokensList();
        gridFields = new List<GameObject>();
        // Also covers BigPlayground and BigWater, which map can contain, as the size check in
        // Update shows.
        gridFieldImages = new Dictionary<BasicTokenType, Texture2D>()
        {
            { BasicTokenType.BigPlayground, bigplayground },
            { BasicTokenType.BigWater, bigwater },
            { BasicTokenType.Scottie, scottie },
            { BasicTokenType.Hill, hill },
            { BasicTokenType.Obstacle, obstacle },
            { BasicTokenType.Bridge, bridge },
            { BasicTokenType.Checkpoint, checkpoint },
            { BasicTokenType.Snail, snail },
            { BasicTokenType.Feather, feather },
            { BasicTokenType.Water, water },
            { BasicTokenType.Ice, ice }
        };

        offset = new Vector2(-wctex.width / 2, -wctex.height / 2);

        Debug.Log("Started");
    }

    // Update is called once per frame
    void Update()
    {
        // The camera reports its real size only once frames arrive, so scale and offset follow it.
        gameObject.transform.localScale = new Vector3(wctex.width / 100f, wctex.height / 100f, 1);
        offset = new Vector2(-wctex.width / 2, -wctex.height / 2);

        scanner.Scan(wctex, LineOrder.BottomTop, tokens, markers, map);

        // The colors mark the vertex order, and the extra line joins points 30% along the two
        // edges at vertex 0, tagging that corner. The lines show in the Scene view.
        foreach (Marker marker in markers.Markers)
        {
            Debug.DrawLine((marker.Vertices[0] + offset) / 100f, (marker.Vertices[1] + offset) / 100f, Color.red);
            Debug.DrawLine((marker.Vertices[1] + offset) / 100f, (marker.Vertices[2] + offset) / 100f, Color.green);
            Debug.DrawLine((marker.Vertices[2] + offset) / 100f, (marker.Vertices[3] + offset) / 100f, Color.blue);
            Debug.DrawLine((marker.Vertices[3] + offset) / 100f, (marker.Vertices[0] + offset) / 100f);
            Debug.DrawLine((Vector2.Lerp(marker.Vertices[0], marker.Vertices[1], 0.3f) + offset) / 100f, (Vector2.Lerp(marker.Vertices[0], marker.Vertices[3], 0.3f) + offset) / 100f);
        }

        foreach (BasicToken token in tokens.BasicTokens)
        {
            Debug.DrawLine((token.Vertices[0] + offset) / 100f, (token.Vertices[1] + offset) / 100f, Color.red);
            Debug.DrawLine((token.Vertices[1] + offset) / 100f, (token.Vertices[2] + offset) / 100f, Color.green);
            Debug.DrawLine((token.Vertices[2] + offset) / 100f, (token.Vertices[3] + offset) / 100f, Color.blue);
            Debug.DrawLine((token.Vertices[3] + offset) / 100f, (token.Vertices[0] + offset) / 100f);
            // Tokens tag corner 0 with the uneven fractions 0.2 and 0.1, unlike the markers.
            Debug.DrawLine((Vector2.Lerp(token.Vertices[0], token.Vertices[1], 0.2f) + offset) / 100f, (Vector2.Lerp(token.Vertices[0], token.Vertices[3], 0.1f) + offset) / 100f);
        }


        IList<BasicToken> tokenGrid = map.BasicTokens;

        // Extras are destroyed from the end and missing ones added, so both lists end up the same
        // length and the loop below can index them together.
        while (gridFields.Count > tokenGrid.Count)
        {
            Destroy(gridFields[gridFields.Count - 1]);
            gridFields.RemoveAt(gridFields.Count - 1);
        }

        while (gridFields.Count < tokenGrid.Count)
        {
            gridFields.Add(Instantiate(gridFieldPrefab));
        }

        for (int idx = 0; idx < tokenGrid.Count; idx++)
        {
            // Resetting the scale first undoes the 3 by 5 size a reused instance may carry from an
            // earlier frame.
            gridFields[idx].transform.localScale = Vector3.one;
            // The grid y is flipped and x shifted: cell (0, 0) lands at (20, 7), cell (2, 3) at
            // (22, 4).
            gridFields[idx].transform.position = new Vector3(tokenGrid[idx].Position.x + 20, 7 - tokenGrid[idx].Position.y, 0);
            // Orientation counts quarter turns about z, so 3 gives 270 degrees.
            gridFields[idx].transform.eulerAngles = new Vector3(0, 0, 90 * tokenGrid[idx].Orientation);
            gridFields[idx].GetComponent<Renderer>().material.mainTexture = gridFieldImages[tokenGrid[idx].Type];
            if (tokenGrid[idx].Type == BasicTokenType.BigPlayground || tokenGrid[idx].Type == BasicTokenType.BigWater)
            {
                // Translate moves along the rotated axes, so with one unit per cell the center
                // goes from the token's cell to the middle of a 3 by 5 block: one cell across and
                // two down.
                gridFields[idx].transform.Translate(1, -2, 0);
                gridFields[idx].transform.localScale = new Vector3(3, 5, 1);
            }
        }
    }

    private void OnDestroy()
    {
        Debug.Log("Destroying...");

        // Releases what Start created.
        wctex.Stop();
        map.Dispose();
        markers.Dispose();
        tokens.Dispose();
        scanner.Dispose();

        Debug.Log("Destroyed");
    }
}
