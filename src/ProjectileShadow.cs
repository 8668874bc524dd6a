/*
 * Keeps a shadow sprite on the ground below its owning projectile: each Update copies the owner's
 * x and z and sets y to zero. On enable it stops running tweens, restores the original colour and
 * records the spawn height and scale. ShutDown fades the sprite to transparent over half a second.
 */
using DG.Tweening;
using UnityEngine;

public class ProjectileShadow : MonoBehaviour {
    [Tooltip("Shadow doesn't scale beyond this height")]
    public float maxHeight = 8.0f;
    public ProjectileBehaviour owner;

    private float initialSpawnHeight;
    private float maxScale = 1.0f;
    private Color originalColor;

    void Awake() {
        // The colour is captured once, so every reuse from the pool restores it after an earlier
        // fade.
        originalColor = GetComponent<SpriteRenderer>().color;
    }

    void SpawnReset() {
        GetComponent<SpriteRenderer>().DOKill();
        GetComponent<SpriteRenderer>().color = originalColor;
        initialSpawnHeight = owner.transform.position.y;
        maxScale = transform.localScale.x;
        transform.position = new Vector3(owner.transform.position.x, 0, owner.transform.position.z);
    }

    void OnEnable() {
        SpawnReset();
    }

    public void ShutDown() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        // Killing earlier tweens first keeps them from competing with the fade.
        DOTween.Kill(spriteRenderer);
        spriteRenderer.DOFade(0, 0.5f);
    }

    void Update() {
        // Try matching origin
        transform.position = new Vector3(owner.transform.position.x, 0.0f, owner.transform.position.z);
    }
}
