/*
 * The host example: a stand-in for the host program, which is not rebuilt. It does the host's part
 * and no more: it creates the WPF application, calls NetHook.Run as the host does after loading the
 * hook's DLL, and runs the dispatcher until the main window closes.
 */
using System;
using System.Windows;
using CD_Compare;

namespace Host
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			var application = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
			new NetHook().Run(0);
			if (application.MainWindow != null)
			{
				application.Run();
			}
		}
	}
}
