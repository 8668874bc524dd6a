/*
 * Passes the MapCameraZoom component's value and zoomTierIndex from a view entity to the listeners
 * stored on that same entity whenever the component is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

public sealed class MapCameraZoomEventSystem : ReactiveSystem<ViewEntity> {

    readonly List<IMapCameraZoomListener> _listenerBuffer;

    public MapCameraZoomEventSystem(Contexts contexts) : base(contexts.view) {
        _listenerBuffer = new List<IMapCameraZoomListener>();
    }

    protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context) {
        return context.CreateCollector(ViewMatcher.MapCameraZoom.Added());
    }

    protected override bool Filter(ViewEntity entity) {
        return entity.hasMapCameraZoom && entity.hasMapCameraZoomListener;
    }

    protected override void Execute(List<ViewEntity> entities) {
        foreach (var e in entities) {
                // Both fields come from this single component read, so each listener of the entity
                // gets the same pair. With two listeners, OnMapCameraZoom runs twice with
                // identical arguments.
                var component = e.mapCameraZoom;
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(e.mapCameraZoomListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnMapCameraZoom(e, component.value, component.zoomTierIndex);
                }
        }
    }
}
