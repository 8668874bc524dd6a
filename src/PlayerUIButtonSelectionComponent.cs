/*
 * Records a player's button selection, indexed by playerID, and raises events on that entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Event(EventTarget.Self)]
public class PlayerUIButtonSelectionComponent : IComponent {
    [PrimaryEntityIndex]
    public int playerID;
    public UIButton button;
    public bool isMouseInput;
}
