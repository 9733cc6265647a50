/*
 * Shows a quest as a QR code: the quest is serialized to a Base64 string, ZXing encodes it into a
 * bit matrix, and the matrix is copied into a new Texture2D on a RawImage. Each SetQuest call
 * destroys the image's previous texture.
 */
using System;
using System.Collections.Generic;

using ZXing;
using ZXing.QrCode.Internal;

using UnityEngine;
using UnityEngine.UI;

using QuestModel;

public class QuestQRCode : MonoBehaviour 
{
    public RawImage targetQRCodeImage;

    public int qrCodeTextureSize;

    public bool callSetNativeSizeOnQRCodeImage = true;

    public void SetQuest(Quest quest)
    {
        if (qrCodeTextureSize <= 0)
        {
            // A size of zero or less falls back to the image width truncated to int, so 255.7
            // gives 255, and that value is kept for later calls.
            qrCodeTextureSize = (int) this.targetQRCodeImage.rectTransform.rect.width;
        }

        if (targetQRCodeImage.texture != null)
        {
            Destroy(targetQRCodeImage.texture);
        }

        targetQRCodeImage.texture = GenerateQRCodeTexture(quest, qrCodeTextureSize);

        if (callSetNativeSizeOnQRCodeImage)
        {
            targetQRCodeImage.SetNativeSize();
        }
    }

    public static Texture2D GenerateQRCodeTexture(Quest quest, int qrCodeTextureSize, ErrorCorrectionLevel errorCorrectionLevel = null)
    {
        if (!quest.IsValid())
        {
            throw new Exception("Cannot generate QRCode for invalid queast.");
        }

        errorCorrectionLevel = errorCorrectionLevel ?? ErrorCorrectionLevel.L;

        var hints = new Dictionary<EncodeHintType, object>();

        hints.Add(EncodeHintType.CHARACTER_SET, "UTF-8");
        hints.Add(EncodeHintType.ERROR_CORRECTION, errorCorrectionLevel);

        var serializer = new QuestByteSerializer();
        var str = serializer.SerializeToBase64(quest);
        var writer = new MultiFormatWriter();
        var matrix = writer.encode(str, BarcodeFormat.QR_CODE, qrCodeTextureSize, qrCodeTextureSize, hints);
        // The texture takes the matrix dimensions, not the requested size.
        var texture = new Texture2D(matrix.Width, matrix.Height, TextureFormat.RGBA32, false);

        for (int x = 0; x < texture.width; x++)
        {
            for (int y = 0; y < texture.height; y++)
            {
                texture.SetPixel(x, y, matrix[x, y] ? Color.black : Color.white);
            }
        }

        // Apply uploads the SetPixel changes so the texture shows them.
        texture.Apply();

        return texture;
    }
}
