/*
 * Shows message boxes owned by the most suitable open window. When IsSilentPosting is set, nothing
 * is displayed and None is returned.
 */
using System.Linq;
using System.Windows;
using CD_Compare.Interfaces;
using CD_Compare.Resources.Strings;

namespace CD_Compare.Services
{
	public class MessageBoxService : IMessageBoxService
	{
		public MessageBoxService()
		{
			IsSilentPosting = false;
		}

		public bool IsSilentPosting { get; set; }

		/// <summary>
		/// Tries the active window first, then the main window, then the first open window, and
		/// returns null when no window exists. A window found by either of the first two is
		/// activated before it is returned.
		/// </summary>
		public static Window? FindSuitableOwner()
		{
			var w = Application.Current.Windows.Cast<Window>()
				.FirstOrDefault(w => w.IsActive);
			if (w is null)
			{
				w = Application.Current.MainWindow;
				if (w is null)
				{
					return Application.Current.Windows.Cast<Window>().FirstOrDefault();
				}
			}
			w.Activate();
			return w;
		}

		public MessageBoxResult Show(string messageBoxText,
			string caption,
			MessageBoxButton button,
			MessageBoxImage icon)
		{
			if (IsSilentPosting)
				return MessageBoxResult.None;

			var owner = FindSuitableOwner();

			if (owner is null)
				return MessageBox.Show(messageBoxText, caption, button, icon);
			return MessageBox.Show(owner, messageBoxText, caption, button, icon);
		}

		public void ShowError(string messageBoxText)
		{
			Show(messageBoxText, Strings.ErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
