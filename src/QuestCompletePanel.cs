/*
 * Quest-complete panel that counts its gold and experience rewards up from zero over one second
 * each time it is shown.
 */
using DG.Tweening;
using TMPro;

public class QuestCompletePanel : UIPanelDynamicData<QuestCompleteInfo>
{
    public TextMeshProUGUI goldValue;
    public TextMeshProUGUI expValue;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        GetLinkedEntity().AddQuestCompletePanel(this);
    }

    public override void Show(QuestCompleteInfo displayData, System.Action completionCallback = null)
    {
        base.Show(displayData, completionCallback);

        RollTextValue(goldValue, cachedDisplayData.goldReward);
        RollTextValue(expValue, cachedDisplayData.expReward);
    }

    private void RollTextValue(TextMeshProUGUI targetText, int target)
    {
        float duration = 1f;
        int currValue = 0;
        // Tweens a local integer. OnUpdate writes each intermediate value, and OnComplete writes
        // the exact target. For a target of 250, the text climbs from "0" to "250".
        DOTween.To(() => currValue, x => currValue = x, target, duration).OnUpdate(() =>
        {
            targetText.text = currValue.ToString();
        })
        .OnComplete(()=>
        {
            targetText.text = target.ToString();
        });
    }

    protected override void OnDisplayDataSet()
    {
        if (cachedDisplayData != null)
        {
            // Zeroes both texts when new data arrives, so the roll starts from "0".
            goldValue.text = "0";
            expValue.text = "0";
        }
    }
}
