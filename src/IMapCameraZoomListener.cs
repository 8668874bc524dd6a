/*
 * Listener that gets a view entity's map camera zoom value together with the zoom tier index.
 */
using Entitas;

public interface IMapCameraZoomListener
{
	void OnMapCameraZoom( ViewEntity entity, float value, int zoomTierIndex );
}
