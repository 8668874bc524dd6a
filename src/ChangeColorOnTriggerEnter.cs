/*
 * Tints the target renderer's material red at start, green when a trigger overlap begins, and red
 * when one ends.
 */
using UnityEngine;

public class ChangeColorOnTriggerEnter : MonoBehaviour
{
    public Renderer target;

    private void Start()
    {
        target.material.SetColor("_Color", Color.red);
    }

    private void OnTriggerEnter()
    {
        target.material.SetColor("_Color", Color.green);
    }

    private void OnTriggerExit()
    {
        target.material.SetColor("_Color", Color.red);
    }
}
