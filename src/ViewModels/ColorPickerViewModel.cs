/*
 * View model for the modal color picker dialog. It holds the color being edited and the title,
 * closes the dialog through OK and opens help through Help.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CD_Compare.Interfaces;
using CD_Compare.Properties;
using Prism.Commands;

namespace CD_Compare.ViewModels
{
  public class ColorPickerViewModel : ViewModelBase, ICloseable
  {
    private readonly IHelpBrowser helpBrowser;
    private Color color;

    public ColorPickerViewModel(IHelpBrowser helpBrowser)
    {
      this.helpBrowser = helpBrowser;
      this.OkCommand = new DelegateCommand<object>(this.OkCommandHandler);
      this.HelpCommand = new DelegateCommand(this.HelpCommandHandler);
    }

    public Action Close { get; set; }

    /// <summary>
    /// The attribute is only metadata and does not set the field; the caller supplies the starting
    /// color, as PickColor does.
    /// </summary>
    [DefaultValue(typeof(Color), "Blue")]
    public Color Color
    {
      get
      {
        return this.color;
      }
      set
      {
        if (this.color != value)
        {
          this.color = value;
          this.RaisePropertyChanged(nameof (Color));
        }
      }
    }

    public string Title { get; set; }

    public DelegateCommand<object> OkCommand { get; }
    public ICommand HelpCommand { get; }

    private void OkCommandHandler(object sender)
    {
      // When the command parameter is the dialog window, setting DialogResult to true makes
      // ShowDialog report acceptance.
      switch (sender)
      {
        case Window window:
          window.DialogResult = true;
          break;
      }
      this.Close?.Invoke();
    }

    private void HelpCommandHandler() => this.helpBrowser.Show(Settings.Default.ColorPickerHelpId);
  }
}
