/*
 * Panel that registers itself on its GUI entity when linked.
 */
using Entitas;
using ProjectStar;
using ProjectStar.Audio;
using ProjectStar.Data;
using TMPro;
using UnityEngine;

public class ChestTitlePanel : UIPanelDynamicData<ChestTitleInfo>
{
    public TextMeshProUGUI chestTitle;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);

        entity.AddChestTitlePanel(this);
    }


    /// <summary>
    /// Runs once display data is set and copies the chest title into the text field.
    /// </summary>
    protected override void OnDisplayDataSet()
    {
        chestTitle.text = cachedDisplayData.chestTitle;
    }
}
