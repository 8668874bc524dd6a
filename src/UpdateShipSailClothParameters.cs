/*
 * Scales each player ship's sail cloth random acceleration with speed by the factor 1 + moveSpeed
 * × shipSailClothMovespeedMultiplier × maxMoveSpeedReciprocal; at max speed with multiplier 2, the
 * default values triple.
 */
using Entitas;

public class UpdateShipSailClothParameters : IExecuteSystem
{
    private IGroup<GameEntity> entities;
    private PlayerConfig config;

    public UpdateShipSailClothParameters(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerShip, GameMatcher.ShipSailInfo));
        config = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var info = entity.shipSailInfo;
            var defaultClothValues = info.defaultClothValues;

            info.cloth.randomAcceleration = defaultClothValues *
                                            (1 + entity.moveSpeed.value * config.shipSailClothMovespeedMultiplier *
                                                info.maxMoveSpeedReciprocal);
        }
    }
}
