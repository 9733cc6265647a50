/*
 * Displays a quest's thumbnail and QR code, and can save both as one landscape image to the device
 * gallery. SaveQRCodeToGallery builds fresh textures for the quest given to Show and places them
 * side by side on a flat background. It then saves the result, destroys all three textures, and
 * swaps the save panel for a confirmation.
 */
using System;
using UnityEngine;

using QuestModel;

public class QuestQRCodeGenerator : MonoBehaviour
{
    public QuestThumbnail questThumbnail;
    public QuestQRCode questQRCode;

    [Header("GUI")]
    public GameObject saveToGalleryPanel;
    public GameObject savedToGalleryConfirmation;

    protected Quest quest;

    public void Show(Quest quest)
    {
        this.quest = quest;
        questThumbnail.SetQuest(quest);

        questQRCode.SetQuest(quest);

        saveToGalleryPanel.SetActive(true);
        savedToGalleryConfirmation.SetActive(false);

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SaveQRCodeToGallery()
    {
        // parameters for the final result
        int width = 1600;
        int height = 900;
        int thumbnailWidth = 800;
        int qrCodeSize = 500;
        int borderSize = 50;

        // qr code is square so image is more or less square too
        int desiredQrCodeSize = qrCodeSize + 2 * borderSize;

        // Generate textures
        Texture2D qrTexture = QuestQRCode.GenerateQRCodeTexture(quest, desiredQrCodeSize);
        Texture2D thumbnailTexture = QuestThumbnailGenerator.GenerateThumbnailTexture(quest, thumbnailWidth, qrCodeSize, 100, borderSize);

        int thumbnailTextureWidth = thumbnailTexture.width;
        int thumbnailTextureHeight = thumbnailTexture.height;

        // calculate distance between blocks so they're nicely aligned
        int distance = (width - desiredQrCodeSize - thumbnailTextureWidth) / 3;

        // ugly background for whole image
        Texture2D outputTexture = new Texture2D(width, height, TextureFormat.RGBA32, false);
        Color backgroundColor = new Color(0.9f, 0.9f, 0.9f);

        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                outputTexture.SetPixel(i, j, backgroundColor);
            }
        }

        // QR CODE BLOCK
        Graphics.CopyTexture(qrTexture, 0, 0, 0, 0, desiredQrCodeSize, desiredQrCodeSize, outputTexture, 0, 0, width - desiredQrCodeSize - distance, (height - desiredQrCodeSize) / 2);

        // THUMBNAIL BLOCK
        Graphics.CopyTexture(thumbnailTexture, 0, 0, 0, 0, thumbnailTextureWidth, thumbnailTextureHeight, outputTexture, 0, 0, distance, (height - thumbnailTextureHeight) / 2);

        outputTexture.Apply();
        // The file name is a fixed prefix plus the local time down to the second.
        string timestamp = "SydaVik_" + DateTime.Now.ToString("yyyyMMddHHmmss");
        GalleryController.SaveImageToGallery(outputTexture, timestamp);

        Destroy(outputTexture);

        // Memory is important!
        Destroy(qrTexture);
        Destroy(thumbnailTexture);

        saveToGalleryPanel.gameObject.SetActive(false);
        savedToGalleryConfirmation.SetActive(true);
    }
}
