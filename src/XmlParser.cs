/*
 * Loads XML text from a Unity TextAsset, passed directly or loaded from Resources by path, into an
 * XmlDocument that resolves no external resources.
 */
using System.Xml;
using UnityEngine;


public static class XmlParser
{
	public static XmlDocument Parse( TextAsset xmlTextAsset )
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml( xmlTextAsset.text );

		return xmlDocument;
	}

	public static XmlDocument Parse( string xmlTextAssetFilePath )
	{		
		// A missing path or a non-TextAsset result gives null here, so reading its text below
		// throws.
		TextAsset xmlTextAsset = Resources.Load(xmlTextAssetFilePath) as TextAsset;

		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml( xmlTextAsset.text );

		return xmlDocument;
	}
}
