/*
 * Starts the assigned QuestBehaviour and sends onSuccess or onFailure depending on what StartQuest
 * returns.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using ProjectStar;
using Gardaro;

[ActionCategory("Custom - Quests")]
public class QuestStart : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    [RequiredField]
    public QuestBehaviour quest;

    [Readonly, UIHint(UIHint.Variable)]
    public QuestData questData;

    public FsmEvent onSuccess;
    public FsmEvent onFailure;

    public override void OnEnter()
    {
        // Finish is not called here, so leaving the state depends on the event that is sent.
        if (quest.StartQuest())
        {
            Fsm.Event(onSuccess);
        }
        else
        {
            Fsm.Event(onFailure);
        }
    }

    public override string ErrorCheck()
    {
        if (quest == null)
        {
            return "Quest cannot be unassigned!";
        }
        return "";
    }
}
