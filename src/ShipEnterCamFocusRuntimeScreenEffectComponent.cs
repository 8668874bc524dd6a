/*
 * Unique Game component holding one GenericCamFocus screen effect per context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[Game, Unique]
public class ShipEnterCamFocusRuntimeScreenEffectComponent : IComponent
{
	public GenericCamFocus ScreenEffect;
}
