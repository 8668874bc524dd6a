/*
 * Scene singleton exposing the portal that GoToTargetScene points at a destination and then
 * triggers.
 */
using Entitas;
using UnityEngine;
using ProjectStar;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.AddressableAssets;

public class TavernTalesTavernManager : Gardaro.SingletonMonoBehaviour<TavernTalesTavernManager>
{
    public TavernTalesPortalBehaviour portalBehaviour;
}
