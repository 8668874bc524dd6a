/*
 * Unique fieldless Game flag exposed as one context-wide boolean.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class EquipmentUpgradeShopInteractableComponent : IComponent { }
