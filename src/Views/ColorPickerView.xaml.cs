using CD_Compare.Extensions;
using CD_Compare.Interfaces;

namespace CD_Compare.Views
{
  /// <summary>
  /// Interaction logic for ColorPickerView.xaml
  /// </summary>
  public partial class ColorPickerView
  {
    public ColorPickerView()
    {
      InitializeComponent();
      this.HideMinimizeAndMaximizeButtons(hideAll: true);
      Loaded += OnWindowLoaded;
    }

    private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
      //Attach the Close delegate of the view model set as data context
      if (DataContext is ICloseable viewModel)
      {
        viewModel.Close += Close;
      }
    }
  }
}
