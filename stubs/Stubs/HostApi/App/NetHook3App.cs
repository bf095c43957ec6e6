/*
 * Stand-in for the host program's add-in base class. The host loads the hook's DLL and calls Run;
 * the host itself is not rebuilt here.
 */
using Mastercam.App.Types;

namespace Mastercam.App
{
	public abstract class NetHook3App
	{
		public abstract MCamReturn Run(int param);
	}
}
