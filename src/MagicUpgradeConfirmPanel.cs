/*
 * Confirmation panel for spell upgrades. Show labels the preview as the spell's current level plus
 * one. After an upgrade is awarded, the award panel's canvas is raised to sorting order 99 while
 * navigation and raycasts on this panel are blocked. The callback given to ShowSpellAwardedUIPanel
 * restores the order and input, then sets the level-up event flag.
 */
using ProjectStar.Localization;
using TMPro;

public class MagicUpgradeConfirmPanel : UpgradeConfirmationPanel {
    public string levelName;
    public TextMeshProUGUI levelValue;

    public override void Show(UIButton activateBtn) {
        base.Show(activateBtn);

        if (this.previewItem is Spell spell) {
            this.previewLevel = (int)spell.level + 1;
            this.levelValue.text = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.LEVEL, this.levelName) + " " + this.previewLevel;
        }
    }

    protected override void SplashPostAwardedUIPanelHelper(int prevLevel) {
        if (this.previewItem is Spell spell) {
            var targetCanvas = Contexts.sharedInstance.gUI.equipmentAwardPanelEntity.canvas.value;
            // Captured before the override so the completion callback can restore it.
            int originalOrder = targetCanvas.sortingOrder;

            this.controllerPanel.navigationTracker.haltNavigation = true;
            this.equipmentUpgradePanelCanvasGroup.blocksRaycasts = false;
            targetCanvas.sortingOrder = 99;

            Contexts.sharedInstance.gUI.ShowSpellAwardedUIPanel(spell.spellConfig, prevLevel, this.previewLevel, () => {
                targetCanvas.sortingOrder = originalOrder;
                this.controllerPanel.navigationTracker.haltNavigation = false;
                this.equipmentUpgradePanelCanvasGroup.blocksRaycasts = true;
                Contexts.sharedInstance.gUI.isUIEquipmentUpgradeLevelUpEvent = true;
            });
        }
    }
}
