/*
 * Portal used for the tavern. Its lifecycle and Link overrides are empty and do not call the base
 * class versions.
 */
using UnityEngine;
using ProjectStar;
using Entitas;
using DG.Tweening;

public class TavernTalesPortalBehaviour : InstancePortalBehaviour
{
    public TavernTalesTavernManager manager;

    /// <summary>
    /// Parameterless entry point that forwards to OnInteract with null; GoToTargetScene calls it.
    /// </summary>
    public void OnInteract ()
    {
        OnInteract (null);
    }

    protected override void Awake () {}
    protected override void Link (GameEntity e) {}
    protected override void OnEnable () {}
    protected override void OnDisable () {}
}
