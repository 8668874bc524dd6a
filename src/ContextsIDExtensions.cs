/*
 * Gives each new entity an id equal to its creation index, but only in contexts that declare
 * IdComponent, by hooking each such context's entity-created event.
 */
using System;
using Entitas;
using ProjectStar;

public static class ContextsIdExtensions 
{
    public static void SubscribeId(this Contexts contexts) {
        foreach (var context in contexts.allContexts) {
            if (Array.FindIndex(context.contextInfo.componentTypes, (Type v) => v == typeof(IdComponent)) >= 0) {
                context.OnEntityCreated += AddId;
            }
        }
    }

    public static void AddId(IContext context, IEntity entity) {
        (entity as IIdEntity).ReplaceId(entity.creationIndex);
    }
}
