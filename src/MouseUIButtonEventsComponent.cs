/*
 * Shares one set of button mouse-event relays through a unique GUI component.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[GUI]
[Unique]
public class UIButtonMouseEventsComponent : IComponent
{
    public UIButtonMouseEventRelays value;
}
/// <summary>
/// Each relay is built inline, so a new holder is ready for subscribers.
/// </summary>
public class UIButtonMouseEventRelays
{
    public Relay<UIButton> preSelection = new Relay<UIButton>();
    public Relay<UIButton> pointerEnter = new Relay<UIButton>();
    public Relay<UIButton> pointerExit = new Relay<UIButton>();
}
