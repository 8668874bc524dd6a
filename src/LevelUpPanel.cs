/*
 * Level-up panel that registers itself on its linked GUI entity and writes "Level N!" from
 * newLevel whenever display data is set.
 */
using TMPro;
using UnityEngine;

public class LevelUpPanel : UIPanelDynamicData<LevelUpInfo> {
    public TMP_Text levelUpText;

    protected override void Link(GUIEntity entity) {
        base.Link(entity);
        GetLinkedEntity().AddLevelUpPanel(this);
    }

    protected override void OnDisplayDataSet() {
        this.levelUpText.text = $"Level {cachedDisplayData.newLevel}!";
    }

}
