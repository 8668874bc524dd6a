/*
 * On each Execute, shows the GUIBase message prompt with each MessagePrompt entity's content, then
 * marks that entity destroyed so each request is shown only once.
 */
using Entitas;
using Gardaro;

public class MessageSplash : IExecuteSystem
{
    readonly IGroup<GUIEntity> entities;
    
    public MessageSplash(Contexts contexts)
    {
        entities = contexts.gUI.GetGroup(GUIMatcher.MessagePrompt);
    }
    
    public void Execute()
    {
        foreach (GUIEntity e in entities)
        {
            SingletonMonoBehaviour<GUIBase>.Instance.ShowMessagePrompt(e.messagePrompt.MessageContent);
            e.isDestroyed = true;
        }
    }
}
