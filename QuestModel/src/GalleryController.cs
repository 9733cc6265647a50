using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves pictures where the user keeps them: the pictures folder, or a "Pictures" folder in the
/// game's data when the system has none.
/// </summary>
public static class GalleryController
{
    public static void SaveImageToGallery(Texture2D texture, string name)
    {
        string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        if (string.IsNullOrEmpty(folder))
        {
            folder = Path.Combine(Application.persistentDataPath, "Pictures");
        }
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, name + ".png"), texture.EncodeToPNG());
    }
}
