using System;
using System.Collections.Generic;
using ProjectStar;

/// <summary>
/// Condition that checks if user currently holds the required key.
/// </summary>
[Serializable]
public class RequireKeyInteractionCondition : BaseInteractionCondition
{
    public KeyData requiredKey;

    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        // Reads the current save file's keys only; targetEntities plays no part, so any
        // interacting player can use a key held in the save.
        return SaveGameKeyData.currSaveFileInstance.ContainsKey(requiredKey);
    }
}
