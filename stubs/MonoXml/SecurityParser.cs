// Stand-in for Mono.Xml.SecurityParser (Unity's mscorlib): XML text read by System.Xml into a SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
	public class SecurityParser
	{
		SecurityElement mRoot;

		public void LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			mRoot = ToElement(doc.DocumentElement);
		}

		public SecurityElement ToXml() { return mRoot; }

		static SecurityElement ToElement(XmlElement node)
		{
			SecurityElement e = new SecurityElement(node.Name);
			foreach (XmlAttribute a in node.Attributes) e.AddAttribute(a.Name, SecurityElement.Escape(a.Value));
			string text = null;
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child is XmlElement) e.AddChild(ToElement((XmlElement)child));
				else if (child is XmlText || child is XmlCDataSection) text += child.Value;
			}
			if (text != null) e.Text = SecurityElement.Escape(text);
			return e;
		}
	}
}
