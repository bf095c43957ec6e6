/*
 * Shows messages to the user.
 */
using System.Windows;

namespace CD_Compare.Interfaces
{
	/// <summary>
	/// Only text is passed.
	/// </summary>
	public interface IMessageBoxService
	{
		MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);

		/// <summary>
		/// The caption, buttons and icon are left to the implementation.
		/// </summary>
		void ShowError(string messageBoxText);
	}
}
