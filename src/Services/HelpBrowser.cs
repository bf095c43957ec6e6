/*
 * Opens the HTML help file at a given topic id. The help file is looked up under the HELP folder
 * of the directory reported by the interop library. Failures from the help call are either
 * swallowed or rethrown as other exception types.
 */
using System;
using System.Text;
using System.IO;
using CD_Compare.Interfaces;

namespace CD_Compare.Services
{
	public class HelpBrowser : IHelpBrowser
	{
		#region Members and Methods

		/// <summary>
		/// Show help window for the given path at the given topic.
		/// </summary>
		public void Show(int topicId)
		{
			// Capacity of 260 characters is the buffer that GetCurrentMCDir writes the directory
			// into.
			var strDir = new StringBuilder(260);
			try
			{
				ChookInterop.GetCurrentMCDir(strDir);
			}
			catch (System.DllNotFoundException)
			{
				ChookInterop.ReportFatalChookDllProblem("Unable to load the required dll.");
			}
			catch (System.EntryPointNotFoundException)
			{
				ChookInterop.ReportFatalChookDllProblem("Unable to find entry point in the dll.");
			}
			// For a directory D, this opens D\HELP\MCCHooks.chm.
			ShowHtml5Help(Path.Combine(strDir.ToString(), Resources.Constants.HelpFolder, Resources.Constants.Html5HelpFileName), topicId);
		}

		/// <summary>
		/// Opens the help file at the given topic.
		/// </summary>
		/// <param name="helpFilePath">Path to the help file</param>
		/// <param name="topicId">Id of the topic to open in the help file</param>
		private static void ShowHtml5Help(string helpFilePath, int topicId)
		{
			try
			{
				ChookInterop.GetDialogHelp(helpFilePath, topicId);
			}

			catch (System.ArgumentException)
			{
				// Just get out of here...
				return;
			}
			catch (System.InvalidOperationException ex)
			{
				// InvalidOperationException leaves as ArgumentException, and Win32Exception as
				// SystemException, each keeping the original as its inner exception.
				throw new ArgumentException(ex.Message, ex);
			}
			catch (System.ComponentModel.Win32Exception wex)
			{
				// Wrap the exception to insure the contract is honored.
				throw new System.SystemException(wex.Message, wex);
			}
		}

		#endregion Members and Methods
	}
}
