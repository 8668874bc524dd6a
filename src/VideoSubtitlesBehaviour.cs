/*
 * Plays timed, localized subtitle lines on one text field by building a DOTween sequence that
 * fades each line in, holds it and fades it out. The sequence and fades share a tween id, so a new
 * play or a shutdown cancels everything in progress.
 */
using DG.Tweening;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

public class VideoSubtitlesBehaviour : EntitasMono<GUIEntity, GUIContext>
{
	public TextMeshProUGUI textContent;

	private VideoSubtitlesData subtitlesDataCache;

	protected override void Link(GUIEntity entity)
	{
		entity.ReplaceVideoSubtitles(this);
	}

	public void PlaySubtitles(VideoSubtitlesData subtitlesData)
	{
		subtitlesDataCache = subtitlesData;
		float subtitlePresetDuration = 0.4f;
		// Killing both the text tweens and the sequence by id cancels any run in progress before a
		// new one starts.
		textContent.DOKill();
		DOTween.Kill("VideoSubtitlesTween");
		textContent.alpha = 0f;
		Sequence sequence = DOTween.Sequence();
		sequence.SetId("VideoSubtitlesTween");
		// Each entry takes preShowDelay + 0.4 + displayDuration + 0.4 seconds: a 1 second delay
		// and 2 second display use 3.8 seconds.
		foreach (VideoSubtitlesData.SubtitleInfo entry in subtitlesDataCache.contentTable)
		{
			sequence.AppendInterval(entry.preShowDelay);
			sequence.Append(textContent.DOFade(1f, subtitlePresetDuration).OnStart(delegate
			{
				// Text is set when the fade-in starts, so each line appears only as it becomes
				// visible.
				textContent.text = LocalizationTools.TranslateOrDefault(entry.translateTerm, entry.content);
			}));
			sequence.AppendInterval(entry.displayDuration);
			sequence.Append(textContent.DOFade(0f, subtitlePresetDuration).OnComplete(delegate
			{
				textContent.text = LocalizationTools.TranslateOrDefault(entry.translateTerm, entry.content);
			}));
		}
	}

	public void ShutdownSubtitles(bool playAnim = true)
	{
		textContent.DOKill();
		DOTween.Kill("VideoSubtitlesTween");
		if (playAnim)
		{
			textContent.DOFade(0f, 0.5f);
		}
		else
		{
			textContent.alpha = 0f;
		}
		subtitlesDataCache = null;
	}
}
