/*
 * The file box of one side: a combo box of the side's recent files whose selected file is bound
 * two-way, a browse button and the name of the side's post. Its access key moves the focus to the
 * combo box, because the control itself is not focusable.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;

namespace CD_Compare.Controls
{
	public partial class FileSelectionControlGroup
	{
		public static readonly DependencyProperty FileHistoryProperty = DependencyProperty.Register(
			nameof(FileHistory), typeof(IEnumerable), typeof(FileSelectionControlGroup));

		public static readonly DependencyProperty SelectedFileNameProperty = DependencyProperty.Register(
			nameof(SelectedFileName), typeof(string), typeof(FileSelectionControlGroup),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty OpenCommandProperty = DependencyProperty.Register(
			nameof(OpenCommand), typeof(ICommand), typeof(FileSelectionControlGroup));

		public static readonly DependencyProperty PostFileNameProperty = DependencyProperty.Register(
			nameof(PostFileName), typeof(string), typeof(FileSelectionControlGroup));

		public static readonly DependencyProperty FileToolTipProperty = DependencyProperty.Register(
			nameof(FileToolTip), typeof(string), typeof(FileSelectionControlGroup));

		public static readonly DependencyProperty DefinitionToolTipProperty = DependencyProperty.Register(
			nameof(DefinitionToolTip), typeof(string), typeof(FileSelectionControlGroup));

		public FileSelectionControlGroup()
		{
			InitializeComponent();
		}

		public IEnumerable FileHistory
		{
			get => (IEnumerable)GetValue(FileHistoryProperty);
			set => SetValue(FileHistoryProperty, value);
		}

		public string SelectedFileName
		{
			get => (string)GetValue(SelectedFileNameProperty);
			set => SetValue(SelectedFileNameProperty, value);
		}

		public ICommand OpenCommand
		{
			get => (ICommand)GetValue(OpenCommandProperty);
			set => SetValue(OpenCommandProperty, value);
		}

		public string PostFileName
		{
			get => (string)GetValue(PostFileNameProperty);
			set => SetValue(PostFileNameProperty, value);
		}

		public string FileToolTip
		{
			get => (string)GetValue(FileToolTipProperty);
			set => SetValue(FileToolTipProperty, value);
		}

		public string DefinitionToolTip
		{
			get => (string)GetValue(DefinitionToolTipProperty);
			set => SetValue(DefinitionToolTipProperty, value);
		}

		protected override void OnAccessKey(AccessKeyEventArgs e)
		{
			FileComboBox.Focus();
		}
	}
}
