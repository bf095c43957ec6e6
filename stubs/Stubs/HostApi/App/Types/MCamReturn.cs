/*
 * Stand-in for the host program's add-in return codes: only the one the hook returns.
 */
namespace Mastercam.App.Types
{
	public enum MCamReturn
	{
		NoErrors
	}
}
