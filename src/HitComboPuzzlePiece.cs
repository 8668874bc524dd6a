/*
 * Drives the look and hit state of a puzzle piece in three modes: valid (tint and enable hits),
 * disabled (grey tint, then disabled sprites, with collider and destructibility off) and reset
 * (flash the mistake color, then restore). Awake snapshots each renderer's sprite and color, and
 * the reset paths restore them by index. Each Show method first kills tweens tagged with this
 * instance's ID, so a newer state change cancels an older sequence and its pending callback.
 * Linking tags the entity with the piece ID and an interacted count of zero.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HitComboPuzzlePiece : DestructibleBehaviour, IPuzzlePiece
{
	[Header("[ Hit Combo Puzzle Specifics ]")]
	public PuzzlePieceID puzzlePieceID = default;
	public List<SpriteRenderer> visualTable = new();
	public List<Sprite> disabledSpriteTable = new();
	public Color validTintColor = Color.green;
	public Color mistakeTintColor = Color.red;
	public Color disabledTintColor = Color.grey;
	public float tintDuration = 0.4f;

	/// <summary>
	/// Both lists are filled from visualTable in Awake, so they line up with it index for index
	/// only if visualTable is not changed afterwards.
	/// </summary>
	private List<Sprite> initialSpriteTable = new();
	private List<Color> initialVisualColorTable = new();


	private void Awake()
	{
		initialSpriteTable.Clear();
		initialVisualColorTable.Clear();
		foreach (var r in visualTable)
		{
			initialSpriteTable.Add(r.sprite);
			initialVisualColorTable.Add(r.color);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// this is only to handle the cases where since there are multiple triggering targets, our puzzle piece might get incorrectly re-enabled by the other player's state change even though there's
		// still another player on the colliders
		// IE we have multiple puzzle pieces (interactables) occupying the same space, we wouldn't know anything about it
		if (!PuzzleHelper.IsPuzzlePieceStillValidAnswer(puzzlePieceID))
		{
			ShowDisabled(playAnim: false, null);
		}
	}

	protected override void Link(GameEntity entity)
	{
		base.Link(entity);
		entity.AddPuzzlePieceID(puzzlePieceID);
		entity.AddPuzzlePieceInteractedCount(0);
	}


	public void ShowValid(Action callback)
	{
		// Kills any earlier Show sequence under this ID, including its appended callback, before a
		// new one starts.
		DG.Tweening.DOTween.Kill(GetInstanceID(), false);

		var seq = DOTween.Sequence();
		seq.SetId(GetInstanceID());
		foreach (var r in visualTable)
		{
			// Per-renderer kill also stops tweens outside the sequence ID, such as the restore
			// half of a ShowReset flash.
			r.DOKill();
			seq.Join(r.DOColor(validTintColor, duration: tintDuration));
		}
		// Join runs all tints in parallel, so the callback fires after about one tintDuration (0.4
		// s by default), whatever the renderer count.
		seq.OnComplete(() => callback?.Invoke());

		// Destructibility and the collider switch on at once, not when the tint finishes.
		GetLinkedEntity().isDestructible = true;
		coll.enabled = true;
	}

	public void ShowDisabled(bool playAnim, Action callback)
	{
		DG.Tweening.DOTween.Kill(GetInstanceID(), false);

		if (playAnim)
		{
			Sequence seq = DOTween.Sequence();
			seq.SetId(GetInstanceID());
			for (int i = 0; i < visualTable.Count; i++)
			{
				var r = visualTable[i];
				r.DOKill();
				seq.Join(r.DOColor(disabledTintColor, duration: tintDuration));
			}
				seq.AppendCallback(() =>
				{
					// Once the grey tint ends, colors snap back to their snapshot and the disabled
					// sprites are swapped in, so the grey is only transient.
					ResetVisualsImmediate(showDisabledSprite: true, callback);
				});
		}
		else
		{
			ResetVisualsImmediate(showDisabledSprite: true, callback);
		}

		GetLinkedEntity().isDestructible = false;
		coll.enabled = false;
	}

	public void ShowReset(bool playAnim, Action callback)
	{
		DG.Tweening.DOTween.Kill(GetInstanceID(), false);

		if (playAnim)
		{
			Sequence seq = DOTween.Sequence();
			seq.SetId(GetInstanceID());
			for (int i = 0; i < visualTable.Count; i++)
			{
				var visual = visualTable[i];
				visual.DOKill();
				var initialColor = initialVisualColorTable[i];
				if (i < initialSpriteTable.Count)
				{
					visual.sprite = initialSpriteTable[i];
				}

				// Append runs the renderers one after another: each turns the mistake color, then
				// a separate restore tween returns it to its initial color. With 3 renderers at
				// 0.4 s, the callback fires at 1.2 s while the last restore is still running.
				seq.Append(visual.DOColor(mistakeTintColor, duration: tintDuration)
					.OnComplete(
						() => visual.DOColor(initialColor, duration: tintDuration)));
			}

			seq.AppendCallback(() =>
			{
				callback?.Invoke();
			});
		}
		else
		{
			ResetVisualsImmediate(showDisabledSprite: false, callback);
		}

		GetLinkedEntity().isDestructible = true;
		coll.enabled = true;
	}

	private void ResetVisualsImmediate(bool showDisabledSprite, Action callback)
	{
		for (int i = 0; i < visualTable.Count; i++)
		{
			var visual = visualTable[i];
			// Colors always return to their snapshot. Sprites change only where a matching entry
			// exists, so a shorter disabledSpriteTable leaves later renderers on their current
			// sprite.
			visual.color = initialVisualColorTable[i];
			if (showDisabledSprite)
			{
				if (i < disabledSpriteTable.Count)
				{
					visual.sprite = disabledSpriteTable[i];
				}
			}
			else if (i < initialSpriteTable.Count)
			{
				visual.sprite = initialSpriteTable[i];
			}
		}
		// Here the callback runs at once. In the animated disable path it runs only when the
		// sequence ends.
		callback?.Invoke();
	}
}
