/*
 * Integer value component generated for combat entities only.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Core
{
    [Combat]
    public class WeaponSwingNumberComponent : IComponent
    {
        public int value;
    }
}
