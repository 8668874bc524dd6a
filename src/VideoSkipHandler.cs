/*
 * Lets a player skip a video playing on the main camera by holding an input action, and shows the
 * hold progress in the player prompt HUD. Initialize hooks the camera's VideoPlayer events. When
 * playback starts, the handler pushes the System input state and subscribes per-player Rewired
 * callbacks. When playback ends or is skipped, it hides the prompt, pops that state and
 * unsubscribes. Held frames fill timeHeld toward the configured hold duration, a release drains it
 * back with a tween, and a full hold fades the audio and the screen to white before the video is
 * stopped.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Entitas;
using UnityEngine;
using UnityEngine.Video;
using Rewired;
using Application = UnityEngine.Application;

public class VideoSkipHandler : IInitializeSystem, ITearDownSystem
{
	/// <summary>
	/// Seconds of unscaled time the skip action has been held; it is zeroed on video start and
	/// after a skip, and the release tween drains it to zero.
	/// </summary>
	private float timeHeld;
	/// <summary>
	/// Seconds used for the audio fade and the white overlay fade, and also the least remaining
	/// playback a skip needs before the overlay fade starts.
	/// </summary>
	private float fadeDuration = 2.0f;

	public VideoSkipHandler(Contexts contexts)
	{
	}


	public void Initialize()
	{
		// Needs the view context's camera root to be set when this runs; TearDown checks for it
		// first.
		var cameraRoot = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
		var videoPlayer = cameraRoot.GetComponent<VideoPlayer>();

		if (videoPlayer)
		{
			videoPlayer.started   += OnVideoPlayerStarted;
			videoPlayer.loopPointReached += OnVideoPlayerEnded;
		}
	}
	

	public void TearDown()
	{
		if (Contexts.sharedInstance.view.hasCameraRoot && Contexts.sharedInstance.view.cameraRoot.value != null)
		{
			var cameraRoot = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
			var videoPlayer = cameraRoot.GetComponent<VideoPlayer>();

			if (videoPlayer)
			{
				videoPlayer.started   -= OnVideoPlayerStarted;
				videoPlayer.loopPointReached -= OnVideoPlayerEnded;
			}
		}
	}
	

	void OnVideoPlayerStarted(VideoPlayer source)
	{
		// Restores full volume, which an earlier skip may have faded to zero on the same audio
		// source.
		var targetAudioSouce = source.GetTargetAudioSource(0);
		if (targetAudioSouce != null) targetAudioSouce.volume = 1;
		timeHeld = 0;
		Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.SkipVideo, 0);

		// Pushed here and popped in OnVideoPlayerEnded, so each start must be matched by one end
		// call to keep the input state stack balanced.
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.System);
		SubscribeToSkipVideoInput();
	}


	void OnVideoPlayerEnded(VideoPlayer source)
	{
		Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();
		Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		UnsubscribeToSkipVideoInput();
	}


	#region Input

	private void SubscribeToSkipVideoInput()
	{
		for (var i = 0; i < ReInput.players.playerCount; ++i)
		{
			var player = ReInput.players.GetPlayer(i);
			// ButtonPressed fires on every Update while a button stays down, so OnInputUpdate runs
			// once per held frame and accumulates time.
			player.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonPressed);
			player.AddInputEventDelegate(OnInputJustReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
		}
	}

	private void UnsubscribeToSkipVideoInput()
	{
		for (var i = 0; i < ReInput.players.playerCount; ++i)
		{
			var player = ReInput.players.GetPlayer(i);
			player.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonPressed);
			player.RemoveInputEventDelegate(OnInputJustReleased, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
		}
	}


	private void OnInputUpdate(InputActionEventData data)
	{
		int actionId = (int)data.actionId;

		// Only action id 73 drives the skip; any other pressed action still reaches the legend
		// refresh below.
		if (actionId == 73)
		{
			// Holding again cancels a running release decay so it does not pull timeHeld down
			// while it is being filled.
			DOTween.Kill("VideoSkipDecayTween");

			var totalDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.skipVideoHoldButtonDuration;
			timeHeld += Time.unscaledDeltaTime;
			// Progress as a fraction: with a 2 s hold duration and 0.5 s held, t is 0.25, and it
			// reaches 1 after 2 s of held frames.
			var t = timeHeld / totalDuration;
			Contexts.sharedInstance.gUI.playerPromptHUD.value.UpdatePlayerPromptHold(t);

			if (t >= 1.0f)
			{
				SkipVideo();
				timeHeld = 0;
			}
		}

		var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).GetEntities();
		foreach (var player in players)
		{
			UIButtonLegendInputUpdatedHandler.RefreshUIButtonLegendHelper(player.playerId.value);
		}
	}

	private void OnInputJustReleased(InputActionEventData data)
	{
		int actionId = (int)data.actionId;

		if (actionId == 73)
		{
			var totalDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.skipVideoHoldButtonDuration;
			var startValue = timeHeld;

			DOTween.Kill("VideoSkipDecayTween");

			// Tweens timeHeld to zero over startValue seconds, so it drains at one second per
			// second: 0.6 s held empties in 0.6 s, redrawing the prompt bar on each step.
			DOTween
				.To(() => timeHeld, x => timeHeld = x, 0, startValue)
				.OnUpdate(() =>
				{
					var t = timeHeld / totalDuration;
					Contexts.sharedInstance.gUI.playerPromptHUD.value.UpdatePlayerPromptHold(t);
				})
				.SetId("VideoSkipDecayTween");
		}
	}

	private void SkipVideo()
	{
		// Unsubscribing first stops later held frames from calling SkipVideo again.
		UnsubscribeToSkipVideoInput();
		Contexts.sharedInstance.gUI.playerPromptHUD.value.HidePlayerPrompt();

		var cameraRoot = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
		var videoPlayer = cameraRoot.GetComponent<VideoPlayer>();

		// Immediately fade out the audio, as it takes a sec for the video effect to materialize
		if (videoPlayer)
		{
			var targetAudioSouce = videoPlayer.GetTargetAudioSource(0);
			if (targetAudioSouce != null)  targetAudioSouce.DOFade(0, fadeDuration);
		}

		//If the video is about to end anyway, the fade would outlast it, so let's just ignore this
		if ( !CanSkipVideo() ) return;

		FadeOverlayToWhite(KillVideoHandler);
	}


	private bool CanSkipVideo()
	{
		var cameraRoot  = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
		var videoPlayer = cameraRoot.GetComponent<VideoPlayer>();

		// For a 30 s video at 29 s, 1 s remains, which is not above a 2 s fade, so no overlay fade
		// starts and the video runs to its end, where loopPointReached calls OnVideoPlayerEnded.
		return videoPlayer.length - videoPlayer.time > fadeDuration;
	}


	private void FadeOverlayToWhite(System.Action completeCallback)
	{
		Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent(out ScreenEffectCanvasBehaviour screenEffectCanvasBehaviour);

		if (screenEffectCanvasBehaviour)
		{
			// KillVideoHandler arrives as the callback, so the video stops only once the overlay
			// fade completes; without the canvas behaviour nothing stops it here.
			screenEffectCanvasBehaviour.FadeOverlayFromCurrent(Color.white, fadeDuration, 1f, completeCallback);
		}
	}


	private void KillVideoHandler()
	{
		var cameraRoot  = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
		var videoPlayer = cameraRoot.GetComponent<VideoPlayer>();

		if (videoPlayer)
		{
			videoPlayer.Stop();
		}

		//Hide everything
		if (Contexts.sharedInstance.game.hasActiveScreenEffectPlayer)
		{
			Contexts.sharedInstance.game.activeScreenEffectPlayer.value.KillSequence();
		}
		
		// Called directly, so a stopped video gets the same cleanup as one that reached its end:
		// the prompt is hidden, the input state is popped and the callbacks are removed.
		OnVideoPlayerEnded(videoPlayer);
		
		if ( Contexts.sharedInstance.gUI.hasVideoSubtitles )
		{
			Contexts.sharedInstance.gUI.videoSubtitles.value.ShutdownSubtitles(true);
		}
	}

	#endregion
}
