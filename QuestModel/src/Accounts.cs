/*
 * Holds the account list and moves it between a file and memory as XML. Load first reads the file
 * as plain XML and, if that parse fails, reads it again through a decrypting stream. Save always
 * writes the encrypted form, so a plain file is rewritten encrypted on its next save. Both
 * directions use one shared algorithm instance with the same fixed Key and IV.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Security.Cryptography;

[System.Serializable]
[XmlRoot("AccountManager")]
public class Accounts {
	[XmlArray("Accounts"), XmlArrayItem("Account")]
	public List<Account> accounts = new List<Account>();

	/// <summary>
	/// Shared by Load and Save; the key and IV given to each CreateEncryptor or CreateDecryptor
	/// call come from the fields below, not from this instance.
	/// </summary>
	private static readonly RijndaelManaged RMCrypto = new RijndaelManaged();
	private static readonly byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_");
	private static readonly byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");

	public static Accounts Load(string path) {
		try {
			XmlSerializer serializer = new XmlSerializer(typeof(Accounts));
			Encoding encoding = Encoding.GetEncoding("UTF-8");
			using (StreamReader stream = new StreamReader(path, encoding)) {
				return serializer.Deserialize(stream) as Accounts;
			}
		} catch (System.Exception e) when (e is System.Xml.XmlException || e is System.InvalidOperationException) {
			// XmlSerializer reports malformed input as InvalidOperationException, so either
			// exception means the file is not plain XML.
			return DecryptAndDeserialize(path, RMCrypto);
		}
	}

	public void Save(string path) {
		EncryptAndSerialize(path, RMCrypto);
	}

	public void EncryptAndSerialize(string filename, SymmetricAlgorithm key) {
        using (FileStream outputFileStream = File.Open(filename, FileMode.Create)) {
            using (CryptoStream encryptStream = new CryptoStream(outputFileStream, key.CreateEncryptor(Key, IV), CryptoStreamMode.Write)) {
				XmlSerializer serializer = new XmlSerializer(typeof(Accounts));
				serializer.Serialize(encryptStream, this);
            }
        }
    }
	
	public static Accounts DecryptAndDeserialize(string filename, SymmetricAlgorithm key) {
		using (FileStream sourceStream = File.Open(filename, FileMode.Open)) {
            using (CryptoStream decryptStream = new CryptoStream(sourceStream, key.CreateDecryptor(Key, IV), CryptoStreamMode.Read)) {
				XmlSerializer serializer = new XmlSerializer(typeof(Accounts));
				return serializer.Deserialize(decryptStream) as Accounts;
            }
        }
	}
}
