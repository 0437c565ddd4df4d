// XML helper: an attribute's text from a node.
using System.Xml;

namespace Assets.Scripts.Helpers
{
    public static class XMLHelper
    {
        /// <summary>The attribute's value, or an empty string when the node lacks it.</summary>
        public static string ParseXMLAttribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
