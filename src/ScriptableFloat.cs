/*
 * Serializable asset that holds one float value.
 */
using UnityEngine;

[System.Serializable]
public class ScriptableFloat : ScriptableObject {
    public float value;
}
