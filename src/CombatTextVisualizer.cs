/*
 * Spawns the combat text prefab at this object's position and plays the assigned animation on it.
 */
using DG.Tweening;
using ProjectStar;
using TMPro;
using UnityEngine;

public class CombatTextVisualizer : MonoBehaviour
{

    public GameObject combatTextPrefab;
    public CombatTextAnimation animation;

    public void Play()
    {
        var go = Instantiate(combatTextPrefab);
        var combatText = go.GetComponent<CombatTextBehaviour>();
        combatText.transform.position = transform.position;

        // The instance is destroyed when its animation completes.
        animation.Play(combatText, () => { Destroy(go); });
    }
}
