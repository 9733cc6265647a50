/*
 * Registers reference images for each token type with a BasicMapScanner. The serialized arrays are
 * filled in the Unity inspector, one array per token type. Configure walks them in a fixed order
 * and passes each image to AddTokenImage with its token type. DordenoMarkersTest calls Configure
 * in Start, so every image is registered before the first Scan runs in Update.
 */
using Dordeno.Markers;
using UnityEngine;

public class BasicMapScannerConfigurator : MonoBehaviour
{
    /// <summary>
    /// A type may have several images, and each one is registered; an empty array adds nothing for
    /// that type.
    /// </summary>
    [SerializeField]
    private Texture2D[] scottie;
    [SerializeField]
    private Texture2D[] hill;
    [SerializeField]
    private Texture2D[] obstacle;
    [SerializeField]
    private Texture2D[] bridge;
    [SerializeField]
    private Texture2D[] checkpoint;
    [SerializeField]
    private Texture2D[] snail;
    [SerializeField]
    private Texture2D[] feather;
    [SerializeField]
    private Texture2D[] water;
    [SerializeField]
    private Texture2D[] ice;

    /// <summary>
    /// Registers the images type by type, hill after scottie and so on, but the result keys each
    /// image by its own token type. BigPlayground and BigWater get no images here.
    /// </summary>
    public void Configure(BasicMapScanner scanner)
    {
        foreach (Texture2D texture in scottie)
        {
            // BottomTop must match the line order Scan is given in DordenoMarkersTest, so stored
            // images and camera frames are read the same way.
            scanner.AddTokenImage(BasicTokenType.Scottie, texture, LineOrder.BottomTop);
        }

        // Same call as above, so hill images are read in the same line order as camera frames.
        foreach (Texture2D texture in hill)
        {
            scanner.AddTokenImage(BasicTokenType.Hill, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in obstacle)
        {
            scanner.AddTokenImage(BasicTokenType.Obstacle, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in bridge)
        {
            scanner.AddTokenImage(BasicTokenType.Bridge, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in checkpoint)
        {
            scanner.AddTokenImage(BasicTokenType.Checkpoint, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in snail)
        {
            scanner.AddTokenImage(BasicTokenType.Snail, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in feather)
        {
            scanner.AddTokenImage(BasicTokenType.Feather, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in water)
        {
            scanner.AddTokenImage(BasicTokenType.Water, texture, LineOrder.BottomTop);
        }

        foreach (Texture2D texture in ice)
        {
            scanner.AddTokenImage(BasicTokenType.Ice, texture, LineOrder.BottomTop);
        }
    }
}
