/*
 * The machine type of a control definition. The numbers are the CD_Type numbers of the definition
 * lists that the host library writes. None means that the other side has nothing loaded; Unknown is
 * the type of a control definition not read yet.
 */
namespace CD_Compare.Models
{
	public enum MachineType
	{
		Unknown = -1,
		None = 0,
		Mill = 1,
		Router = 2,
		Lathe = 3,
		Wire = 4,
		Mill_Turn = 5
	}
}
