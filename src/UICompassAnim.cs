/*
 * Spins its object about the local Z axis by rotateSpeed degrees per scaled second, so a
 * rotateSpeed of 2 turns one full circle in 180 seconds.
 */
using UnityEngine;

public class UICompassAnim : MonoBehaviour
{
    [Header("Lines properties")]
    public uint numLines = 16;
    public float totalAngle = 360;
    public float rotateSpeed = 2f;
    public float radius = 3;

    [Header("Assets")]
    public GameObject line;
    public GameObject dottedLine;
    public Transform linesParent;

    private float angleBetweenLines;


    void Update()
    {
        transform.localEulerAngles += new Vector3(0, 0, rotateSpeed * Time.deltaTime);
    }
}
