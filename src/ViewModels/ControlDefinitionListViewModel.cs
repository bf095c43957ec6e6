/*
 * View model for a dialog that lists control definitions read from an XML file. Setting
 * XmlFileName loads the file's CD table into ControlDefinitionItems and marks each entry by
 * whether its machine type fits the type already loaded. OK stays disabled until an item is
 * selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.Properties;
using CD_Compare.Resources.Strings;
using Microsoft.Practices.Unity;
using Prism.Commands;

namespace CD_Compare.ViewModels
{
  public class ControlDefinitionListViewModel : ViewModelBase, ICloseable
  {
    /// <summary>
    /// MachineType.None means nothing is loaded yet, so every entry is marked as fitting.
    /// </summary>
    private readonly MachineType alreadyLoadedMachineType;
    private readonly IHelpBrowser helpBrowser;
    private string xmlFileName;
    private ObservableCollection<ControlDefinitionItem> controlDefinitionItems;
    private ControlDefinitionItem selectedControlDefinitionItem;

    public ControlDefinitionListViewModel(
      IMessageBoxService messageBoxService,
      IUnityContainer container,
      IHelpBrowser helpBrowser,
      MachineType type)
    {
      this.MessageBoxService = messageBoxService;
      this.Unity = container;
      this.helpBrowser = helpBrowser;
      alreadyLoadedMachineType = type;
      this.OkCommand = new DelegateCommand<object>(this.OkCommandHandler, CanOk);
      this.HelpCommand = new DelegateCommand(this.HelpCommandHandler);
      this.controlDefinitionItems = new ObservableCollection<ControlDefinitionItem>();
    }

    public Action Close { get; set; }

    public string XmlFileName
    {
      get
      {
        return this.xmlFileName;
      }
      set
      {
        this.SetProperty(ref this.xmlFileName, value, nameof (XmlFileName));
        // The list loads on every set, even when SetProperty saw the same name, and rows are added
        // to the current collection without clearing it.
        this.LoadListView();
      }
    }

    public IMessageBoxService MessageBoxService { get; }

    public ControlDefinitionItem SelectedControlDefinitionItem
    {
      get
      {
        return this.selectedControlDefinitionItem;
      }
      set
      {
        // The explicit equality check and the result of SetProperty both skip the CanExecute
        // refresh when the value did not change.
        if (this.selectedControlDefinitionItem == value || !this.SetProperty(ref this.selectedControlDefinitionItem, value, nameof (SelectedControlDefinitionItem)))
          return;
        this.OkCommand.RaiseCanExecuteChanged();
      }
    }

    public ObservableCollection<ControlDefinitionItem> ControlDefinitionItems
    {
      get
      {
        return this.controlDefinitionItems;
      }
      set
      {
        this.SetProperty(ref this.controlDefinitionItems, value, nameof (ControlDefinitionItems));
      }
    }

    public DelegateCommand<object> OkCommand { get; }
    public ICommand HelpCommand { get; }

    private void OkCommandHandler(object sender)
    {
      switch (sender)
      {
        case Window window:
          window.DialogResult = true;
          break;
      }
      this.Close?.Invoke();
    }

    private bool CanOk(object sender)
    {
      return this.selectedControlDefinitionItem != null;
    }

    private void HelpCommandHandler() => this.helpBrowser.Show(Settings.Default.ControlDefinitionListHelpId);

    private void LoadListView()
    {
      try
      {
        DataSet dataSet = new DataSet();
        dataSet.ReadXml(this.xmlFileName);
        // Each row needs CD_Type and PST columns. A file without a CD table or without those
        // columns fails and lands in the catch.
        foreach (DataRow row in dataSet.Tables["CD"].Rows)
        {
          // The CD_Type text must match a MachineType name or number; any other text throws
          // ArgumentException.
          MachineType machineType = (MachineType) Enum.Parse(typeof (MachineType), row["CD_Type"].ToString());
          // The third argument is true when no type is loaded yet or when the row has the same
          // type as the loaded one.
          ControlDefinitionItem definitionItem = new ControlDefinitionItem(machineType, row["PST"].ToString(), this.alreadyLoadedMachineType == MachineType.None || this.alreadyLoadedMachineType == machineType);
          this.ControlDefinitionItems.Add(definitionItem);
        }
      }
      catch (Exception ex)
      {
        // Any failure shows the file name and the exception message; rows added before the failure
        // stay in the list.
        this.MessageBoxService.Show(string.Format(Strings.ErrorLoadingListView, this.xmlFileName, ex.Message), Strings.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
  }
}
