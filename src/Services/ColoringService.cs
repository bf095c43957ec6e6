/*
 * Marks display-tree nodes as different and paints them with the highlight colors held in
 * ConfigData, chosen by node type. ColorNode does the work for one node. ColorAncestry applies it
 * up the parent chain, and ColorAllChildren applies it down the whole subtree.
 */
using System.Windows.Media;
using CD_Compare.Interfaces;
using CD_Compare.Models;

namespace CD_Compare.Services
{
  public class ColoringService : IColoringService
  {
    public void ColorNode(IDisplayItem item)
    {
      // Root keeps its colors, SubTopic and Item share one pair, and unknown types fall back to
      // black on white.
      switch (item.Type)
      {
        case NodeType.Root:
          break;
        case NodeType.Topic:
          item.BackColor = ConfigData.TopicBackColor;
          item.ForeColor = ConfigData.TopicForeColor;
          break;
        case NodeType.SubTopic:
        case NodeType.Item:
          item.BackColor = ConfigData.TopicItemBackColor;
          item.ForeColor = ConfigData.TopicItemForeColor;
          break;
        case NodeType.Data:
          item.BackColor = ConfigData.DataBackColor;
          item.ForeColor = ConfigData.DataForeColor;
          break;
        default:
          item.BackColor = Colors.White;
          item.ForeColor = Colors.Black;
          break;
      }
      item.IsDifferent = true;
    }

    public void ColorAncestry(IDisplayItem item)
    {
      // Recursion reaches the root first, so nodes are colored from the root down to the item.
      if (item.Parent != null)
        this.ColorAncestry(item.Parent);
      this.ColorNode(item);
    }

    public void ColorAllChildren(IDisplayItem item)
    {
      if (item.Children != null)
      {
        foreach (IDisplayItem child in item.Children)
          this.ColorAllChildren(child);
      }
      this.ColorNode(item);
    }
  }
}
