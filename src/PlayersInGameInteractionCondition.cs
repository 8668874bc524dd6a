using System;
using System.Collections.Generic;
using ProjectStar;

/// <summary>
/// Checks if the number of players in the game is equal to requiredPlayerCount.
/// </summary>
[Serializable]
public class PlayersInGameInteractionCondition : BaseInteractionCondition
{
    /// <summary>
    /// The exact amount of players in the game for this condition to pass.
    /// </summary>
    public int requiredPlayerCount;

    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        // Compares against every entity in the PlayerId group, so it passes only on an exact
        // match; a count above or below requiredPlayerCount both fail.
        return requiredPlayerCount == Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;
    }
}
