/*
 * Reads an XML document into XMLNodes: each element's child elements are kept in an XMLNodeList
 * under their tag name and its text under "_text". The returned node holds the top element the
 * same way, so "speech>0>line" gives the lines of <speech>.
 */
using System.Xml;

public class XMLParser {

	public static XMLNode Parse(string content) {
		var document = new XmlDocument();
		// A byte order mark or blank lines before the declaration would stop the reader.
		document.LoadXml(content.TrimStart('\uFEFF').Trim());
		var root = new XMLNode();
		addChild(root, document.DocumentElement);
		return root;
	}

	private static void addChild(XMLNode parent, XmlElement element) {
		var list = parent[element.Name] as XMLNodeList;
		if (list == null) {
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Push(nodeFor(element));
	}

	private static XMLNode nodeFor(XmlElement element) {
		var node = new XMLNode();
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes) {
			if (child is XmlElement) {
				addChild(node, (XmlElement)child);
			} else if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA) {
				text += child.Value;
			}
		}
		node["_text"] = text;
		return node;
	}

}
