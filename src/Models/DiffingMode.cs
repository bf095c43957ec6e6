/*
 * What is compared: the control definition's data or its post text.
 */
namespace CD_Compare.Models
{
	public enum DiffingMode
	{
		ControlDefinition,
		PostText
	}
}
