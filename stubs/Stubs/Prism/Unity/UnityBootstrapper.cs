/*
 * Stand-in for Prism's UnityBootstrapper: Run creates a Unity container, lets the subclass
 * configure it, creates the shell, initializes it when there is one, then initializes the modules.
 */
using System.Windows;
using Microsoft.Practices.Unity;

namespace Prism.Unity
{
	public abstract class UnityBootstrapper
	{
		public IUnityContainer Container { get; private set; }

		public void Run()
		{
			Container = new UnityContainer();
			ConfigureContainer();
			if (CreateShell() != null)
			{
				InitializeShell();
			}

			InitializeModules();
		}

		protected virtual void ConfigureContainer()
		{
		}

		protected abstract DependencyObject CreateShell();

		protected virtual void InitializeShell()
		{
		}

		protected virtual void InitializeModules()
		{
		}
	}
}
