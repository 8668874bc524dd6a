/*
 * Three culling distances, with NORMAL first so it is the zero default.
 */
using UnityEngine;

public enum CullingDistance
{
    NORMAL,
    NEAR,
    FAR
}
