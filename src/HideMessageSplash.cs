/*
 * On each Execute, closes the GUIBase message prompt for every HideMessagePrompt entity, then
 * marks that entity destroyed so each request is handled once.
 */
using Entitas;
using Gardaro;

public class HideMessageSplash : IExecuteSystem
{
    readonly IGroup<GUIEntity> entities;

    public HideMessageSplash(Contexts contexts)
    {
        entities = contexts.gUI.GetGroup(GUIMatcher.HideMessagePrompt);
    }

    public void Execute()
    {
        foreach (GUIEntity e in entities)
        {
            SingletonMonoBehaviour<GUIBase>.Instance.CloseMessagePrompt();
            e.isDestroyed = true;
        }
    }
}
