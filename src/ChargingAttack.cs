/*
 * Fieldless Game flag component declared without the usual Component suffix.
 */
using Entitas;
[Game]
public class ChargingAttack : IComponent
{
}
