/*
 * Stores inspector-set flash duration, interval and a 0–1 minimum fade for an attack tell; it has
 * no behaviour.
 */
using UnityEngine;
using Entitas;
using DG.Tweening;
using ProjectStar;

public class AttackTellData : MonoBehaviour
{
	public float flashDuration;
	public float interval;

	[Range(0f, 1f)]
	public float minimumFade;

	[HideInInspector]
	public bool isMagic = true;
}
