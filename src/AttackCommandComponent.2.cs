/*
 * Direction vector, lifetime and processed flag, set together by AddAttackCommand.
 */
using Entitas;
using UnityEngine;

public class AttackCommandComponent : IComponent {

    public Vector3 direction;

    public float lifetime;

    public bool processed;
}
