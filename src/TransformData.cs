/*
 * Holds a snapshot of a transform's local position, scale and rotation, taken by PopulateData.
 */
using UnityEngine;
using UnityEngine.Serialization;

internal struct TransformData
{
    public Vector3 position;
    public Vector3 scale;
    public Quaternion rotation;

    public void PopulateData(Transform _transform)
    {
        position = _transform.localPosition;
        scale = _transform.localScale;
        rotation = _transform.localRotation;
    }
}
