using System;
using System.IO;
using System.Xml.Linq;

/// <summary>
/// A loaded XML screen description, looked up by key: the root's child elements.
/// </summary>
public class XmlWrapper
{
	XElement m_Element;

	public XmlWrapper(string fileName)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Xml", fileName);
		m_Element = XDocument.Load(path).Root;
	}

	XmlWrapper(XElement element)
	{
		m_Element = element;
	}

	public XmlWrapper Find(string key)
	{
		XElement child = m_Element.Element(key);
		return child == null ? null : new XmlWrapper(child);
	}
}
