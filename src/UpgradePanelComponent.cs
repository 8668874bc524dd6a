/*
 * Holds an UpgradePanel, indexed so each panel type maps to one entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
public class UpgradePanelComponent : IComponent {
    public UpgradePanel value;
    [PrimaryEntityIndex]
    public UpgradePanel.UpgradePanelType upgradePanelType;
}
