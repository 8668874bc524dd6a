/*
 * Tints the target renderer's material red at start, green when a collision begins, and red when
 * one ends.
 */
using UnityEngine;

public class ChangeColorOnCollisionEnter : MonoBehaviour
{
    public Renderer target;

    private void Start()
    {
        target.material.SetColor("_Color", Color.red);
    }
    private void OnCollisionEnter()
    {
        target.material.SetColor("_Color", Color.green);
    }
    private void OnCollisionExit()
    {
        target.material.SetColor("_Color", Color.red);
    }
}
