/*
 * Stores an int interaction count per Game entity.
 */
using Entitas;

[Game]
public class PuzzlePieceInteractedCountComponent : IComponent {
	public int value;
}
