/*
 * Shows a new window of type T modally for a view model and tells whether it was accepted.
 */
using System.Windows;

namespace CD_Compare.Interfaces
{
	public interface IModalWindowRunner
	{
		bool Show<T>(object viewModel) where T : Window, new();
	}
}
