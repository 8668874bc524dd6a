using System;
using Entitas;
using Entitas.Unity;
using Gardaro;
using ProjectStar.UI;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Helpers that find, create, unlink and mark for destroy the Entitas entities linked to
/// GameObjects.
/// </summary>
public static class UnityEntitasHelper
{
    /// <summary>
    /// Gets the specific entity of type <see cref="NewGameEntityType"/> if this GameObject is linked to the entity that is indeed, the entity type.
    /// Friendly reminder: this function once called is not cheap at all.
    /// Use it sparingly!!!
    /// </summary>
    /// <param name="gameObject">The gameobject self. This function is meant to be extended by GameObject.</param>
    /// <typeparam name="NewGameEntityType">The new Entity class, which should be assignable from an entity.
    /// This will be the return cast of the entity iff `GetEntityLink.entity is GameEntityType`.</typeparam>
    /// <returns>The entity if this GameObject is linked to it and that entity is indeed of class type `GameEntityType`, NULL otherwise.</returns>
    public static NewGameEntityType GetSpecificEntity<NewGameEntityType>(this GameObject gameObject)
        where NewGameEntityType : class, IEntity
    {
        EntityLink entityLink = gameObject.GetEntityLink();

        // return null if this GO doesn't have an entity.
        if (entityLink != null && entityLink.entity != null)
        {
            // return the entity if it is the actual entity type.
            // IMPORTANT: Cast to the interface or it will recasting and therefore be null again.
            IEntity notTypedEntity = entityLink.entity;
            // A failed cast gives null, so a link to another entity type reads the same as no
            // link.
            return notTypedEntity as NewGameEntityType;
        }

        return null;
    }

    /// <inheritdoc cref="GetSpecificEntity"/>
    public static bool GetSpecificEntity<NewGameEntityType>(this GameObject gameObject, out NewGameEntityType entity)
        where NewGameEntityType : class, IEntity
    {
        entity = gameObject.GetSpecificEntity<NewGameEntityType>();
        return entity != null;
    }
    
    /// <summary>
    /// A safe way to link.
    /// This function checks wether the incoming GameObject is already linked to some entity of this type, if so, it doesn't create one.
    /// If the GameObject is already linked to bunch of entities, it will be linked to yet another entity of this type.
    /// It is unsafe to create non-simultaneous duplicate links if this code is called more than once!
    /// See <see cref="EntityLinkExtension.Link(UnityEngine.GameObject,Entitas.IEntity)"/> for the actual linking.
    /// </summary>
    /// <param name="targetContext"></param>
    public static void SafeCreateLinkNonDuplicateEntity<EntityType>(GameObject targetGO, IContext<EntityType> targetContext, out EntityType entity) where EntityType : class, IEntity
    {
        if (targetGO.GetSpecificEntity<EntityType>() != null)
        {
            entity = null;
            return;
        }

        entity = targetContext.CreateEntity();
        targetGO.Link(entity);
    }

    
    /// <summary>
    /// Safely unlinks this GameObject from ITS own entity and only its own entity.
    /// Unlinking any other byproducts of an entity used to be storing particular ids on Entitas... you can't help this.(IE. DidExplode, dying health, etc)
    /// It is not worth your time to build an entire determination system to unlink entities selectively.
    /// If you need to have at this point through the code, use Entitas' link and unlink extensions explicitly.
    /// </summary>
    /// <param name="includeAllChildren">This will clean any child entities further and safely unlink them as well.</param>
    public static void SafeUnlink(this GameObject targetGO, bool includeAllChildren = true)
    {
        targetGO.SafeUnlinkHelper();

        // return if we don't want to include all children.
        if (!includeAllChildren)
        {
            return;
        }
        
        // GetComponentsInChildren also returns the root transform; the helper skips it since it is
        // already unlinked.
        foreach (var transform in targetGO.transform.GetComponentsInChildren<Transform>())
        {
            transform.gameObject.SafeUnlinkHelper();
        }

    }
    
