/*
 * Periodically adds mana to every mana-holding entity while the PurreMagic flag is set and input
 * is in the world state. A countdown is reduced by frame time each frame.
 */
using UnityEngine;
using Entitas;

public class PurreMagicManaRegenerationHandler : IExecuteSystem
{
	private IGroup<GameEntity> entities;
	private InputContext inputContext;

	private MewGameSettings mewGameSettings;
	private float currInterval;

	public PurreMagicManaRegenerationHandler(Contexts contexts)
	{
		inputContext = contexts.input;
		entities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Mana));
		mewGameSettings = AddressableSingletonScriptableObject<GameConfig>.Instance.mewGameSettings;
		// Starting at zero makes the first eligible frame regenerate at once.
		currInterval = 0;
	}

    public void Execute()
    {
		if (inputContext.GetCurrentInputState() != InputState.World)
			return;

		if (!GameplayHelper.HasMewGameFlag(MewGameFlags.PurreMagic))
			return;

		var deltaTime = Time.deltaTime;
		currInterval -= deltaTime;

		if (currInterval > 0)
			return;

		// The interval is added back rather than assigned, so any overshoot shortens the next
		// wait.
		currInterval += mewGameSettings.purreMagicAutoRegenInterval;

		foreach (var player in entities)
		{
			int adjustment = mewGameSettings.purreMagicAutoRegenValue;
			// The bonus grows per hundred max mana above 100. With max 300, base 2 and bonus 1,
			// the adjustment is 2 + round((3 - 1) * 1) = 4.
			adjustment += Mathf.RoundToInt((player.mana.value.maxValue * 0.01f - 1) * mewGameSettings.purreMagicAdditionalRegenPerMaxManaCrystal);
			player.mana.value.currValue += adjustment;
		}
	}
}
