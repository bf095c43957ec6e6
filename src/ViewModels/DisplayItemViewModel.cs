/*
 * A node of the comparison tree shown in the UI, holding its text, type, parent link, children and
 * highlight colors. Its colors depend on state: selection wins, then the IsDifferent mark painted
 * through IColoringService, and otherwise black on white. Changing IsSelected or IsExpanded
 * recomputes the colors, but setting IsDifferent alone does not.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using Microsoft.Practices.Unity;

namespace CD_Compare.ViewModels
{
  public class DisplayItemViewModel : ViewModelBase, IDisplayItem, IEquatable<IDisplayItem>
  {
    private Color backColor;
    private Color foreColor;
    private bool isSelected;
    private bool isExpanded;

    public DisplayItemViewModel(IDisplayItem parent, NodeType type, IUnityContainer container)
    {
      this.Parent = parent;
      this.Type = type;
      this.Unity = container;
      this.IsDifferent = false;
      this.BackColor = Colors.White;
      this.ForeColor = Colors.Black;
      // Children starts empty, while DisplayValue stays null until it is set.
      this.Children = new ObservableCollection<IDisplayItem>();
    }

    public IDisplayItem Parent { get; }

    public NodeType Type { get; }

    public bool IsDifferent { get; set; }

    public bool IsSelected
    {
      get
      {
        return this.isSelected;
      }
      set
      {
        if (value == this.isSelected)
          return;
        this.SetProperty(ref this.isSelected, value, nameof (IsSelected));
        this.SetColors();
      }
    }

    public bool IsExpanded
    {
      get
      {
        return this.isExpanded;
      }
      set
      {
        if (value == this.isExpanded)
          return;
        this.SetProperty(ref this.isExpanded, value, nameof (IsExpanded));
        this.SetColors();
      }
    }

    public Color BackColor
    {
      get
      {
        return this.backColor;
      }
      set
      {
        this.SetProperty(ref this.backColor, value, nameof (BackColor));
      }
    }

    public Color ForeColor
    {
      get
      {
        return this.foreColor;
      }
      set
      {
        this.SetProperty(ref this.foreColor, value, nameof (ForeColor));
      }
    }

    public string DisplayValue { get; set; }

    public ObservableCollection<IDisplayItem> Children { get; private set; }

    public void AddChild(IDisplayItem child)
    {
      if (this.Children == null)
        this.Children = new ObservableCollection<IDisplayItem>();
      this.Children.Add(child);
    }

    /// <summary>
    /// Two items are equal when their text and type match; parents are not compared.
    /// </summary>
    public bool Equals(IDisplayItem other)
    {
      if (other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return this.DisplayValue == other.DisplayValue && this.Type == other.Type;
    }

    /// <summary>
    /// Compares the whole chain up to the root. Data nodes skip their own value, so Data "1" and
    /// Data "2" under the same Item "A" and root match. Roots match only when neither has a parent.
    /// If this item has a parent and the other does not, the parent's call gets null and returns
    /// false.
    /// </summary>
    public bool PathEquals(IDisplayItem other)
    {
      if (other == null)
        return false;
      if (ReferenceEquals(this, other))
        return true;
      bool valueEquals = true;
      if (this.Type != NodeType.Data)
        valueEquals = this.Equals(other);
      bool parentPathEquals = this.Parent == null && other.Parent == null;
      if (this.Parent != null)
        parentPathEquals = this.Parent.PathEquals(other.Parent);
      return valueEquals & parentPathEquals;
    }

    public void Reset()
    {
      this.ClearState(true, true, true, true);
      this.DisplayValue = string.Empty;
      if (this.Children == null)
        return;
      this.Children.Clear();
    }

    public void ClearState(bool setColors, bool resetSelected, bool resetExpanded, bool resetDifferent)
    {
      // IsDifferent is cleared first, so the SetColors calls triggered by the IsExpanded and
      // IsSelected setters already see the cleared mark.
      if (resetDifferent)
        this.IsDifferent = false;
      if (resetExpanded)
        this.IsExpanded = false;
      if (resetSelected)
        this.IsSelected = false;
      if (!setColors)
        return;
      this.SetColors();
    }

    private void SetColors()
    {
      if (this.isSelected)
      {
        // Selected Data nodes stay black on white; other selected nodes use the configured
        // selection colors.
        this.BackColor = this.Type == NodeType.Data ? Colors.White : ConfigData.SelectedItemBackColor;
        this.ForeColor = this.Type == NodeType.Data ? Colors.Black : ConfigData.SelectedItemForeColor;
      }
      else if (this.IsDifferent)
      {
        // ColorNode also sets IsDifferent to true, so the mark is kept.
        this.Unity.Resolve<IColoringService>().ColorNode(this);
      }
      else
      {
        this.BackColor = Colors.White;
        this.ForeColor = Colors.Black;
      }
    }
  }
}
