using CD_Compare.Extensions;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CD_Compare.Views
{
  /// <summary>
  /// Interaction logic for CDCompareView.xaml
  /// </summary>
  public partial class CDCompareView
  {
    public CDCompareView()
    {
      InitializeComponent();
      this.HideMinimizeAndMaximizeButtons(hideMaximize: true);

      DataContextChanged += OnDataContextChanged;

      //Action for pressing 'F' and 'E'
      AccessKeyManager.Register("F", LeftGroup);
      AccessKeyManager.Register("E", RightGroup);
    }

    private void ToolBar_Loaded(object sender, RoutedEventArgs e)
    {
      //Adjust the toolbar
      var toolBar = sender as ToolBar;
      if (toolBar != null)
      {
        //Eliminate the '>>' overflow area
        if (toolBar.Template.FindName("overflowGrid", toolBar) is FrameworkElement overflowGrid)
        {
          overflowGrid.Visibility = Visibility.Collapsed;
        }

        //Move the frame to the top of the tolbar
        // (refer to https://stackoverflow.com/questions/1590924/shift-wpf-toolbar-contents-up-1-pixel)
        if (toolBar.Template.FindName("mainPanelBorder", toolBar) is FrameworkElement mainPanel)
        {
          mainPanel.Margin = new Thickness();
        }
      }
    }

    private void TreeView_SelectedItemChanged(object sender, RoutedEventArgs e)
    {
      ItemChanged(sender, e, null, setIsSelected: true);
    }

    private void TreeView_ExpandedItemChanged(object sender, RoutedEventArgs e)
    {
      ItemChanged(sender, e, setIsExpanded: true);
    }

    private void TreeView_CollapsedItemChanged(object sender, RoutedEventArgs e)
    {
      ItemChanged(sender, e, setIsExpanded: false);
    }

    private void ItemChanged(object sender, RoutedEventArgs e, bool? setIsExpanded = false, bool setIsSelected = false)
    {
      var treeViewItem = sender as TreeViewItem;
      if (treeViewItem != null)
      {
        //Handle the event so it does not bubble up and affect other TreeViewItems
        e.Handled = true;

        //Bring item into view
        treeViewItem.BringIntoView();

        //Find the TreeView containing the item
        var treeView = treeViewItem.GetParentOfType<TreeView>();

        //Based on which side the selected treeViewItem is on, find it's corresponding DisplayItem on the other side
        var viewModel = treeView?.DataContext as CDCompareViewModel;
        var otherItem = viewModel?.FindDisplayItem(
          treeView == LeftTreeView ? ControlDefinitionSide.Right : ControlDefinitionSide.Left,
          treeViewItem.DataContext as IDisplayItem);

        //Set the IsExpanded if requested
        if (otherItem != null)
        {
          if (setIsExpanded != null)
          {
            otherItem.IsExpanded = (bool)setIsExpanded;
          }

          if (setIsSelected)
          {
            otherItem.IsSelected = true;
          }
        }
      }
    }

    //This is necessary so that scrolling and expanding the tree doesn't cause the scrollbar to be on the wrong tree
    private void TreeView_OnLoaded(object sender, RoutedEventArgs e)
    {
      //Scroll both when either is scrolled
      var treeView = sender as TreeView;
      if (treeView != null)
      {
        var scrollViewer = treeView.GetChildOfType<ScrollViewer>();
        if (scrollViewer != null)
        {
          scrollViewer.ScrollChanged += ScrollViewer_OnScrollChanged;

          //The sender is important, so give it a tag
          scrollViewer.Tag = treeView;
        }

        //No need to have the event go of and search for more scrollviewers for this treeview
        e.Handled = true;
      }
    }

    private void ScrollViewer_OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      var scrollViewer = sender as ScrollViewer;
      if (scrollViewer != null)
      {
        if (!e.VerticalChange.Equals(0))
        {
          //Find the sender's treeview
          var treeView = scrollViewer.Tag as TreeView;
          if (treeView != null)
          {
            //Find the other treeView and scroll it 
            if (treeView == LeftTreeView)
            {
              RightTreeView.GetChildOfType<ScrollViewer>()?.ScrollToVerticalOffset(e.VerticalOffset);
              e.Handled = true;
            }
            else if (treeView == RightTreeView)
            {
              LeftTreeView.GetChildOfType<ScrollViewer>()?.ScrollToVerticalOffset(e.VerticalOffset);
              e.Handled = true;
            }
          }
        }
      }
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      //Each time the data context changes, move the Close delegate from the old view model to the new one
      if (e.OldValue is ICloseable oldViewModel)
      {
        oldViewModel.Close -= Close;
      }
      if (DataContext is ICloseable viewModel)
      {
        viewModel.Close += Close;
      }
    }
  }
}
