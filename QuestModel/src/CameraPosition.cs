/*
 * Centres an orthographic camera over the tile map and sizes it once at Start. It scans every
 * child of the object tagged "MapTiles" for the largest x and y, and treats them as the last tile
 * indices. It then takes a base size from a per-height table and enlarges it when the screen is
 * narrower than the map.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour
{
    public float cameraYAxisOffset = 0.5f;
    public float mapAspectRationModifier = 2.5f;

    [Header("Camera sizes")]
    public float[] cameraSizesPerMapHeight = { 3f, 3f, 3f, 3f, 3.6f, 4.3f, 4.9f, 5.5f, 5.9f };

    void Start()
    {
        SetCameraPositionAndSize();
    }

    void SetCameraPositionAndSize()
    {
        float mapXSize = -1;
        float mapYSize = -1;
        GameObject tilesContainer = GameObject.FindGameObjectWithTag("MapTiles");
        if (tilesContainer != null)
        {
            foreach (Transform tileTransform in tilesContainer.transform)
            {
                if (tileTransform.transform.position.x > mapXSize)
                {
                    mapXSize = tileTransform.transform.position.x;
                }

                if (tileTransform.transform.position.y > mapYSize)
                {
                    mapYSize = tileTransform.transform.position.y;
                }
            }


            transform.position = new Vector3(mapXSize / 2, mapYSize / 2 + cameraYAxisOffset, -100);

            mapXSize += 1;
            mapYSize += 1;

            // Example: tiles up to (7,5) give an 8 by 6 map with ratio 1.33 and base size 4.3. On
            // a 0.75 portrait screen the size grows by (1.33-0.75)*2.5, about 1.46.
            float aspectRatio = 1.0f * Screen.width / Screen.height;

            float mapAspectRation = 1.0f * mapXSize / mapYSize;

            float orthographicSize = cameraSizesPerMapHeight[(int)mapYSize - 1];

            if (aspectRatio < mapAspectRation)
            {
                orthographicSize += (mapAspectRation - aspectRatio) * mapAspectRationModifier;
            }

            GetComponent<Camera>().orthographicSize = orthographicSize;
        }
        else
        {
            Debug.LogWarning("Cannot find Tiles container gameobject!");
        }
    }
}
