using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Easing;
using UnityEngine;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine.Events;
using UnityEngine.Rendering;

/// <summary>
/// Pooled warning visual that fades its sprites in and out before an attack lands.
/// </summary>
public class AttackTellView : EntitasMono<GameEntity, GameContext>, IPoolable
{
    GameObject IPoolable.gameObject => gameObject;
    
    public SpriteRenderer[] baseImage;
    [HideInInspector][Range(0, 360)]
    public float angle;
    [HideInInspector]
    public Vector3 direction;
    public AttackTellData tellData;
    private GameEntity currentEntity;
    float totalTellDuration;
    private Relay _onReturnToPoolRelay = new Relay();
    
    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;
    
    protected void Awake()
    {
        // Falls back to finding the data and renderers at runtime when none were assigned in the
        // inspector.
        if(baseImage.Length == 0)
            GetTellDataAndRenderer();
    }
    /// <summary>
    /// Failsafe method in case the attack renderer was not created as a child of the parent during asset creation.
    /// </summary>
    void GetTellDataAndRenderer()
    {
        tellData = GetComponent<AttackTellData>();
        baseImage = GetComponentsInChildren<SpriteRenderer>();
    }
    /// <summary>
    /// Initialize the necessary data in setting the attack
    /// </summary>
    /// <param name="direction">Direction of attack</param>
    /// <param name="angle">The size of the attack</param>
    /// <param name="distance">Range of the attack</param>
    public void SetData(Vector3 direction, float angle, float distance, GameEntity e)
    {
        // Stops tweens registered under this object's ID before new ones start, so repeated calls
        // do not stack.
        DOTween.Kill(gameObject.GetInstanceID());
        
        // DoFlash reads this entity's pre-attack duration, so it must be set before DoFlash runs.
        currentEntity = e;
        
        // Only magic tells animate; for any other kind this call only stores the entity.
        if(tellData.isMagic)
        {
            // Must equal the sequence length after the start delay: interval 0.5 and flash 0.4
            // give 0.5*2 + 0.4*2 = 1.8, which matches 0.2+0.5+0.2+0.2+0.5+0.2.
            totalTellDuration = 
                tellData.interval * 2 + // charge & hold
                tellData.flashDuration * 2; // starts out translucent, so we need to do x2
            
            //set color alpha to minimum
            foreach (var sprite in baseImage)
            {
                // Starts every sprite at the minimum alpha so the first fade comes up from
                // translucent.
                sprite.color = new Color(
                    sprite.color.r, 
                    sprite.color.g, 
                    sprite.color.b, 
                    tellData.minimumFade);
            }
                
            //rotate to face backwards
            float faceAngle = Vector3.SignedAngle(Vector3.back, direction, Vector3.up);
            
            //NOTE: this just happens to work in this case since the child's mesh is facing forward on the setup/local scene
            transform.localRotation = Quaternion.Euler(0, faceAngle, 0);
            
            // Runs after the rotation and alpha are set, so the tween starts from the prepared
            // state.
            DoFlash();
        }
    }
    protected void OnDisable()
    {
        foreach (var sprite in baseImage)
        {
            // Tweens are registered under each sprite's ID, so they are killed per sprite here.
            DOTween.Kill(sprite.GetInstanceID());
        }
    }
    
    public void SetFill(float fillAmount)
    {
    }
    public void DoFlash()
    {
        foreach (var sprite in baseImage)
        {
            // One sequence per sprite, so all sprites flash in step.
            Sequence mySequence = DOTween.Sequence();

            // Lets the flashes end as the attack lands: pre-attack 3.0 with a 1.8 tell gives a 1.2
            // delay. Assumes the pre-attack duration is at least the total tell duration.
            float startDelay = currentEntity.attackAnimation.preAttackDuration - totalTellDuration;
			
            // start delay
            mySequence.Append(sprite.DOFade(1, startDelay));
            
            // Each half-flash takes half of flashDuration, so one dip and recovery lasts one full
            // flashDuration.
            mySequence.Append(sprite.DOFade(tellData.minimumFade, tellData.flashDuration * 0.5f));
            mySequence.AppendInterval(tellData.interval);
            mySequence.Append(sprite.DOFade(1, tellData.flashDuration * 0.5f));
            mySequence.Append(sprite.DOFade(tellData.minimumFade, tellData.flashDuration * 0.5f));
            mySequence.AppendInterval(tellData.interval);
            mySequence.Append(sprite.DOFade(1, tellData.flashDuration * 0.5f));
			
            // Registers the sequence under the sprite's ID so OnDisable can kill it.
            mySequence.SetId(sprite.GetInstanceID());
        }
    }
    /// <summary>
    /// Links this view and its transform to the entity, so systems can reach both through that
    /// entity.
    /// </summary>
    protected override void Link(GameEntity entity)
    {
        entity.AddAttackTellView(this);
        entity.AddTransform(transform);
    }
}
