/*
 * Keeps application settings in an XML file, storing each value, and the key of each add entry,
 * encrypted with a symmetric cipher. ConfigurationSettings loads one XmlDocument, hands it to two
 * FileStorage instances and points each at its own section. Each storage then reads and writes add
 * elements through its indexers, or whole XML-serialized objects through LoadObject and
 * SaveObject, and saves the file after every write. The file name must be set before any read or
 * write, and the crypto key governs every later lookup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Galtaza.Configuration
{
	public class FileStorage
	{
		/// <summary>
		/// Shared by every FileStorage; each encrypt or decrypt call resets its key and IV from the
		/// given CryptoKey.
		/// </summary>
		private static SymmCrypto oSymmCrypto = new SymmCrypto(SymmCrypto.SymmProvEnum.Rijndael);

		private string _XmlRoot = "";
		public string XmlRoot
		{
			get{return(_XmlRoot);}
			set
			{
				_XmlRoot = value;
				// Tries the full path first as an XPath relative to the document, so
				// ConfigurationXML must already be assigned.
				RootElementNode = (XmlElement)ConfigurationXML.SelectSingleNode(XmlRoot);
				if(RootElementNode == null)
				{
					RootElementNode = (XmlElement)ConfigurationXML.SelectSingleNode("/configuration");
					// Skips the first segment, which the walk below treats as /configuration: for
					// "configuration/userAppSettings", IndexOf('/', 1) is 13, leaving
					// "userAppSettings", which is found or created under /configuration in a
					// single pass.
					string sSurplus = XmlRoot.Substring(XmlRoot.IndexOf('/', 1) + 1);
					do
					{
						int startIndex = sSurplus.IndexOf('/');
						string nodeName = startIndex==-1?sSurplus:sSurplus.Substring(0, startIndex);
						XmlElement node = (XmlElement)RootElementNode.SelectSingleNode(nodeName);
						if(node == null)
						{
							node = ConfigurationXML.CreateElement(nodeName);
							RootElementNode.AppendChild(node);
						}
						RootElementNode = node;
						sSurplus = startIndex==-1?"":sSurplus.Substring(startIndex + 1);
					}while(sSurplus != "");
				}
			}
		}
		/// <summary>
		/// Section element that every lookup and append works on; null until XmlRoot is set.
		/// </summary>
		private XmlElement RootElementNode = null;

		internal string _ConfigFileName = "";
		internal XmlDocument ConfigurationXML = null;
		/// <summary>
		/// When null, keys and values stay plain text, because the cipher passes them through
		/// unchanged.
		/// </summary>
		internal string CryptoKey = null;

		/// <summary>
		/// Returns null when no child named key exists; otherwise rebuilds the object from the type
		/// and assembly recorded by SaveObject and the decrypted serializer XML.
		/// </summary>
		public object LoadObject(string key)
		{
			XmlElement element = (XmlElement)RootElementNode.SelectSingleNode(key);
			if(element == null)
				return null;
			Assembly loadAssembly = Assembly.Load(element.GetAttribute("assembly"));
			Type type = loadAssembly.GetType(element.GetAttribute("type"));
			XmlSerializer xmlS= new XmlSerializer(type);
			MemoryStream stream=new MemoryStream();
			StreamWriter sw=new StreamWriter(stream,System.Text.Encoding.UTF8);
			sw.Write(oSymmCrypto.Decrypting(element.InnerText, CryptoKey));
			sw.Flush();
			stream.Seek(0,System.IO.SeekOrigin.Begin);
			object obj = xmlS.Deserialize(stream);
			sw.Close();
			return obj;
		}

		/// <summary>
		/// Any existing child with the same name is replaced, so each key holds one object, and the
		/// file is written at once.
		/// </summary>
		public void SaveObject(string key, object o)
		{
			XmlSerializer xmlS= new XmlSerializer(o.GetType());
			MemoryStream stream=new MemoryStream();
			xmlS.Serialize(stream,o);
			stream.Flush();
			stream.Seek(0,System.IO.SeekOrigin.Begin);
			StreamReader sr = new StreamReader(stream);
			XmlElement element = ConfigurationXML.CreateElement(key);
			element.SetAttribute("type", o.GetType().ToString());
			element.SetAttribute("assembly", o.GetType().Assembly.FullName);
			element.InnerText = oSymmCrypto.Encrypting(sr.ReadToEnd().Trim(),CryptoKey);
			XmlNode oNode = RootElementNode.SelectSingleNode(key);
			if(oNode != null)
				RootElementNode.RemoveChild(oNode);
			RootElementNode.AppendChild(element);
			ConfigurationXML.Save(_ConfigFileName);
		}

		/// <summary>
		/// Checks only direct children of the section and returns the first add element whose key
		/// attribute matches exactly.
		/// </summary>
		private XmlElement FindAddElement(string key)
		{
			foreach(XmlNode node in RootElementNode.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if(element != null && element.Name == "add" && element.HasAttribute("key") && element.GetAttribute("key") == key)
					return element;
			}
			return null;
		}

		/// <summary>
		/// Shorthand for the value attribute of an add entry.
		/// </summary>
		public string this[string key]
		{
			get{return(this[key, "value"]);}
			set{this[key, "value"] = value;}
		}

		public string this[string key, string AttributeName]
		{
			get
			{
				// The stored key attribute is ciphertext, so the lookup key is encrypted the same
				// way. This matches because the IV is derived from CryptoKey, so equal input gives
				// equal output. Returns null if no entry exists.
				key = oSymmCrypto.Encrypting(key,CryptoKey);
				XmlElement element = FindAddElement(key);
				if(element == null)
					return null;
				else
					return(oSymmCrypto.Decrypting(element.GetAttribute(AttributeName), CryptoKey));
			}
			set
			{
				key = oSymmCrypto.Encrypting(key,CryptoKey);
				XmlElement element = FindAddElement(key);
				if(element == null)
				{
					element = ConfigurationXML.CreateElement("add");
					element.SetAttribute("key", key);
					RootElementNode.AppendChild(element);
				}
				element.SetAttribute(AttributeName, oSymmCrypto.Encrypting(value,CryptoKey));
				// Every assignment rewrites the whole file.
				ConfigurationXML.Save(_ConfigFileName);
			}
		}
	}

	/// <summary>
	/// Static entry point that wires both storages to one file and one key.
	/// </summary>
	public class ConfigurationSettings
	{
		public static FileStorage AppSettings = new FileStorage ();
		public static FileStorage UserAppSettings = new FileStorage ();
		public static string ConfigFileName
		{
			get{return(AppSettings._ConfigFileName);}
			set
			{
				XmlDocument xmlConfig = new XmlDocument ();
				try
				{
					xmlConfig.Load (value);
				}
				catch (FileNotFoundException)
				{
					// A missing file starts from a document with only appSettings; the XmlRoot
					// setter below adds userAppSettings, and nothing is written until the first
					// save.
					xmlConfig.LoadXml ("<configuration><appSettings/></configuration>");
				}
				// Both storages share this XmlDocument and file name, so a save from either one
				// writes both sections.
				AppSettings.ConfigurationXML = xmlConfig;
				AppSettings._ConfigFileName = value;
				UserAppSettings.ConfigurationXML = xmlConfig;
				UserAppSettings._ConfigFileName = value;
				// Must follow the document assignment, because the XmlRoot setter queries
				// ConfigurationXML.
				AppSettings.XmlRoot = "configuration/appSettings";
				UserAppSettings.XmlRoot = "configuration/userAppSettings";
			}
		}
		public static string CryptoKey
		{
			get{return(AppSettings.CryptoKey);}
			set
			{
				// Both storages use this one key; since add keys are stored encrypted, lookups
				// find only entries written with the same key.
				AppSettings.CryptoKey = value;
				UserAppSettings.CryptoKey = value;
			}
		}
	}
}
