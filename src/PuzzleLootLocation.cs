/*
 * Gives its entity this transform and records this location together with its assigned puzzle
 * answer data.
 */
using UnityEngine;
using ProjectStar;

public class PuzzleLootLocation : EntitasMono<GameEntity, GameContext>
{
    public PuzzleAnswerData answerData;
    protected override void Link(GameEntity entity) {
        entity.AddTransform(this.transform);
        entity.AddPuzzleLootLocation(this, answerData);
    }
}
