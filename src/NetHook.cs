using Mastercam.App;
using Mastercam.App.Types;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using System.Windows.Input;
using CD_Compare.Interfaces;
using CD_Compare.Services;

namespace CD_Compare
{
  public class NetHook : NetHook3App
  {
    private IUnityContainer Container { get; set; }

    /// <summary>
    /// Mastercam calls Run after loading the hook's DLL file.
    /// Sets up the help gesture and the exception handler, then runs the Prism bootstrapper.
    /// </summary>
    public override MCamReturn Run(int param)
    {
      try
      {
        ChookInterop.InitResDLLs();

        //Replace the F1 help gesture with Alt+H
        ApplicationCommands.Help.InputGestures.Clear();
        ApplicationCommands.Help.InputGestures.Add(new KeyGesture(Key.H, ModifierKeys.Alt));

        //Catch any unexpected problems
        AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;

        //Run Prism
        var bootStrapper = new CDCompareBootstrapper();
        bootStrapper.Run();
        Container = bootStrapper.Container;
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }

      return MCamReturn.NoErrors;
    }

    private void DisplayAndLogException(object e)
    {
      var ex = e as Exception;
      ChookInterop.ReportFatalChookDllProblem(ex != null ? ex.ToString() : e.ToString());

      if (ex != null)
      { 
        //Get messages from ex and all inner exceptions
        string message = ex.Message;
        for (var _ex = ex.InnerException; _ex != null; _ex = _ex.InnerException)
        {
          message += "\nInnerException: " + _ex.Message;
        }

        //Display the messages
        (Container?.Resolve<IMessageBoxService>() ?? new MessageBoxService()).ShowError(message);
      }
    }

    private void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      DisplayAndLogException(e.ExceptionObject);
    }
  }
}
