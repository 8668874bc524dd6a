/*
 * Plays a full-screen video through the main camera's VideoPlayer into a RenderTexture shown on
 * the screen-effect canvas, with optional fade-in and subtitles. Play caches the completion
 * callback and fires it from loopPointReached when the video ends. PlayComplete clears that cache,
 * hides the video UI and frees the texture memory. When waitVideoPrepareRestoreFadeOverlay is set,
 * a one-shot prepareCompleted handler fades the canvas overlay once the video is ready. Two static
 * helpers pause and resume the same player together with the game's time scale.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using UnityEngine.Video;
using DG.Tweening;
using Gardaro.Core;

public class PlayVideoScreenEffect : ScreenEffectBase
{
    /// <summary>
    /// Color and length passed to FadeOverlay by the prepare handler.
    /// </summary>
    public Color fadeOverlayRestoreInitialColor;
    public float fadeOverlayRestoreDuration;
    public bool waitVideoPrepareRestoreFadeOverlay;  //等视频开播准备完成再把闪频效果淡掉
    public bool fadeIn;
    public VideoSubtitlesData videoSubtitlesData;
    public VideoClip defaultVideoClip;
    public VideoClip targetDeviceVideoClip;
    
    /// <summary>
    /// Holds Play's callback until the video ends; PlayComplete nulls it, so a later end event
    /// invokes nothing.
    /// </summary>
    Action completionCallbackCache = null;
    
    /// <summary>
    /// Kept between plays and reused; PlayComplete releases its GPU memory but keeps the object.
    /// </summary>
    private RenderTexture videoRT;

    public override void Play(System.Action completionCallback)
    {
        // Without a camera root or a VideoPlayer, Play returns before showing anything, and the
        // cached callback is left unchanged.
        if (Contexts.sharedInstance.view.hasCameraRoot == false)
        {
            return;
        }
        VideoPlayer videoPlayer = Contexts.sharedInstance.view.cameraRoot.value.mainCam.GetComponent<VideoPlayer>();
        if (videoPlayer == null)
        {
            return;
        }
        Contexts.sharedInstance.view.cameraRoot.value.gameObject.SetActive(true);
        
        var screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
        screenEffectCanvas.screenEffectVideoRoot.gameObject.SetActive(true);
        screenEffectCanvas.screenEffectVideo.gameObject.SetActive(true);
        
        //屏幕尺寸过大会发生遮挡或者视频模糊
        if (videoRT != null)
        {
            videoRT.Release();
        }

        if (videoRT == null)
        {
            // Created only once; later plays reuse the same object.
            videoRT = new RenderTexture(Screen.width,Screen.height , 0,RenderTextureFormat.Default);
        }

        // The size is reapplied on every play after the release above, so the texture follows the
        // current screen: 1920x1080, then 2560x1440 after a resize.
        videoRT.width = Screen.width;
        videoRT.height = Screen.height;
        videoRT.Create();
        
        screenEffectCanvas.screenEffectVideo.texture = videoRT;
        videoPlayer.targetTexture = videoRT;
        
        videoPlayer.clip = GetTargetVideoClip();
        videoPlayer.Play();

        {
            completionCallbackCache = completionCallback;
            // Removing before adding keeps a single subscription even when Play runs again before
            // the video ends.
            videoPlayer.loopPointReached -= OnVideoPlayerLoopPointReached;
            videoPlayer.loopPointReached += OnVideoPlayerLoopPointReached;
        }

        var image = screenEffectCanvas.screenEffectVideo;
        if( image != null)
        {
            if (fadeIn)
            {
                // Tweens already on the image are killed first, so an earlier fade can't override
                // the alpha set here.
                image.DOKill();
                image.SetAlpha(0);
                // Fades from transparent to opaque over 0.5 seconds.
                image.DOFade(1,0.5f);
            }
            else
            {
                image.DOKill();
                image.SetAlpha(1);
            }
        }

        if (videoSubtitlesData != null && Contexts.sharedInstance.gUI.hasVideoSubtitles)
        {
            Contexts.sharedInstance.gUI.videoSubtitles.value.PlaySubtitles(videoSubtitlesData);
        }
        else if (Contexts.sharedInstance.gUI.hasVideoSubtitles)
        {
            // Without subtitle data, any subtitles still showing from an earlier video are shut
            // down.
            Contexts.sharedInstance.gUI.videoSubtitles.value.ShutdownSubtitles();
        }
        
        if (waitVideoPrepareRestoreFadeOverlay)
        {
            // Added without a prior removal, unlike loopPointReached; the handler removes itself
            // when it runs.
            videoPlayer.prepareCompleted += OnVideoPlayerPrepareCompleted;
        }
    }
    public VideoClip GetTargetVideoClip()
    {
        // A device-specific clip wins whenever one is assigned.
        return targetDeviceVideoClip != null ? targetDeviceVideoClip : defaultVideoClip;
    }
    void OnVideoPlayerPrepareCompleted(VideoPlayer source)
    {
        // Unsubscribes first, so the fade runs once per Play.
        source.prepareCompleted -= OnVideoPlayerPrepareCompleted;
        
        if (waitVideoPrepareRestoreFadeOverlay)
        {
            ScreenEffectCanvasBehaviour behaviour;
            Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.TryGetComponent<ScreenEffectCanvasBehaviour>(out behaviour);
            if (behaviour)
            {
                behaviour.FadeOverlay(fadeOverlayRestoreInitialColor,fadeOverlayRestoreDuration,1,0, null,0.8f);
            }
        }
    }

    public override float GetDuration()
    {
        VideoClip clip = GetTargetVideoClip();
        if (clip == null)
        {
            return 0;
        }
        else
        {
            // VideoClip.length is a double in seconds, so a 12.5-second clip makes the step wait
            // 12.5.
            return (float)clip.length;
        }
    }

    public override void PlayComplete()
    {
        base.PlayComplete();
        
        completionCallbackCache = null; 
        
        var screenEffectCanvas = Contexts.sharedInstance.gUI.screenEffectCanvasEntity.canvas.value.GetComponent<ScreenEffectCanvasBehaviour>();
        screenEffectCanvas.screenEffectVideoRoot.gameObject.SetActive(false);
        screenEffectCanvas.screenEffectVideo.gameObject.SetActive(false);
        if (videoRT != null)
        {
            videoRT.Release();
        }
        screenEffectCanvas.screenEffectVideo.texture = null;
        
        if (videoSubtitlesData != null && Contexts.sharedInstance.gUI.hasVideoSubtitles)
        {
            Contexts.sharedInstance.gUI.videoSubtitles.value.ShutdownSubtitles(true);
        }
    }
    
    private void OnVideoPlayerLoopPointReached(VideoPlayer vp)
    {
        // The handler removes itself, so the callback fires once per subscription.
        vp.loopPointReached -= OnVideoPlayerLoopPointReached;
        completionCallbackCache?.Invoke();
    }
    
    public static void PauseVideo()
    {
        VideoPlayer videoPlayer = Contexts.sharedInstance.view.cameraRoot.value.mainCam.GetComponent<VideoPlayer>();
        if (videoPlayer == null)
        {
            return;
        }
        
        videoPlayer.Pause();
        // Time scale goes to 0 with the video, so gameplay stops while paused. ResumeVideo sets it
        // back to 1, not to any earlier value.
        GameplayHelper.SetTimeScale(0);
    }

    public static void ResumeVideo()
    {
        VideoPlayer videoPlayer = Contexts.sharedInstance.view.cameraRoot.value.mainCam.GetComponent<VideoPlayer>();
        if (videoPlayer == null)
        {
            return;
        }

        videoPlayer.Play();
        GameplayHelper.SetTimeScale(1);
    }
}
