using UnityEngine;
using Entitas;
using PrimeTween;
using System.Runtime.CompilerServices;
using DG.Tweening;

/// <summary>
/// Is responsible for the visual scale of the actual UI relative to the main camera
/// </summary>
public class WorldUIScaleToCameraHandler : IExecuteSystem
{
	IGroup<GUIEntity> entities;
	
	public WorldUIScaleToCameraHandler(Contexts contexts)
	{
		entities = contexts.gUI.GetGroup(GUIMatcher.WorldUIButtonView);
	}

	public void Execute()
	{
		foreach (var entity in entities)
		{
			// Scales each world button from its z distance to the camera's look-at target.
			var camTargetPos = CameraHelper.GetCamLookAtTargetPos();
			
			var zDiff = entity.rectTransform.value.position.z - camTargetPos.z;

			var config                      = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;
			var minZThreshold               = config.worldUIButtonCameraScaleMinZThreshold;
			var maxZThreshold               = config.worldUIButtonCameraScaleMaxZThreshold;
			var worldUIButtonCameraMaxScale = config.worldUIButtonCameraMaxScaleFactor;

			// Clamps only the lower bound; there is no upper clamp, so tParam can exceed 1.
			zDiff = Mathf.Clamp(zDiff, minZThreshold, zDiff);  // Zdiff should never go further than minZThreshold

			// Normalises depth between thresholds; min 0, max 10, zDiff 5 gives 0.5.
			var tParam   = (zDiff - minZThreshold) / (maxZThreshold - minZThreshold);
			// Mathf.Lerp clamps tParam to 0..1, so scale stays between 1 and the configured
			// maximum.
			var newScale = Mathf.Lerp(1f, worldUIButtonCameraMaxScale, tParam);

			entity.worldUIButtonView.value.UpdateVisualScale(newScale);
		}
	}
}
