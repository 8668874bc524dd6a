/*
 * Interaction condition that passes unless GameplayHelper reports the NoUpgrades mew game flag,
 * which blocks this upgrade shop interaction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

[Serializable]
public class UpgradeShopMewUpgradeInteractionCondition : BaseInteractionCondition
{
    // ------------------------------------------------------------------------
    protected override bool ValidateImplementation(InteractableBehaviour interactable, HashSet<GameEntity> targetEntities)
    {
        return !GameplayHelper.HasMewGameFlag(MewGameFlags.NoUpgrades);
    }
}
