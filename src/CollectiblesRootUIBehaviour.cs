/*
 * When linked, stores the transform's starting local scale on the GUI entity and registers the
 * transform as a camera preset scale display root.
 */
using Entitas;
using UnityEngine;


    public class CollectiblesRootUIBehaviour : EntitasMono<GUIEntity, GUIContext>
    {
        #region Entitas
        protected override void Link(GUIEntity entity)
        {
            entity.AddScaleCache(transform.localScale);
            entity.AddCameraPresetScaleDisplayRoot(transform);
    }
    #endregion
}
