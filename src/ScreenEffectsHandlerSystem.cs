/*
 * ScreenEffectsHandlerSystem sets things up once in Initialize: it spawns the screen effect
 * canvas, links it to a new GUI entity, and creates a game entity holding an instantiated
 * ship-enter camera effect. Each frame it starts every pending screen effect or effect sequence on
 * the game entities and marks those request entities destroyed in the same frame. A plain effect
 * plays with a callback that resets it when AutoReset is set and then calls the requester's
 * callback. A sequence player becomes the game context's active screen effect player before it
 * starts.
 */
using UnityEngine;
using Entitas;
using Entitas.Unity;
using Gardaro;
using ProjectStar;

public class ScreenEffectsHandlerSystem : IInitializeSystem, IExecuteSystem {
	private GUIContext GUIContextRef;
	private IGroup<GameEntity> entities;
	private Contexts contextsRef;
	private GameObject screenEffectCanvasGO;

	public ScreenEffectsHandlerSystem(Contexts contexts) {
		contextsRef = contexts;
		GUIContextRef = contexts.gUI;

		entities = contexts.game.GetGroup(GameMatcher
			.AnyOf(GameMatcher.ScreenEffectPlayer, GameMatcher.ScreenEffect));
	}
	
	public void Initialize() {
		// Create Screen Effect Canvas
		screenEffectCanvasGO = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("ScreenEffectCanvas", true, true);
		GUIEntity screenEffectCanvas = GUIContextRef.CreateEntity();
		screenEffectCanvas.isScreenEffectCanvas = true;
		screenEffectCanvas.AddCanvas(screenEffectCanvasGO.GetComponent<Canvas>());
		
		// Linking ties the canvas GameObject to its GUI entity so it can be resolved back through
		// the entity link.
		screenEffectCanvasGO.Link(screenEffectCanvas);
		
		// Create Ship Enter Effect (Will exist all game)
		GenericCamFocus shipEnterEffectGO = Object.Instantiate<GenericCamFocus>(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.enterShipCamEffect);

		var shipCamEffect = Contexts.sharedInstance.game.CreateEntity();
		shipCamEffect.ReplaceShipEnterCamFocusRuntimeScreenEffect(shipEnterEffectGO);
	}

	public void Execute() {
		foreach (GameEntity entity in entities) {
			if(entity.hasScreenEffect)	{
				// The effect and callback are copied into locals so the completion lambda does not
				// read the entity, which is destroyed right after Play is called.
				var screenEffectBaseCache = entity.screenEffect.effect;
				var callbackCache = entity.screenEffect.completeCallback;
				entity.screenEffect.effect.Play(()=> {
					if(screenEffectBaseCache.AutoReset){
						screenEffectBaseCache.ResetEffect();
					}
					callbackCache?.Invoke();
				});
				entity.isDestroyed = true;
			}

			if(entity.hasScreenEffectPlayer)	{
				Contexts.sharedInstance.game.ReplaceActiveScreenEffectPlayer(entity.screenEffectPlayer.player);
				entity.screenEffectPlayer.player.StartSequence(entity.screenEffectPlayer.paramCompletionCallbacks, entity.screenEffectPlayer.completeCallback, entity.screenEffectPlayer.preStartEffect);
				entity.isDestroyed = true;
			}
		}
	}
}