    /// <summary>
    /// Unlink is called only when a link with an entity exists, so repeated calls do nothing.
    /// </summary>
    private static void SafeUnlinkHelper(this GameObject targetGO)
    {
        // unlink entity only if it's not already unlinked.
        if (targetGO.GetEntityLink() != null && targetGO.GetEntityLink().entity != null) targetGO.Unlink();
    }

    /// <summary>
    /// Swaps the colliders on targetGO for a copy of source, with its shape, size and trigger
    /// flag, and returns the copy.
    /// </summary>
    public static Collider ReplaceCollider(this GameObject targetGO, Collider source)
    {
        foreach (var oldCollider in targetGO.GetComponents<Collider>())
        {
            UnityEngine.Object.Destroy(oldCollider);
        }

        Collider copy;
        switch (source)
        {
            case BoxCollider box:
                var newBox = targetGO.AddComponent<BoxCollider>();
                newBox.center = box.center;
                newBox.size = box.size;
                copy = newBox;
                break;
            case SphereCollider sphere:
                var newSphere = targetGO.AddComponent<SphereCollider>();
                newSphere.center = sphere.center;
                newSphere.radius = sphere.radius;
                copy = newSphere;
                break;
            case CapsuleCollider capsule:
                var newCapsule = targetGO.AddComponent<CapsuleCollider>();
                newCapsule.center = capsule.center;
                newCapsule.radius = capsule.radius;
                newCapsule.height = capsule.height;
                newCapsule.direction = capsule.direction;
                copy = newCapsule;
                break;
            default:
                copy = (Collider)targetGO.AddComponent(source.GetType());
                break;
        }

        copy.isTrigger = source.isTrigger;
        return copy;
    }

    /// <summary>
    /// Marks an entity `d` if that entity `d` is linked to this GameObject and this GameObject's entity link is
    /// either a <see cref="GameEntity"/> or a <see cref="WorldEntity"/>. All children shall be marked for destroy safely as well.
    /// </summary>
    /// <param name="targetGO"></param>
    public static void MarkEntityDestroy(this GameObject targetGO)
    {
        if (targetGO.GetEntityLink() == null)
        {
            return;
        }

        IEntity linkedEntity = targetGO.GetEntityLink().entity;

        if (linkedEntity != null)
        {
            // Destroys the game entity's AI entity and the AI entity's children along with it.
            if (linkedEntity is GameEntity gameEntity)
            {
                var aiEntity = Contexts.sharedInstance.aI.GetEntityWithGameEntity(gameEntity);
                if (aiEntity != null)
                {
                    var children = Contexts.sharedInstance.aI.GetEntitiesWithAIEntity(aiEntity);
                    foreach (var child in children)
                    {
                        child.isDestroyed = true;
                    }

                    aiEntity.isDestroyed = true;
                }
                // mark for destroy
                gameEntity.isDestroyed = true;
            }
            else if (linkedEntity is WorldEntity worldEntity)
            {
                // mark for destroy
                worldEntity.isDestroyed = true;
            }
            else if (linkedEntity is GUIEntity guiEntity)
            {
                // mark for destroy
                guiEntity.isDestroyed = true;
            }
        }
    }

    /// <summary>
    /// Objects with a RectTransform are checked only against destroyed GUI entities, all others
    /// only against destroyed game entities; null gives false.
    /// </summary>
    public static bool IsEntityMarkedDestroy(GameObject targetGO)
    {
        if (targetGO != null)
        {
            // check UI.
            if (targetGO.GetComponent<RectTransform>() != null)
            {
                foreach (var guiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.Destroyed))
                {
                    if (guiEntity.hasRectTransform && guiEntity.rectTransform.value.gameObject == targetGO)
                    {
                        return true;
                    }
                }
            }
            // check game entity.
            else
            {
                foreach (var gameEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.Destroyed))
                {
                    if (gameEntity.hasTransform && gameEntity.transform.value.gameObject == targetGO)
                    {
                        return true;
                    }
                }
            }
            
        }

        return false;
    }
}
