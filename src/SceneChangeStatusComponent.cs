/*
 * Unique scene-change status; the Event attribute makes Entitas generate change listeners on the
 * owning entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
[Event(EventTarget.Self)] 
public class SceneChangeStatusComponent : IComponent
{
    public SceneChangeStatus status;
}
