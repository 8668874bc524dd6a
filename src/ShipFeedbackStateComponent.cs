/*
 * Game component holding a ShipFeedbackState in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class ShipFeedbackStateComponent : IComponent
{
    public ShipFeedbackState value;
}
