/*
 * Stand-in for Prism's parameterless DelegateCommand: an ICommand that runs the given action and
 * can always execute.
 */
using System;
using System.Windows.Input;

namespace Prism.Commands
{
	public class DelegateCommand : ICommand
	{
		private readonly Action executeMethod;

		public DelegateCommand(Action executeMethod)
		{
			this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
		}

		// It can always execute, so that never changes.
		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			executeMethod();
		}
	}
}
