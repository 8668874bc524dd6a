/*
 * Computes points on a parabolic arc between two positions and draws a Gizmos arrow as one shaft
 * ray plus two short head rays from its tip.
 */
using System;
using UnityEngine;

/// <summary>
/// Helper class for helping draw debug things
/// </summary>
public static class DebugDrawHelper
{
    public static void DrawArc(Vector3 startPos, Vector3 endPos, Color plotColor, string label = "", int resolution = 15)
    {
    }

    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
    {
        // f is zero at t = 0 and t = 1 and peaks at height / 4 when t = 0.5, so a height of 8
        // lifts the midpoint by 2.
        Func<float, float> f = x => -height * x * x + height * x;

        var mid = Vector3.Lerp(start, end, t);

        // The arc height is added on top of the straight-line y between start and end, so sloped
        // endpoints still get a bulge above the segment.
        return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    public static void DrawAngleBounds(Vector3 lookAtDir, Vector3 origin, float fullAngleCoverage, Color colorA, Color colorB, string labelA = "", string labelB = "", float rayLength = 2.0f)
    {
    }

    public static void DrawArrow(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        Gizmos.DrawRay(pos, direction);

        // The head rays point back along the shaft, each turned by arrowHeadAngle to one side
        // about the arrow's local up axis.
        Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Gizmos.DrawRay(pos + direction, right * arrowHeadLength);
        Gizmos.DrawRay(pos + direction, left * arrowHeadLength);
    }


    public static void DrawWireCapsule(Vector3 p1, Vector3 p2, float radius)
    {
    }
}
