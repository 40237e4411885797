/*
 * Loads XML with whitespace preserved and reads or writes attributes. GetAttr returns the default
 * when the node has no attribute collection or no attribute of that name.
 */
using System.Xml;

namespace LR.Xml {
public static class XmlLib {

	public static XmlDocument LoadFile(string fname) {
		XmlDocument doc = new XmlDocument();
		doc.PreserveWhitespace = true;
		doc.Load(fname);
		return doc;
	}

	public static string GetAttr(XmlNode node, string name, string defaultValue) {
		XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
		return attr == null ? defaultValue : attr.Value;
	}

	public static void SetAttr(XmlNode node, string name, string value) {
		// Nodes that are not elements are left unchanged.
		if(node is XmlElement)
			((XmlElement)node).SetAttribute(name, value);
	}
}
}
