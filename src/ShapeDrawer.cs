/*
 * Shows a box or sphere in the scene for a set time. Each public call starts its own coroutine,
 * which instantiates a prefab, places and scales it, waits the duration in scaled time, and then
 * destroys it. Overlapping calls therefore show several shapes at once. Boxes come from boxPrefab,
 * while spheres come from the debugSphere in the DebugConfig asset rather than from spherePrefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gardaro;

public class ShapeDrawer : SingletonMonoBehaviour<ShapeDrawer>
{
    public GameObject boxPrefab;
  
    public void DrawBoxWithDuration(Vector3 center, Vector3 halfExtents, Quaternion orientation, float duration)
    {
        StartCoroutine(DrawBox(center, halfExtents, orientation, duration));
    }

    public GameObject spherePrefab;
    public void DrawSphereWithDuration(Vector3 center, float radius, float duration)
    {
        StartCoroutine(DrawSphere(center, radius, duration));
    }
    
    IEnumerator DrawBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, float duration)
    {
        GameObject newBox = Instantiate(boxPrefab);
        newBox.transform.position = center;
        // Half extents are doubled to full size, so halfExtents (1, 0.5, 1) gives a scale of (2,
        // 1, 2).
        newBox.transform.localScale = halfExtents * 2f;
        newBox.transform.rotation = orientation;
        yield return new WaitForSeconds(duration);
        Destroy(newBox);
    }
    
    IEnumerator DrawSphere(Vector3 center, float radius, float duration)
    {
        GameObject newBox = Instantiate(AddressableSingletonScriptableObject<DebugConfig>.Instance.debugSphere);
        newBox.transform.position = center;
        newBox.transform.localScale = new Vector3(radius * 2, radius * 2, radius * 2);
        yield return new WaitForSeconds(duration);
        Destroy(newBox);
    }
}
