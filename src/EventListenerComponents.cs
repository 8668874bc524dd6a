/// <summary>
/// Each component here holds the listener list for one event. Its only field is the list, so a
/// newly constructed instance has a null list until a helper assigns one.
/// </summary>
public sealed class AIDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAIDestroyedListener> value;
}

public sealed class AudioDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAudioDestroyedListener> value;
}

public sealed class CombatDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<ICombatDestroyedListener> value;
}

public sealed class AnyUpdatedManaEventListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAnyUpdatedManaEventListener> value;
}

/// <summary>
/// This list is managed by add/remove helpers on FrameworkEntity. The same listener may appear more
/// than once, and removal takes out only its first occurrence.
/// </summary>
public sealed class SceneChangeStatusListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<ISceneChangeStatusListener> value;
}

/// <summary>
/// Replace wraps the same list object in a new component instance, so the list survives each
/// Replace.
/// </summary>
public sealed class FrameworkDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IFrameworkDestroyedListener> value;
}

public sealed class UpdatedGunAmmoListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUpdatedGunAmmoListener> value;
}

public sealed class GunReloadProgressListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IGunReloadProgressListener> value;
}

public sealed class NotEnoughGunAmmoEventListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<INotEnoughGunAmmoEventListener> value;
}

public sealed class AnyShipEnterBlockedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAnyShipEnterBlockedListener> value;
}

public sealed class AnyShipEnterBlockedRemovedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAnyShipEnterBlockedRemovedListener> value;
}

public sealed class KilledListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IKilledListener> value;
}

public sealed class PlayerIdListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IPlayerIdListener> value;
}

public sealed class PlayerIdRemovedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IPlayerIdRemovedListener> value;
}

public sealed class AnyActiveWeaponChangedEventListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAnyActiveWeaponChangedEventListener> value;
}

public sealed class GameDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IGameDestroyedListener> value;
}

public sealed class ExperienceListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IExperienceListener> value;
}

public sealed class CrystalListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<ICrystalListener> value;
}

public sealed class GoldListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IGoldListener> value;
}

public sealed class LevelListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<ILevelListener> value;
}

public sealed class GameStateDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IGameStateDestroyedListener> value;
}

public sealed class PlayerUIButtonSelectionListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IPlayerUIButtonSelectionListener> value;
}

public sealed class UIInventoryTabLinkListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUIInventoryTabLinkListener> value;
}

public sealed class UIPanelDisplayStatusListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUIPanelDisplayStatusListener> value;
}

public sealed class PlayerUIButtonSelectConfirmHeldListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IPlayerUIButtonSelectConfirmHeldListener> value;
}

public sealed class UIButtonHeldConfirmedNormalizedSampleListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUIButtonHeldConfirmedNormalizedSampleListener> value;
}

public sealed class PlayerUIButtonSelectConfirmListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IPlayerUIButtonSelectConfirmListener> value;
}

public sealed class UICommandListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUICommandListener> value;
}

public sealed class UICommandReleasedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IUICommandReleasedListener> value;
}

public sealed class GUIDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IGUIDestroyedListener> value;
}

public sealed class InputStackListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IInputStackListener> value;
}

public sealed class AnyInputSystemTypeListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IAnyInputSystemTypeListener> value;
}

public sealed class InputDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IInputDestroyedListener> value;
}

public sealed class MapCameraZoomListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IMapCameraZoomListener> value;
}

public sealed class WorldDestroyedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IWorldDestroyedListener> value;
}
