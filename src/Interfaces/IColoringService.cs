/*
 * Colors display items that differ from their counterpart on the other side.
 */
namespace CD_Compare.Interfaces
{
	public interface IColoringService
	{
		void ColorNode(IDisplayItem item);

		void ColorAncestry(IDisplayItem item);

		void ColorAllChildren(IDisplayItem item);
	}
}
