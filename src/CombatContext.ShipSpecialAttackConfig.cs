/*
 * Treats the ShipSpecialAttackConfig component as a context-wide singleton: its holder entity is
 * found through a matcher group, Set creates a new entity for it and refuses a second one, Replace
 * updates the existing holder or falls back to Set, and Remove destroys the holder.
 */
using Entitas;
using Entitas.Unity;

public sealed partial class CombatContext
{
    public CombatEntity shipSpecialAttackConfigEntity => GetGroup(CombatMatcher.ShipSpecialAttackConfig).GetSingleEntity();public ShipSpecialAttackConfigComponent shipSpecialAttackConfig => shipSpecialAttackConfigEntity.shipSpecialAttackConfig;public bool hasShipSpecialAttackConfig => shipSpecialAttackConfigEntity != null;public CombatEntity SetShipSpecialAttackConfig(ShipCannonAttackConfig newValue) {
            if (hasShipSpecialAttackConfig) {
                throw new EntitasException("Could not set ShipSpecialAttackConfig!\n" + this + " already has an entity with ShipSpecialAttackConfigComponent!",
                    "You should check if the context already has a shipSpecialAttackConfigEntity before setting it or use context.ReplaceShipSpecialAttackConfig().");
            }
            var entity = CreateEntity();
            entity.AddShipSpecialAttackConfig(newValue);
            return entity;
        }public void ReplaceShipSpecialAttackConfig(ShipCannonAttackConfig newValue) {
            var entity = shipSpecialAttackConfigEntity;
            // With no holder yet, Replace creates one through Set, so callers can use it whether
            // or not the config exists.
            if (entity == null) {
                entity = SetShipSpecialAttackConfig(newValue);
            } else {
                entity.ReplaceShipSpecialAttackConfig(newValue);
            }
        }public void RemoveShipSpecialAttackConfig() {
            // Destroys the whole holder entity, not just the component, and needs that entity to
            // exist.
            shipSpecialAttackConfigEntity.Destroy();
        }}
