/*
 * On Awake, sets the camera's cull distance for one named layer. The distance is read from a float
 * property on a material unless a custom distance is chosen.
 */
using UnityEngine;

public class CameraLayerCulling : MonoBehaviour
{
    public Camera targetCam;
    public string targetLayerName;
    public Material targetMaterial;
    public string targetShaderDistanceAttributeName = "DissolveDistance";
    public bool useCustomDistance;
    public float targetDistance;
    public float customDistance;

    private void Awake()
    {
        if (!useCustomDistance)
        {
            targetDistance = targetMaterial.GetFloat(targetShaderDistanceAttributeName);

            AdjustCullingDistance(targetLayerName, targetDistance);
            return;
        }

        AdjustCullingDistance(targetLayerName, customDistance);
    }

    private void AdjustCullingDistance(string layerName, float value)
    {
        var layerInt = LayerMask.NameToLayer(targetLayerName);
        // layerCullDistances returns a copy of the array, so the edited array must be assigned
        // back for the change to take effect. The layer name must exist, because an unknown name
        // gives index -1.
        var distances = targetCam.layerCullDistances;
        distances[layerInt] = value;
        targetCam.layerCullDistances = distances;
    }
}
