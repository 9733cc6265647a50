/*
 * Stores an account name and a list of module results and moves them to and from an XML file.
 * Every save writes the XML through a Rijndael encryptor built from the static key and IV. Loading
 * first reads the file as plain UTF-8 XML and, if that fails with an XML or deserialization error,
 * reads it again through the matching decryptor. So both plain and encrypted files load, while a
 * save always produces an encrypted one.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class GameProgress {
    /// <summary>
    /// One algorithm instance shared by Load and Save; each call builds a fresh encryptor or
    /// decryptor from it with the same key and IV.
    /// </summary>
    private static readonly RijndaelManaged RMCrypto= new RijndaelManaged();

    private static readonly byte[] Key = System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER!");
    private static readonly byte[] IV= System.Text.Encoding.ASCII.GetBytes("IV_PLACEHOLDER!!");

    [XmlAttribute("Account")]
    public string account;
    [XmlArray("ModuleResults")]
    [XmlArrayItem("ModuleResult")]
    public List<ModuleResult> moduleResults = new List<ModuleResult>();

    /// <summary>
    /// Any exception other than the two caught here, such as one for a missing file, reaches the
    /// caller. A failure during the decrypting retry also reaches the caller.
    /// </summary>
    public static GameProgress Load(string path)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GameProgress));
            Encoding enc = Encoding.GetEncoding("UTF-8");
            using (StreamReader stream = new StreamReader(path, enc))
            using (XmlReader reader = XmlReader.Create(stream, CreateReaderSettings()))
            {
                return serializer.Deserialize(reader) as GameProgress;
            }
        }catch(XmlException)
        {
            return DecryptAndDeserialize(path, RMCrypto);
        }
        catch (System.InvalidOperationException)
        {
            return DecryptAndDeserialize(path, RMCrypto);
        }
    }

    public void Save(string path)
    {
        EncryptAndSerialize(path, RMCrypto);
    }

    public void EncryptAndSerialize(string filename, SymmetricAlgorithm key)
    {
        using (FileStream fs= File.Open(filename, FileMode.Create))
        {
            // The CryptoStream is disposed before the FileStream, which writes the final padded
            // block before the file closes, so this nesting order matters.
            using (CryptoStream cs= new CryptoStream(fs, key.CreateEncryptor(Key,IV), CryptoStreamMode.Write))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameProgress));
                serializer.Serialize(cs, this);
            }
        }
    }

    public static GameProgress DecryptAndDeserialize(string filename, SymmetricAlgorithm key)
    {
        using (FileStream fs= File.Open(filename, FileMode.Open))
        {
            using (CryptoStream cs= new CryptoStream(fs, key.CreateDecryptor(Key,IV), CryptoStreamMode.Read))
            using (XmlReader reader = XmlReader.Create(cs, CreateReaderSettings()))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameProgress));
                return serializer.Deserialize(reader) as GameProgress;
            }
        }
    }

    private static XmlReaderSettings CreateReaderSettings()
    {
        // Documents that contain a DTD are rejected and no resolver fetches external resources,
        // for both plain and decrypted reads.
        return new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
    }
}
