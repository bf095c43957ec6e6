/*
 * Opens the help at a topic.
 */
namespace CD_Compare.Interfaces
{
	public interface IHelpBrowser
	{
		void Show(int topicId);
	}
}
