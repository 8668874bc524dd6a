/*
 * Equip and unequip command components, each naming a player ID and a target Equipment.
 */
using Entitas;

[Game]
public class EquipItemCommand : IComponent {
    public int playerID;
    public Equipment targetEquipment;
}

[Game]
public class UnequipItemCommand : IComponent {
    public int playerID;
    public Equipment targetEquipment;
}
