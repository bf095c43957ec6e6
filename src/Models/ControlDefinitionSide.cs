/*
 * The side of the comparison a control definition is shown on.
 */
namespace CD_Compare.Models
{
	public enum ControlDefinitionSide
	{
		Left,
		Right
	}
}
