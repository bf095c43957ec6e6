/*
 * Builds a display-item tree from a control definition XML document. ParseXml walks to a node's
 * first child or its following siblings by recursion and acts on the tag name. ParseInnerValue
 * stores a node's text on the current item or as a new child. ParseChildren creates one child item
 * per non-Data child element and picks its NodeType from the parent's type.
 */
using System.Xml;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.Resources;
using CD_Compare.ViewModels;
using Microsoft.Practices.Unity;

namespace CD_Compare.Services
{
  public class ControlDefinitionXmlParser : IControlDefinitionXmlParser
  {
    private readonly IUnityContainer unity;
    /// <summary>
    /// When true, the children of a Topic become SubTopic nodes instead of Item nodes.
    /// </summary>
    private readonly bool parsePostText;

    public ControlDefinitionXmlParser(
      IUnityContainer container,
      bool parseForPostText = false)
    {
      this.unity = container;
      this.parsePostText = parseForPostText;
    }

    public void ParseXml(XmlNode xmlNode, IDisplayItem item)
    {
      if (xmlNode == null || item == null)
        return;
      // A tag name not listed here ends the walk along that sibling chain.
      switch (xmlNode.Name)
      {
        case Constants.DocumentTag:
        case Constants.ControlDefinitionTag:
          this.ParseXml(xmlNode.FirstChild, item);
          break;
        case Constants.XmlTag:
          this.ParseXml(xmlNode.NextSibling, item);
          break;
        case Constants.DataSetTag:
        case Constants.TopicNameTag:
        case Constants.NameTag:
          this.ParseInnerValue(xmlNode, item, xmlNode.Name == Constants.TopicNameTag ? NodeType.Topic : NodeType.Item);
          this.ParseXml(xmlNode.NextSibling, item);
          break;
        case Constants.DataTag:
          // A Data node is recorded, but its following siblings are not visited.
          this.ParseInnerValue(xmlNode, item, NodeType.Data);
          break;
        case Constants.TopicTag:
        case Constants.SubTopicTag:
        case Constants.ItemTag:
          this.ParseChildren(xmlNode, item);
          this.ParseXml(xmlNode.NextSibling, item);
          break;
      }
    }

    private void ParseInnerValue(XmlNode xmlNode, IDisplayItem item, NodeType type)
    {
      // ChildNodes[0] is null for an empty element, so the value becomes an empty string.
      string innerText = xmlNode.ChildNodes[0]?.InnerText ?? string.Empty;
      // The first value read names the item itself, and later values become children of the given
      // type. For example, a Name followed by a Data node gives an item named by the Name with one
      // Data child.
      if (string.IsNullOrEmpty(item.DisplayValue))
      {
        item.DisplayValue = innerText;
      }
      else
      {
        DisplayItemViewModel child = new DisplayItemViewModel(item, type, this.unity)
        {
          DisplayValue = innerText
        };
        item.AddChild(child);
      }
    }

    private void ParseChildren(XmlNode xmlNode, IDisplayItem item)
    {
      if (xmlNode == null || item == null)
        return;
      foreach (XmlNode childNode in xmlNode.ChildNodes)
      {
        // Data elements get no item of their own here; they reach an item only through the sibling
        // chain in ParseXml.
        if (childNode.Name != Constants.DataTag)
        {
          NodeType nodeType = NodeType.Item;
          switch (item.Type)
          {
            case NodeType.Root:
              nodeType = NodeType.Topic;
              break;
            case NodeType.Topic:
              if (this.parsePostText)
              {
                nodeType = NodeType.SubTopic;
                break;
              }
              break;
          }
          DisplayItemViewModel child = new DisplayItemViewModel(item, nodeType, this.unity);
          this.ParseXml(childNode, child);
          // A child whose walk set no value still has a null DisplayValue and is dropped.
          if (child.DisplayValue != null)
            item.AddChild(child);
        }
      }
    }
  }
}
