/*
 * Stand-in for the host program's docking of modeless windows as tabs. The host is not rebuilt:
 * the window stays a plain window.
 */
using System.Windows;

namespace ModelessDialogTabs
{
	public class ModelessDialogTabs
	{
		public ModelessDialogTabs(Window window)
		{
		}
	}
}
