/*
 * Event component holding a reference to a puzzle piece entity.
 */
using Entitas;

[Game]
public class PuzzlePieceInteractedEventComponent : IComponent {
	public GameEntity puzzlePieceEntity;
}
