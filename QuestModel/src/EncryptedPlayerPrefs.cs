/*
 * Stores strings in PlayerPrefs as Base64 text of Rijndael-encrypted UTF-8 bytes, using a fixed
 * key and IV shared by every call. SetString encrypts before writing and GetString decrypts after
 * reading; the other members pass straight through to PlayerPrefs.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// The defintion for the class which provides data encryption for the PlayerPrefs data for all platforms.
/// </summary>
public class EncryptedPlayerPrefs
{
    static RijndaelManaged RMCrypto = new RijndaelManaged();
    static readonly byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
    static readonly byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");

    public static string GetString(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string cryptedString = PlayerPrefs.GetString(key);
            try
            {
                // Decrypt throws on invalid Base64 or bad padding, which sends any value that is
                // not in the encrypted format into the catch.
                return Decrypt(cryptedString);
            }
            catch (Exception)
            {
                // A value that cannot be decrypted is treated as plain text: it is stored again
                // encrypted, saved, and returned as it was.
                SetString(key, cryptedString);
                Save();
                return cryptedString; 
            }
        }
        return defaultValue;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, Encrypt(value));
    }


    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    static string Decrypt(string value)
    {
        byte[] bytes = Convert.FromBase64String(value);
        // Each call creates a new decryptor from the shared key and IV, so identical plaintexts
        // always give identical stored strings.
        byte[] decryptedBytes = RMCrypto.CreateDecryptor(Key,IV).TransformFinalBlock(bytes,0,bytes.Length);
        return Encoding.UTF8.GetString(decryptedBytes);
    }

    static string Encrypt(String value)
    {
        byte[] bytes=Encoding.UTF8.GetBytes(value);
        byte[] encryptedBytes=RMCrypto.CreateEncryptor(Key,IV).TransformFinalBlock(bytes,0,bytes.Length);
        return Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
    }
}
