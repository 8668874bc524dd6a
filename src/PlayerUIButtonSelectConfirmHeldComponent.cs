/*
 * Records a held confirm per player, indexed by playerID, notifying listeners on that entity.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;
using UnityEngine;

[GUI]
[Event(EventTarget.Self)]
public class PlayerUIButtonSelectConfirmHeldComponent : IComponent {
    [PrimaryEntityIndex]
    public int playerID;
    public UIButton button;
}
