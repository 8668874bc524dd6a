/*
 * Pooled view for a player's float. It picks the float sprite by owner, applies materials for the
 * current scene, and registers its transform, animator, direction and tinter on the linked entity.
 */
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class FloatBehaviour : EntitasMono<GameEntity, GameContext>, IPoolable, IPoolableOnPreTransformAlive
{
    public Animator animator;
    public SpriteRenderer floatRenderer;
    public SpriteRendererTinter tinter;
    public Sprite P1FloatSkin;
    public Sprite P2FloatSkin;
    public GameObject foam;

    private Relay _onReturnToPoolRelay = new Relay();
    public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }

    public void SetFloatSkin(GameEntity ownerEntity)
    {
        // Defaults to the first skin, and any player id other than 0 switches it; a null owner
        // keeps the default.
        floatRenderer.sprite = P1FloatSkin;
        if (ownerEntity != null && ownerEntity.hasPlayerId && ownerEntity.playerId.value != 0)
            floatRenderer.sprite = P2FloatSkin;
    }

    public void SetMaterial()
    {
        // Without a scene controller, the materials are left as they are.
        if (Contexts.sharedInstance.world.hasSceneController)
        {
            SceneData sceneData = Contexts.sharedInstance.world.sceneController.value.sceneData;

            // The float takes the player material, while the foam children take the environment
            // material, each picked by outdoor or interior scene.
            Material mat = sceneData.isOverworld ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.playerOutdoor : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.playerInterior;
            floatRenderer.sharedMaterial = mat;

            mat = sceneData.isOverworld ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.outdoor : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.interior;

            var l = foam.GetComponentsInChildren<SpriteRenderer>();

            for(int i = 0; i < l.Length; ++i)
            {
                l[i].sharedMaterial = mat;
            }
        }
    }

    protected override void Link(GameEntity entity)
    {
        entity.AddTransform(transform);
        entity.AddAnimator(animator);
        // Starts with a zero direction vector.
        entity.AddDirection(Vector3.zero);
        entity.AddRendererTinter(tinter);
    }

    public void OnDisable()
    {
        floatRenderer.color = Color.black;
    }
    public void OnPoolPreTransformAlive()
    {
        // Detaches from any parent before the pooled object comes alive again.
        transform.SetParent(null);
    }
    GameObject IPoolable.gameObject
    {
        get { return this.gameObject; }
    }
}
