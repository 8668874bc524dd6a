/*
 * Links a PlayerHealthHUD to a GUI entity; several entities may each hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class PlayerHealthHUDComponent : IComponent
{
    public PlayerHealthHUD value;
}
