/*
 * Animation event target that starts a body tint sequence on the sprite renderer tinter of the
 * game entity linked to this object.
 */
using Entitas.Unity;
using UnityEngine;
using UnityEngine.Serialization;

public class TinterAnimationEventBehaviour : MonoBehaviour {
    public void Tinter_TintBody(TinterSequenceConfig config) {
        var id = gameObject.GetEntityLink().entity as GameEntity;
        (id.rendererTinter.value as SpriteRendererTinter).SequenceBody(config);
    }
}
