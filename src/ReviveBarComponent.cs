/*
 * Attaches a HealthBarView to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class ReviveBarComponent : IComponent
{
    public HealthBarView healthBarView;
}
