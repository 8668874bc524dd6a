/*
 * Root view feature that adds the camera systems as one group.
 */
using Entitas;

public class ViewSystems : Feature
{
    public ViewSystems(Contexts contexts)
    {
        this.Add(new CameraSystems(contexts));
    }
}
