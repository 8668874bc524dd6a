/*
 * When played, restores healValue mana to the attack's source, and does nothing if there is no
 * source.
 */
using UnityEngine;

public class ManaHealEffect : EffectConfigBase, IPlayableEffect
{
    public int healValue;
    /// <summary>
    /// A note built from Constants.ManaPerManaCrystal; healValue counts mana, not crystals.
    /// </summary>
    string ManaCrystalInfo = $"Note that each mana crystal corresponds to {Constants.ManaPerManaCrystal} mana." ;

    // MARK: IPlayableEffect functions

    public void Play(AttackEventInfo attackEventInfo)
    {
        if (attackEventInfo.source != null)
        {
            RestoreMana(attackEventInfo.source);
        }
    }

    private void RestoreMana(GameEntity e)
    {
        CombatHelper.GainManaOnUnit(e, healValue);
    }
}
