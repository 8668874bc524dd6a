/*
 * Base MonoBehaviour that creates an entity each time it is enabled and links it to this
 * GameObject. The entity goes into the first shared context of the requested type and is then
 * handed to the subclass's Link. Destroying the GameObject unlinks it.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

public abstract class EntitasMono<EntityType, Context> : MonoBehaviour, ILinkToEntity where EntityType : class, IEntity where Context : class, IContext<EntityType>
{
    protected abstract void Link(EntityType entity);
    protected virtual void OnEnable()
    {
        CreateAndLink();
    }

    protected virtual void OnDestroy()
    {
        UnityEntitasHelper.SafeUnlink(this.gameObject);
    }
    public void CreateAndLink()
    {
        Context context = default;
        for (int i = 0; i < Contexts.sharedInstance.allContexts.Length; ++i)
        {
            context = Contexts.sharedInstance.allContexts[i] as Context;
            // Stops at the first matching context; if none matches, context stays null when passed
            // to the helper.
            if (context != null)
            {
                break;
            }
        }

        UnityEntitasHelper.SafeCreateLinkNonDuplicateEntity<EntityType>(this.gameObject, context, out var entity);
        // Link is skipped when the helper hands back no entity.
        if (entity != null)
        {
            Link(entity);
        }
    }

    public EntityType GetLinkedEntity() {
        return UnityEntitasHelper.GetSpecificEntity<EntityType>(this.gameObject);
    }
}
