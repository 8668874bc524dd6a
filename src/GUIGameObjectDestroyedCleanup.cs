/*
 * At cleanup, handles each GUI entity that is flagged Destroyed and has a RectTransform. It
 * unlinks the entity's GameObject and all its children, then passes the GameObject to the
 * GameObjectManager's destruction collection.
 */
using Entitas;
using Gardaro;
using ProjectStar;
using UnityEngine;

public class GUIGameObjectDestroyedCleanup : ICleanupSystem {
    IGroup<GUIEntity> GUIEntities;

    public GUIGameObjectDestroyedCleanup( Contexts contexts ) {
        GUIEntities = contexts.gUI.GetGroup(GUIMatcher.AllOf(GUIMatcher.Destroyed, GUIMatcher.RectTransform));
    }

    public void Cleanup() {
        foreach ( var guiEntity in GUIEntities ) {
            var gameobj = guiEntity.rectTransform.value.gameObject;
            gameobj.SafeUnlink(includeAllChildren: true);
            GameObjectManager.Instance.ProcessDestructionCollection(gameobj);
        }
    }
}
