/*
 * Fills the quest title, the quest type text and an optional icon from the cached display data.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class QuestTitlePanel : UIPanelDynamicData<QuestTitleInfo>
{
    public TextMeshProUGUI questTitleText;
    public TextMeshProUGUI questTypeText;
    public Image displayIcon;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        GetLinkedEntity().AddQuestTitlePanel(this);
    }

    protected override void OnDisplayDataSet()
    {
        questTitleText.text = cachedDisplayData.questTitle;
        questTypeText.text = cachedDisplayData.questType;

        // The bool cast uses Unity's object test, so a missing or destroyed sprite hides the icon.
        if ((bool) cachedDisplayData.displayIcon)
        {
            displayIcon.gameObject.SetActive(true);
            displayIcon.sprite = cachedDisplayData.displayIcon;
        }
        else
        {
            displayIcon.gameObject.SetActive(false);
        }
    }
}
