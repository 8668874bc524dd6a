/*
 * Keeps a stack of pooled TintData entries and writes the top entry's color to every
 * SpriteRenderer in renderers. Each effect pushes its own entry, animates it with a DOTween tween
 * or a coroutine, then pops it and returns it to the GenericPoolHandler pool. Because only the top
 * entry is shown, a newer effect hides older ones until it ends, and fade-outs head for the color
 * of the entry TryGetNext gives. Start fills the renderer list and pushes a black base entry,
 * which the effects that read stack.Peek() build on.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpriteRendererTinter : RendererTinterBase {

	/// <summary>
	/// When true, Start leaves the renderers list as set in the Inspector instead of rebuilding it.
	/// </summary>
	public bool assignRenderersInInspector;

	[SerializeField]
	private List<SpriteRenderer> weaponRenderers;
	public List<SpriteRenderer> equippedWeaponRenderers;

	[SerializeField]
	public List<SpriteRenderer> renderers = new List<SpriteRenderer>();

	private ArtPrefabReference artRef;

	private Color bodyColor;

	private Coroutine flashHitCoroutine;
	private TintData flashHitTintData;

	private Coroutine darkFlashCoroutine;
	private TintData darkFlashTintData;

	/// <summary>
	/// When true, Start overwrites every renderer color with transparent black (alpha 0) after
	/// InitColors has applied the black base tint.
	/// </summary>
	public bool setFadeIn;

	/// <summary>
	/// Only Peek().color reaches the renderers; entries below keep their colors, so they show again
	/// once the entries above are popped.
	/// </summary>
	private TintStack stack = new TintStack();

	private int colorId;

	protected override void Awake()
	{
		base.Awake();
		// Caches the shader property id once, so SetMaterialTintColor need not look up the
		// "TintColor" name on each call.
		colorId = Shader.PropertyToID("TintColor");
	}

	// Use this for initialization
	private void Start()
	{
		if (assignRenderersInInspector == false)
		{
			// Renderers must be collected before InitColors, since ApplyStackTintColor only paints
			// what is in the list.
			PopulateRenderers(true, false);
		}
		InitColors();
		
		if (setFadeIn)
		{
			Color labelColor = Color.black;
			labelColor.a = 0;
			foreach(SpriteRenderer rend in renderers)
            {
				rend.color = labelColor;
			}
		}
	}

	/// <summary>
	/// Empties the stack and pushes a single black base entry, which later effects start from and
	/// fade back to.
	/// </summary>
	public void InitColors()
	{
		while (stack.Count > 0)
		{
			stack.Pop();
		}

		ApplyTintImmediate(Color.black);
	}

	public void SequenceBody(TinterSequenceConfig config)
	{
		// Finishes earlier tweens targeted at renderers, such as pulses and other sequences, with
		// their callbacks before this entry is pushed.
		DOTween.Complete(renderers, true);
		var data = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(data);
		ApplyStackTintColor();

		bodyColor = Color.black;
		// Fades in to config.color, holds for stayDuration, then fades back to black. The entry is
		// popped only when the whole sequence completes; e.g. fadeIn 0.2, stay 0.5 and fadeOut 0.3
		// give a 1.0 second effect.
		var sequence = DOTween.Sequence();
		var tween1 = DOTween.To(
			() => data.GetCurrentColor(), color => SetColorAndRefreshDisplay(data, color), config.color, config.fadeInDuration).Blendable()
			.SetEase(config.fadeInEase);

		var tween2 = DOTween.To(
			() => data.GetCurrentColor(), color => SetColorAndRefreshDisplay(data, color), Color.black, config.fadeOutDuration).Blendable()
			.SetEase(config.fadeOutEase);

		sequence.Append(tween1);
		sequence.AppendInterval(config.stayDuration);
		sequence.Append(tween2);
		// Targeting renderers lets DOTween.Complete(renderers) and StopPulse finish or kill this
		// sequence too.
		sequence.SetTarget(renderers);
		sequence.OnComplete(() => {
			stack.Pop(data);
			ApplyStackTintColor();
			AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(data);
		});
		sequence.Play();
	}

	public void FlashDark(Color color, int numCycles, float duration)
	{
		FlashDark(Color.white, color, numCycles, duration);
	}

	public void FlashDark(Color color1, Color color2, int numCycles, float duration)
	{
		// A stopped coroutine never reaches its own cleanup, so the previous run's entry is popped
		// and pooled here before a new run starts.
		if (darkFlashCoroutine != null)
		{
			StopCoroutine(darkFlashCoroutine);
			stack.Pop(darkFlashTintData);
			AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(darkFlashTintData);
			ApplyStackTintColor();
		}

		darkFlashCoroutine = StartCoroutine(DoDarkFlash(color1, color2, numCycles, duration));
	}

	/// <summary>
	/// Each cycle has two halves. First the entry is set to color1 with the material TintColor at
	/// white; then the material TintColor is set to color2 while the entry keeps color1. Each half
	/// lasts duration, so 3 cycles of 0.1 take 0.6 seconds; numCycles 0 just pushes, pops and
	/// resets the material.
	/// </summary>
	public IEnumerator DoDarkFlash(Color color1, Color color2, int numCycles, float duration)
	{
		var wait = new WaitForSeconds(duration);

		darkFlashTintData = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(darkFlashTintData);

		for (int cycle = 0; cycle < numCycles; cycle++)
		{
			SetMaterialTintColor(Color.white);
			darkFlashTintData.SetColor(color1);
			ApplyStackTintColor();
			yield return wait;
			SetMaterialTintColor(color2);
			ApplyStackTintColor();
			yield return wait;
		}

		// Resets the material TintColor from color2 back to white.
		SetMaterialTintColor(Color.white);
		stack.Pop(darkFlashTintData);
		ApplyStackTintColor();
		AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(darkFlashTintData);
		darkFlashCoroutine = null;
	}


	/// <summary>
	/// Shares flashHitCoroutine and flashHitTintData with FlashHitOnPlayer, so starting either one
	/// cancels a running flash from the other.
	/// </summary>
	public override void FlashHit(Color color1, Color color2, int numCycles, float duration)
	{
		if (flashHitCoroutine != null)
		{
			StopCoroutine(flashHitCoroutine);
			stack.Pop(flashHitTintData);
			AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(flashHitTintData);
			ApplyStackTintColor();
		}

		flashHitCoroutine = StartCoroutine(DoFlashHit(color1, color2, numCycles, duration));
	}

	/// <summary>
	/// Each cycle shows color1 for duration, then color2 for duration, through the shared entry;
	/// e.g. 2 cycles of 0.05 last 0.2 seconds before the entry is popped.
	/// </summary>
	public IEnumerator DoFlashHit(Color color1, Color color2, int numCycles, float duration)
	{
		var wait = new WaitForSeconds(duration);

		flashHitTintData = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(flashHitTintData);

		for (int cycle = 0; cycle < numCycles; cycle++)
		{
			SetColorAndRefreshDisplay(flashHitTintData, color1);
			yield return wait;
			SetColorAndRefreshDisplay(flashHitTintData, color2);
			yield return wait;
		}

		stack.Pop(flashHitTintData);
		ApplyStackTintColor();
		AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(flashHitTintData);
		flashHitCoroutine = null;
	}

	/// <summary>
	/// Defaults the first flash color to white.
	/// </summary>
	public void FlashHitOnPlayer(Color color, int numCycles, float duration)
	{
		FlashHitOnPlayer(Color.white, color, numCycles, duration);
	}

	public void FlashHitOnPlayer(Color color1, Color color2, int numCycles, float duration)
	{
		if (flashHitCoroutine != null)
		{
			StopCoroutine(flashHitCoroutine);
			stack.Pop(flashHitTintData);
			AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(flashHitTintData);
			ApplyStackTintColor();
		}

		flashHitCoroutine = StartCoroutine(DoFlashHitOnPlayer(color1, color2, numCycles, duration));
	}
	/// <summary>
	/// Runs the same cycle as DoFlashHit; only the order of pooling and repainting at the end
	/// differs.
	/// </summary>
	public IEnumerator DoFlashHitOnPlayer(Color color1, Color color2, int numCycles, float duration)
	{
		var wait = new WaitForSeconds(duration);

		flashHitTintData = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(flashHitTintData);

		for (int cycle = 0; cycle < numCycles; cycle++)
		{

			SetColorAndRefreshDisplay(flashHitTintData, color1);
			
			yield return wait;
			SetColorAndRefreshDisplay(flashHitTintData, color2);
			
			yield return wait;
		}

		stack.Pop(flashHitTintData);
		AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(flashHitTintData);
		ApplyStackTintColor();
		flashHitCoroutine = null;
	}

	/// <summary>
	/// Pushes an entry that starts at the current top color and tweens it to tint over
	/// fadeInDuration. It then tweens the entry back toward the color of the entry TryGetNext
	/// reports for it, and pops the entry when that fade-out completes.
	/// </summary>
	private void Flash(Color tint, float fadeInDuration, float fadeOutDuration)
	{
		Color prevColor = stack.Peek().color;
		var data = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(data);
		SetColorAndRefreshDisplay(data, prevColor);
		DOTween.To(
			() => data.GetCurrentColor(), color => SetColorAndRefreshDisplay(data, color), tint, fadeInDuration)
			.OnComplete(() =>
			{
				// The fade-out target is read only now, after the fade-in, so a color change
				// underneath is picked up; if TryGetNext fails, the color from before the push is
				// used.
				if (stack.TryGetNext(data, out TintData nextData))
				{
					prevColor = nextData.color;
				}
				data.GetCurrentColor();
				var tween = DOTween.To(
					() => data.GetCurrentColor(), color => SetColorAndRefreshDisplay(data, color), prevColor, fadeOutDuration)
					.SetTarget(this)
					.OnComplete(() =>
					{
						stack.Pop(data);
						AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(data);
						ApplyStackTintColor();
					});

				// During the fade-out, each update retargets the end value to the entry TryGetNext
				// reports, over the time left. Example: a 0.15 s fade with 0.10 s elapsed leaves
				// 0.05 s; with a 0.016 s frame, the end changes and the start snaps to the current
				// value.
				tween.OnUpdate(() =>
				{
					if (stack.TryGetNext(data, out TintData nextData))
					{
						float remainingDur = tween.Duration(false) - tween.Elapsed(false);
						// Skips the retarget when less than one frame's time remains.
						if (remainingDur > Time.deltaTime)
                        {
							tween.ChangeEndValue(nextData.color, remainingDur, true);
						}
					}
				});
			});
	}

	public override void Flash(Color tint, float duration = 0.15f)
	{
		Flash(tint, duration, duration);
	}

	/// <summary>
	/// With a zero fade-in the tween reaches tint at once, so only the fade-out is seen.
	/// </summary>
	public override void FlashThenFadeOut(Color color, float duration = 0.15f)
	{
		Flash(color, 0, duration);
	}

	// NOTE: Start overwrites the renderer's color, if you want to set a proper color at the beginning, use Awake

	public void SetMaterialTintColor(Color color)
	{
		// Reads each renderer's block before setting TintColor, so that other values already in
		// the block are kept.
		foreach (var renderer in renderers)
		{
			renderer.GetPropertyBlock(matProp);
			matProp.SetColor(colorId, color);
			renderer.SetPropertyBlock(matProp);
		}
	}

	/// <summary>
	/// Paints every renderer with the top entry's color; called after each change to the stack or
	/// to an entry.
	/// </summary>
	public void ApplyStackTintColor()
	{
		foreach (var renderer in renderers)
		{
			renderer.color = stack.Peek().color;
		}
	}

	/// <summary>
	/// Changing the entry alone would not repaint, so tween setters go through this method.
	/// </summary>
	public void SetColorAndRefreshDisplay(TintData data, Color color)
	{
		data.SetColor(color);
		ApplyStackTintColor();
	}

	public void SetColor(Color color)
	{
		foreach (var renderer in renderers)
		{
			renderer.color = color;
		}
	}

	private void SetColor(List<SpriteRenderer> rendererList, Color color)
	{
		foreach (var renderer in rendererList)
		{
			renderer.color = color;
		}
	}

	/// <summary>
	/// Animates weaponRenderers on their own, starting from the top entry's color, without pushing
	/// a stack entry.
	/// </summary>
	public void PulseWeapon(Color tint, float duration, int pulseCount)
	{
		SetColor(weaponRenderers, stack.Peek().color);
		DOTween.Complete(weaponRenderers, true);

		// Turns tint into an offset from the current color; e.g. tint (1,0.5,0,1) over
		// (0.2,0.2,0.2,1) gives (0.8,0.3,-0.2,0), so alpha is left alone.
		tint -= weaponRenderers[0].color;
		Color prevColor = new Color(0, 0, 0, 0);

		// The tween animates an offset from zero, and each step adds only the change since the
		// last step to the current color. This lets Blendable tweens on the same renderers add up
		// instead of overwriting each other.
		DOTween.To(
			() => prevColor, x =>
			{
				Color diff = x - prevColor;
				prevColor = x;
				SetColor(weaponRenderers, weaponRenderers[0].color + diff);
			}, tint, duration)
			.Blendable()
			.SetLoops(pulseCount * 2, LoopType.Yoyo)
			.SetEase(Ease.InExpo)
			.SetTarget(weaponRenderers);
	}

	/// <summary>
	/// Pushes an entry that starts at the current color and pulses it by the same offset scheme as
	/// PulseWeapon; the entry is popped in OnKill, e.g. after StopPulse.
	/// </summary>
	public override void Pulse(Color tint, float duration = 2, int pulseCount = -1)
	{
		Color currColor = stack.Peek().color;
		var data = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		stack.Push(data);
		SetColorAndRefreshDisplay(data, currColor);

		DOTween.Complete(renderers, true);

		// renderers[0] is the reference color, so the list must not be empty here.
		tint -= renderers[0].color;
		Color prevColor = new Color(0, 0, 0, 0);

		DOTween.To(
			() => prevColor, x => {
				Color diff = x - prevColor;
				prevColor = x;
				SetColorAndRefreshDisplay(data, renderers[0].color + diff);
			}, tint, duration)
			.Blendable()
			.SetLoops(pulseCount * 2, LoopType.Yoyo)
			.SetEase(Ease.InExpo)
			.SetTarget(renderers)
			.OnKill(() => {
				stack.Pop(data);
				AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(data);
				ApplyStackTintColor();
			});
	}

	/// <summary>
	/// Completing first runs finite tweens to their end values; Kill then removes the remaining
	/// tweens, whose OnKill callbacks pop their entries.
	/// </summary>
	public void StopPulse()
	{
		DOTween.Complete(renderers, true);
		DOTween.Kill(renderers);
		ApplyStackTintColor();
	}

	/// <summary>
	/// targetColor records tint so that RemoveTint can find this entry later; the tween starts from
	/// the color that was on top.
	/// </summary>
	public override void ApplyTint(Color tint, float duration = 0.15f, Ease ease = Ease.Linear)
	{
		var tintData = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		tintData.color = stack.Peek().color;
		tintData.targetColor = tint;

		stack.Push(tintData);

		DOTween.To(
			() => tintData.GetCurrentColor(), color => SetColorAndRefreshDisplay(tintData, color), tint, duration);
	}

	public void ApplyTintImmediate(Color tint)
	{
		var tintData = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData>();
		tintData.color = tintData.targetColor = tint;

		stack.Push(tintData);

		ApplyStackTintColor();
	}

	/// <summary>
	/// Finds the first entry, in internal list order, whose targetColor equals tint. It fades that
	/// entry to the color of the entry TryGetNext reports, then pops and pools it; a tint with no
	/// matching entry does nothing.
	/// </summary>
	public override void RemoveTint(Color tint, float duration = 0.15f, Ease ease = Ease.Linear)
	{
		TintData selectedDataObj = null;
		TintData nextDataObj = null;

		foreach (TintData dataObj in stack.GetInternalList())
		{
			if (dataObj.targetColor == tint)
			{
				selectedDataObj = dataObj;
				stack.TryGetNext(selectedDataObj, out nextDataObj);
				break;
			}
		}

		if (selectedDataObj == null)
		{
			return;
		}

		// Clearing targetColor stops a second RemoveTint with the same tint from picking the entry
		// that is already fading out.
		selectedDataObj.targetColor = Constants.emptyColor;

		DOTween.To(
			() => selectedDataObj.GetCurrentColor(), color => SetColorAndRefreshDisplay(selectedDataObj, color), nextDataObj.color, duration)
			.OnComplete(() =>
			{
				stack.Pop(selectedDataObj);
				AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(selectedDataObj);
				ApplyStackTintColor();
			});
	}

	/// <summary>
	/// Only finishes tweens targeted at this component, such as Flash fade-outs and UpdateTint;
	/// renderer-targeted pulses and sequences are not affected.
	/// </summary>
	public void Kill()
	{
		DOTween.Complete(this, true);
	}

	/// <summary>
	/// Moves the renderers toward the top entry's color with the same offset scheme as Pulse,
	/// writing the renderers directly without touching any entry.
	/// </summary>
	private void UpdateTint(float duration, Ease ease)
	{
		Color targetColor = stack.Peek().color;

		DOTween.Complete(this, true);

		targetColor -= renderers[0].color;
		Color prevColor = new Color(0, 0, 0, 0);

		DOTween.To(
			() => prevColor, x => {
				Color diff = x - prevColor;
				prevColor = x;
				SetColor(renderers[0].color + diff);
			}, targetColor, duration)
			.Blendable()
			.SetEase(ease)
			.SetTarget(this);
	}

	public override void ResetTintsImmediate()
	{
		Kill();
		// Keeps only one entry as the base and turns it black.
		while (stack.Count > 1)
		{
			stack.Pop();
		}
		stack.Peek().color = Color.black;
		ApplyStackTintColor();
	}

	/// <summary>
	/// Empties the stack, then fades in a fresh black entry over duration.
	/// </summary>
	public override void ResetTints(float duration)
	{
		Kill();
		while (stack.Count > 0)
		{
			stack.Pop();
		}
		ApplyTint(Color.black, duration);
	}

	/// <summary>
	/// Builds renderers from children. With no ArtPrefabReference it takes all child
	/// SpriteRenderers, inactive ones included, minus those on the layer in
	/// Constants.LayerMask.DefaultNameCompare. Otherwise it uses artRef.tintRenderers if any, else
	/// the renderers under each sibling of frontFacingSprites whose name lacks the "(Shadow",
	/// "(Twink" or "(VFX" prefix.
	/// </summary>
	public void PopulateRenderers(bool smartPopulating, bool log = false)
	{
		if (smartPopulating == false) return;
		artRef = GetComponentInChildren<ArtPrefabReference>();
		if (artRef == null)
		{
			GetComponentsInChildren(true, renderers);
			// Walking backwards keeps RemoveAt from shifting items that have not been visited yet.
			for (int i = renderers.Count - 1; i >= 0; i--)
			{
				var renderer = renderers[i];
				if (renderer.gameObject.layer == Constants.LayerMask.DefaultNameCompare)
				{
					if (log)
						Debug.Log(gameObject.name + " - SpriteRendererTinter: Renderer in " + renderer.name + " has been omitted from the renderer list.");
					renderers.RemoveAt(i);
				}
			}
		}
		else
		{
			renderers.Clear();
			if (artRef.tintRenderers.Count > 0)
			{
				for(int i = 0; i < artRef.tintRenderers.Count; i++)
                {
					renderers.Add(artRef.tintRenderers[i]);
				}
				return;
			}
            for (int i = 0; i < artRef.frontFacingSprites.transform.parent.childCount; i++)
			{
				var artRefItem = artRef.frontFacingSprites.transform.parent.GetChild(i);
				if (artRefItem.name.StartsWith("(Shadow") || artRefItem.name.StartsWith("(Twink") || artRefItem.name.StartsWith("(VFX"))
				{
					continue;
				}
				foreach (var renderer in artRefItem.GetComponentsInChildren<SpriteRenderer>(artRefItem))
				{
					renderers.Add(renderer);
				}
			}
		}
	}
}
