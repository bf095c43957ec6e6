using System.Xml;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.ViewModels;
using Microsoft.Practices.Unity;

namespace CD_Compare.Services
{
  public class ControlDefinitionXmlParser : IControlDefinitionXmlParser
  {
    private readonly IUnityContainer unity;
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
      switch (xmlNode.Name)
      {
        case "#document":
        case "Control_Definition":
          this.ParseXml(xmlNode.FirstChild, item);
          break;
        case "xml":
          this.ParseXml(xmlNode.NextSibling, item);
          break;
        case "_data_set_":
        case "_topic_name_":
        case "_name_":
          this.ParseInnerValue(xmlNode, item, xmlNode.Name == "_topic_name_" ? NodeType.Topic : NodeType.Item);
          this.ParseXml(xmlNode.NextSibling, item);
          break;
        case "_data_":
          this.ParseInnerValue(xmlNode, item, NodeType.Data);
          break;
        case "_topic_":
        case "_subtopic_":
        case "_item_":
          this.ParseChildren(xmlNode, item);
          this.ParseXml(xmlNode.NextSibling, item);
          break;
      }
    }

    private void ParseInnerValue(XmlNode xmlNode, IDisplayItem item, NodeType type)
    {
      string innerText = xmlNode.ChildNodes[0]?.InnerText ?? string.Empty;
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
        if (!(childNode.Name == "_data_"))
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
          if (child.DisplayValue != null)
            item.AddChild(child);
        }
      }
    }
  }
}
