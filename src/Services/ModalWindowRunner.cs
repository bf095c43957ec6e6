/*
 * Creates a new window of type T, binds it to the given view model and shows it modally. It
 * returns false when the dialog result is null.
 */
using System;
using CD_Compare.Interfaces;

namespace CD_Compare.Services
{
	public class ModalWindowRunner : IModalWindowRunner
	{
		public bool Show<T>(object viewModel) where T : System.Windows.Window, new()
		{
			if (viewModel is null)
			{
				throw new ArgumentNullException(nameof(viewModel));
			}

			var window = new T()
			{
				DataContext = viewModel
			};

			return window.ShowDialog() ?? false;
		}
	}
}
