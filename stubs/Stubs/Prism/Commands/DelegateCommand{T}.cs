/*
 * Stand-in for Prism's DelegateCommand<T>: an ICommand that passes its parameter to the given
 * action, asks the optional predicate whether it can execute, and tells its sources to ask again
 * when RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace Prism.Commands
{
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> executeMethod;

		private readonly Func<T, bool> canExecuteMethod;

		public DelegateCommand(Action<T> executeMethod)
			: this(executeMethod, _ => true)
		{
		}

		public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
		{
			this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
			this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return canExecuteMethod((T)parameter);
		}

		public void Execute(object parameter)
		{
			executeMethod((T)parameter);
		}

		public void RaiseCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
