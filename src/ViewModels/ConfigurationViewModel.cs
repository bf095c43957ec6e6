/*
 * View model for the settings dialog in which the user picks highlight colors. Its color
 * properties read and write the static ConfigData values directly, so a change applies across the
 * program as soon as it is set. The constructor first loads saved values through
 * ConfigReadWriteService, and SaveConfig writes them back. Each Select command opens the color
 * picker through PickColor, passing a getter and a setter for one property.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CD_Compare.Interfaces;
using CD_Compare.Models;
using CD_Compare.Properties;
using CD_Compare.Resources.Strings;
using CD_Compare.Services;
using CD_Compare.Views;
using Microsoft.Practices.Unity;
using Prism.Commands;

namespace CD_Compare.ViewModels
{
  public class ConfigurationViewModel : ViewModelBase, ICloseable
  {
    private readonly IModalWindowRunner modalWindowRunner;
    private readonly IHelpBrowser helpBrowser;

    public ConfigurationViewModel(
      IUnityContainer unity,
      IMessageBoxService messageBoxService,
      IModalWindowRunner modalWindowRunner,
      IHelpBrowser helpBrowser)
    {
      this.Unity = unity;
      this.MessageBoxService = messageBoxService;
      this.modalWindowRunner = modalWindowRunner;
      this.helpBrowser = helpBrowser;
      // Loading happens before any binding reads the properties, so the dialog shows the saved
      // colors. A missing file leaves the current ConfigData values, and a record that fails to
      // deserialize throws out of the constructor.
      ConfigReadWriteService.ReadConfig();
      this.SelectTopicHighlightForeColorCommand = new DelegateCommand(this.SelectTopicHighlightForeColorCommandHandler);
      this.SelectTopicHighlightBackColorCommand = new DelegateCommand(this.SelectTopicHighlightBackColorCommandHandler);
      this.SelectTopicItemHighlightForeColorCommand = new DelegateCommand(this.SelectTopicItemHighlightForeColorCommandHandler);
      this.SelectTopicItemHighlightBackColorCommand = new DelegateCommand(this.SelectTopicItemHighlightBackColorCommandHandler);
      this.SelectDataHighlightForeColorCommand = new DelegateCommand(this.SelectDataHighlightForeColorCommandHandler);
      this.SelectDataHighlightBackColorCommand = new DelegateCommand(this.SelectDataHighlightBackColorCommandHandler);
      this.SelectNavHighlightForeColorCommand = new DelegateCommand(this.SelectNavHighlightForeColorCommandHandler);
      this.SelectNavHighlightBackColorCommand = new DelegateCommand(this.SelectNavHighlightBackColorCommandHandler);
      // OK takes the dialog window as its command parameter.
      this.OkCommand = new DelegateCommand<object>(this.OkCommandHandler);
      this.HelpCommand = new DelegateCommand(this.HelpCommandHandler);
    }

    /// <summary>
    /// May be null; OK then only sets DialogResult.
    /// </summary>
    public Action Close { get; set; }

    public IMessageBoxService MessageBoxService { get; }

    /// <summary>
    /// The getter reads ConfigData each time, so a value changed elsewhere appears only after a
    /// PropertyChanged for this name.
    /// </summary>
    public Color TopicHighlightForeColor
    {
      get
      {
        return ConfigData.TopicForeColor;
      }
      set
      {
        // Writing straight into ConfigData makes the new color live before SaveConfig runs;
        // nothing in this class restores the old value.
        ConfigData.TopicForeColor = value;
        // The event is raised on every set, even when the color is unchanged.
        this.RaisePropertyChanged(nameof (TopicHighlightForeColor));
      }
    }

    public Color TopicHighlightBackColor
    {
      get
      {
        return ConfigData.TopicBackColor;
      }
      set
      {
        ConfigData.TopicBackColor = value;
        this.RaisePropertyChanged(nameof (TopicHighlightBackColor));
      }
    }

    public Color TopicItemHighlightForeColor
    {
      get
      {
        return ConfigData.TopicItemForeColor;
      }
      set
      {
        ConfigData.TopicItemForeColor = value;
        this.RaisePropertyChanged(nameof (TopicItemHighlightForeColor));
      }
    }

    public Color TopicItemHighlightBackColor
    {
      get
      {
        return ConfigData.TopicItemBackColor;
      }
      set
      {
        ConfigData.TopicItemBackColor = value;
        this.RaisePropertyChanged(nameof (TopicItemHighlightBackColor));
      }
    }

    public Color DataHighlightForeColor
    {
      get
      {
        return ConfigData.DataForeColor;
      }
      set
      {
        ConfigData.DataForeColor = value;
        this.RaisePropertyChanged(nameof (DataHighlightForeColor));
      }
    }

    public Color DataHighlightBackColor
    {
      get
      {
        return ConfigData.DataBackColor;
      }
      set
      {
        ConfigData.DataBackColor = value;
        this.RaisePropertyChanged(nameof (DataHighlightBackColor));
      }
    }

    /// <summary>
    /// The Nav pair maps onto the selected-item colors, which DisplayItemViewModel uses for
    /// selected nodes other than Data nodes.
    /// </summary>
    public Color NavHighlightForeColor
    {
      get
      {
        return ConfigData.SelectedItemForeColor;
      }
      set
      {
        ConfigData.SelectedItemForeColor = value;
        this.RaisePropertyChanged(nameof (NavHighlightForeColor));
      }
    }

    public Color NavHighlightBackColor
    {
      get
      {
        return ConfigData.SelectedItemBackColor;
      }
      set
      {
        ConfigData.SelectedItemBackColor = value;
        this.RaisePropertyChanged(nameof (NavHighlightBackColor));
      }
    }

    public ICommand SelectTopicHighlightForeColorCommand { get; }

    public ICommand SelectTopicHighlightBackColorCommand { get; }

    public ICommand SelectTopicItemHighlightForeColorCommand { get; }

    public ICommand SelectTopicItemHighlightBackColorCommand { get; }

    public ICommand SelectDataHighlightForeColorCommand { get; }

    public ICommand SelectDataHighlightBackColorCommand { get; }

    public ICommand SelectNavHighlightForeColorCommand { get; }

    public ICommand SelectNavHighlightBackColorCommand { get; }

    public DelegateCommand<object> OkCommand { get; }
    public ICommand HelpCommand { get; }

    /// <summary>
    /// Persists every ConfigData value, including ResourceLogging, which this view model does not
    /// expose.
    /// </summary>
    public void SaveConfig()
    {
      ConfigReadWriteService.WriteConfig();
    }

    private void SelectTopicHighlightForeColorCommandHandler()
    {
      // The handlers differ only in the property they pass to PickColor, and all of them use the
      // same title.
      this.PickColor(() => this.TopicHighlightForeColor, color => this.TopicHighlightForeColor = color, Strings.PickColorTitle);
    }

    private void SelectTopicHighlightBackColorCommandHandler()
    {
      this.PickColor(() => this.TopicHighlightBackColor, color => this.TopicHighlightBackColor = color, Strings.PickColorTitle);
    }

    private void SelectTopicItemHighlightForeColorCommandHandler()
    {
      this.PickColor(() => this.TopicItemHighlightForeColor, color => this.TopicItemHighlightForeColor = color, Strings.PickColorTitle);
    }

    private void SelectTopicItemHighlightBackColorCommandHandler()
    {
      this.PickColor(() => this.TopicItemHighlightBackColor, color => this.TopicItemHighlightBackColor = color, Strings.PickColorTitle);
    }

    private void SelectDataHighlightForeColorCommandHandler()
    {
      this.PickColor(() => this.DataHighlightForeColor, color => this.DataHighlightForeColor = color, Strings.PickColorTitle);
    }

    private void SelectDataHighlightBackColorCommandHandler()
    {
      this.PickColor(() => this.DataHighlightBackColor, color => this.DataHighlightBackColor = color, Strings.PickColorTitle);
    }

    private void SelectNavHighlightForeColorCommandHandler()
    {
      this.PickColor(() => this.NavHighlightForeColor, color => this.NavHighlightForeColor = color, Strings.PickColorTitle);
    }

    private void SelectNavHighlightBackColorCommandHandler()
    {
      this.PickColor(() => this.NavHighlightBackColor, color => this.NavHighlightBackColor = color, Strings.PickColorTitle);
    }

    private void OkCommandHandler(object sender)
    {
      // DialogResult is set only when the parameter is a Window, and Close, if assigned, runs in
      // every case.
      switch (sender)
      {
        case Window window:
          window.DialogResult = true;
          break;
      }
      this.Close?.Invoke();
    }

    private void HelpCommandHandler() => this.helpBrowser.Show(Settings.Default.ConfigurationHelpId);

    /// <summary>
    /// Shows a ColorPickerViewModel seeded with the current color, then writes back the picked
    /// color only if the modal runner returns true and the original color otherwise. The setter
    /// runs either way, so PropertyChanged fires even on cancel. Example: the current color is red
    /// and the user picks green; if Show returns true the property becomes green, and if it returns
    /// false it is set to red again.
    /// </summary>
    private void PickColor(Func<Color> colorGetter, Action<Color> colorSetter, string title)
    {
      Color color = colorGetter();
      ColorPickerViewModel viewModel = new ColorPickerViewModel(this.helpBrowser)
      {
        Color = color,
        Title = title
      };
      colorSetter(this.modalWindowRunner.Show<ColorPickerView>(viewModel) ? viewModel.Color : color);
    }
  }
}
