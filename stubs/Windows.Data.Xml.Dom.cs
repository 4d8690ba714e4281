// Stand-in for the Windows API Windows.Data.Xml.Dom: only the members the app calls, handing
// the work on to System.Xml.
using System.Runtime.CompilerServices;
using Sx = System.Xml;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// A node of a document.
    /// </summary>
    public interface IXmlNode
    {
        /// <summary>
        /// Gets the node's attributes.
        /// </summary>
        XmlNamedNodeMap Attributes { get; }

        /// <summary>
        /// Adds a child at the end of the node's children.
        /// </summary>
        void AppendChild(IXmlNode newChild);
    }

    /// <summary>
    /// The stand-in's own base for every node kind: holds the System.Xml node that does the work.
    /// </summary>
    public abstract class XmlNodeBase : IXmlNode
    {
        internal XmlNodeBase(Sx.XmlNode node)
        {
            Node = node;
        }

        internal Sx.XmlNode Node { get; }

        /// <summary>
        /// Gets the node's attributes.
        /// </summary>
        public XmlNamedNodeMap Attributes
        {
            get { return new XmlNamedNodeMap(Node.Attributes); }
        }

        /// <summary>
        /// Adds a child at the end of the node's children.
        /// </summary>
        public void AppendChild(IXmlNode newChild)
        {
            Node.AppendChild(((XmlNodeBase)newChild).Node);
        }

        internal static IXmlNode Wrap(Sx.XmlNode node)
        {
            switch (node)
            {
                case null: return null;
                case Sx.XmlElement element: return new XmlElement(element);
                case Sx.XmlAttribute attribute: return new XmlAttribute(attribute);
                default: return new XmlText(node);
            }
        }
    }

    /// <summary>
    /// An element.
    /// </summary>
    public class XmlElement : XmlNodeBase
    {
        internal XmlElement(Sx.XmlElement element) : base(element)
        {
        }

        /// <summary>
        /// Sets the named attribute's value.
        /// </summary>
        public void SetAttribute(string attributeName, string attributeValue)
        {
            ((Sx.XmlElement)Node).SetAttribute(attributeName, attributeValue);
        }
    }

    /// <summary>
    /// An attribute.
    /// </summary>
    public class XmlAttribute : XmlNodeBase
    {
        internal XmlAttribute(Sx.XmlAttribute attribute) : base(attribute)
        {
        }

        /// <summary>
        /// Gets or sets the attribute's value.
        /// </summary>
        public string NodeValue
        {
            get { return Node.Value; }
            set { Node.Value = value; }
        }
    }

    /// <summary>
    /// A text node.
    /// </summary>
    public class XmlText : XmlNodeBase
    {
        internal XmlText(Sx.XmlNode text) : base(text)
        {
        }
    }

    /// <summary>
    /// The attributes of a node.
    /// </summary>
    public class XmlNamedNodeMap
    {
        private readonly Sx.XmlAttributeCollection _attributes;

        internal XmlNamedNodeMap(Sx.XmlAttributeCollection attributes)
        {
            _attributes = attributes;
        }

        /// <summary>
        /// Adds the attribute, or replaces the one of the same name.
        /// </summary>
        public void SetNamedItem(IXmlNode node)
        {
            _attributes.SetNamedItem(((XmlNodeBase)node).Node);
        }
    }

    /// <summary>
    /// A list of nodes.
    /// </summary>
    public class XmlNodeList
    {
        private readonly Sx.XmlNodeList _nodes;

        internal XmlNodeList(Sx.XmlNodeList nodes)
        {
            _nodes = nodes;
        }

        /// <summary>
        /// Gets the node at the index (named apart from the Item method, as in Windows).
        /// </summary>
        [IndexerName("ItemAt")]
        public IXmlNode this[int index]
        {
            get { return XmlNodeBase.Wrap(_nodes[index]); }
        }

        /// <summary>
        /// Returns the node at the index.
        /// </summary>
        public IXmlNode Item(uint index)
        {
            return this[(int)index];
        }
    }

    /// <summary>
    /// A document.
    /// </summary>
    public class XmlDocument
    {
        private readonly Sx.XmlDocument _document = new Sx.XmlDocument();

        /// <summary>
        /// Loads the document from a string.
        /// </summary>
        public void LoadXml(string xml)
        {
            _document.LoadXml(xml);
        }

        /// <summary>
        /// Returns the document as a string.
        /// </summary>
        public string GetXml()
        {
            return _document.OuterXml;
        }

        /// <summary>
        /// Returns the elements with the tag name, in document order.
        /// </summary>
        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(_document.GetElementsByTagName(tagName));
        }

        /// <summary>
        /// Creates a text node.
        /// </summary>
        public XmlText CreateTextNode(string data)
        {
            return new XmlText(_document.CreateTextNode(data));
        }

        /// <summary>
        /// Creates an attribute.
        /// </summary>
        public XmlAttribute CreateAttribute(string name)
        {
            return new XmlAttribute(_document.CreateAttribute(name));
        }

        /// <summary>
        /// Returns the first node that the XPath expression selects.
        /// </summary>
        public IXmlNode SelectSingleNode(string xpath)
        {
            return XmlNodeBase.Wrap(_document.SelectSingleNode(xpath));
        }
    }
}
