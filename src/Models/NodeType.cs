/*
 * The kind of a node of the display tree.
 */
namespace CD_Compare.Models
{
	public enum NodeType
	{
		Root,
		Topic,
		SubTopic,
		Item,
		Data
	}
}
