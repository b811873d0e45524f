/*
 * Names the two directions, Up and Down, that a move can take.
 */
namespace GalsaDex.Applications.ImageGenius.Interfaces
{
	public enum MoveDirection
	{
		Up,
		Down
	}
}
