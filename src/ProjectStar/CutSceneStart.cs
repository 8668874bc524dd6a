/*
 * Starts the configured letterbox intro screen effect and finishes at once; the effect's
 * completion callback is empty.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - CutScene")]
	public class CutSceneStart : FsmStateAction
	{
		public override void OnEnter()
		{
			ScreenEffectBase effect = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.letterBoxIntro;
			Contexts.sharedInstance.game.CreateScreenEffectEntity(effect.name, () =>
			{
			});
			Finish();
		}
	}
}
