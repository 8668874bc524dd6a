/*
 * A pooled world-space map marker linked to a game entity. Link gives the entity its transform, a
 * marker map-icon link and a back reference, then deactivates it. Deactivation flags the entity
 * inactive and parks the marker at the off-camera position. Activate moves it into place and snaps
 * every cached sprite to full alpha. When the player touches its trigger, the sprites fade out
 * over 0.3 s and the marker deactivates once the fade ends. ToggleVisuals fades the sprites in or
 * out, but ignores a fade-in while the entity is inactive.
 */
using System;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class MapMarkerWorldBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable {

    GameObject IPoolable.gameObject => base.gameObject;

    public Relay onReturnToPoolRelay { get => _onReturnToPoolRelay; }
    private Relay _onReturnToPoolRelay = new Relay();

    public GameObject displayRoot;

    private SpriteRenderer[] spriteRenderersTable;

    private void Awake() {
        // The sprites are cached once, so renderers added under displayRoot later are never faded.
        spriteRenderersTable = displayRoot.GetComponentsInChildren<SpriteRenderer>();
    }

    private void Start() {
        Deactivate();
    }

    public void Deactivate() {
        GetLinkedEntity().isInactive = true;
        transform.position = GameObjectManager.Instance.offCameraPos;
    }

    public void Activate(Vector3 pos) {
        GetLinkedEntity().isInactive = false;
        transform.position = pos;

        foreach (SpriteRenderer sprite in spriteRenderersTable) {
            sprite.DOKill();
            // A zero-duration fade sets alpha to 1 at once. SetUpdate(true) makes DOTween ignore
            // the time scale.
            sprite.DOFade(1.0f, 0.0f).SetUpdate(true);
        }
    }

    public void ToggleVisuals(bool value) {
        if (value && GetLinkedEntity().isInactive) {
            return;
        }

        ToggleVisualsHelper(value);
    }

    private void ToggleVisualsHelper(bool value, Action completionCallback = null) {
        float desiredAlpha = value ? 1.0f : 0.0f;
        float duration = 0.3f;

        // Killing by instance ID stops this marker's previous sequence, so a new toggle replaces
        // an unfinished fade and that fade's completion callback never runs.
        DOTween.Kill(GetInstanceID());
        var sequence = DOTween.Sequence();
        sequence.SetId(GetInstanceID());

        foreach (SpriteRenderer sprite in spriteRenderersTable) {
            sprite.DOKill();
            sequence.Join(sprite.DOFade(desiredAlpha, duration));
        }

        // Independent update keeps the 0.3 s fade running even when the time scale is zero.
        sequence.SetUpdate(true);

        sequence.AppendCallback(() => {
            completionCallback?.Invoke();
        });
    }

    protected override void Link(GameEntity entity) {
        entity.AddTransform(transform);
        entity.AddMapIconDisplayLink(MapIconType.Marker, entity);
        entity.AddMapMarkerWorld(this);

        Deactivate();
    }

    private void OnTriggerEnter(Collider other) {
        // Bit test on the layer index: for layer 8 this checks bit value 256 in the player mask.
        bool playerLayer = (Constants.LayerMask.Player & (1 << other.gameObject.layer)) != 0;

        if (playerLayer) {
            ToggleVisualsHelper(false, () => Deactivate());
        }
    }
}
