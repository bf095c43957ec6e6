/*
 * Builds the Prism Unity container setup and main window for the comparison tool. Prism's Run
 * calls these overrides in turn: ConfigureContainer registers services and view models,
 * CreateShell resolves the main view into Application.Current.MainWindow, InitializeShell shows
 * it, and InitializeModules then attaches the main view model and loads colors. Every later step
 * reads the shared Application.Current.MainWindow, so each step reports an error instead of
 * continuing when it is null.
 */
using CD_Compare.Interfaces;
using CD_Compare.Services;
using CD_Compare.ViewModels;
using Microsoft.Practices.Unity;
using Prism.Unity;
using System.Linq;
using System.Windows;
using CD_Compare.Models;
using CD_Compare.Views;

namespace CD_Compare
{
  public class CDCompareBootstrapper : UnityBootstrapper
  {
    protected override void ConfigureContainer()
    {
      base.ConfigureContainer();

      // Interfaces
      Container.RegisterInstance<IControlDefinitionXmlParser>(new ControlDefinitionXmlParser(Container, false));
      // RegisterInstance stores this already-built object, so every resolve of the interface
      // returns the same instance.
      Container.RegisterInstance<IMessageBoxService>(new MessageBoxService());
      Container.RegisterInstance<IColoringService>(new ColoringService());
      // ContainerControlledLifetimeManager builds one instance on first resolve and reuses it
      // afterwards.
      Container.RegisterType<IHelpBrowser, HelpBrowser>(new ContainerControlledLifetimeManager());
      Container.RegisterType<IModalWindowRunner, ModalWindowRunner>(new ContainerControlledLifetimeManager());
      // TransientLifetimeManager gives a new instance on each resolve.
      Container.RegisterType<IDiffingService, DiffingService>(new TransientLifetimeManager());
      Container.RegisterType<IDisplayItem, DisplayItemViewModel>(new TransientLifetimeManager());

      // ViewModels
      Container.RegisterType<ConfigurationViewModel>(new TransientLifetimeManager());
      Container.RegisterType<ControlDefinitionListViewModel>(new TransientLifetimeManager());
      Container.RegisterType<ColorPickerViewModel>(new TransientLifetimeManager());
    }

    protected override DependencyObject CreateShell()
    {
      // Resolving through the container lets it inject the view's constructor dependencies.
      Application.Current.MainWindow = Container.Resolve<CDCompareView>();

      //Add modeless dialog tabs to the MainWindow
      new ModelessDialogTabs.ModelessDialogTabs(Application.Current.MainWindow);

      return Application.Current.MainWindow;
    }

    protected override void InitializeShell()
    {
      // CreateShell may leave this null, so the window is checked before it is shown.
      if (Application.Current.MainWindow != null)
      {
        Application.Current.MainWindow.Show();
      }
      else
      {
        Container.Resolve<IMessageBoxService>().ShowError("The main window was not found.");
      }
    }

    protected override void InitializeModules()
    {
      base.InitializeModules();
      // Runs only after the base module initialization has finished.
      DoPostModuleInitializationSetup();
    }

    protected virtual void DoPostModuleInitializationSetup()
    {
      // Set the DataContext for the main window to the appropriate viewmodel
      if (Application.Current.MainWindow != null)
      {
        // A freshly resolved view model is assigned, and the view's DataContextChanged handler
        // then hooks its Close event to the window.
        Application.Current.MainWindow.DataContext = Container.Resolve<CDCompareViewModel>();

        // Set default colors to the ConfigData, then overwrite those colors with colors from the config file if any exist
        ConfigData.InitDefaultColors();
        // Reads the config after InitDefaultColors so saved colors overwrite the defaults; in the
        // reverse order the defaults would replace them.
        ConfigReadWriteService.ReadConfig();
      }
      else
      {
        Container.Resolve<IMessageBoxService>().ShowError("The main window was not found.");
      }
    }
  }
}
