/*
 * Account name and data file name, stored as XML attributes by XmlSerializer.
 */
using System.Xml.Serialization;


[System.Serializable]
public class Account
{
	[XmlAttribute("accountName")]
	public string name;
	[XmlAttribute("accountFile")]
	public string file;

	public Account(string name, string file)
	{
		this.name = name;
		this.file = file;
	}

	public Account() { }
}
