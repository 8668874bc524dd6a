/*
 * Records a player's button confirm, indexed by playerID, notifying listeners on that entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Event(EventTarget.Self)]
public class PlayerUIButtonSelectConfirmComponent : IComponent {
    [PrimaryEntityIndex]
    public int playerID;
    public UIButton button;
    public bool isMouseInput;
    public bool denied;
}
