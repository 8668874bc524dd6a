/// <summary>
/// Spell upgrade cell that refuses confirmation when the next level's cost cannot be afforded or
/// the level is already maxed; with no cached spell it allows confirmation.
/// </summary>
public class MagicUpgradeGridCell : MagicGridCell {
    protected override bool CanSelectConfirm(int playerIndex, bool isMouseInput) {
        if (this.cachedSpell != null) {
            if (!this.cachedSpell.CanAffordUpgradeAtLevel(this.cachedSpell.level.currValue + 1)) return false;
            if (this.cachedSpell.level.valueIsMaxed) return false;
        }
        
        return true;
    }
}
