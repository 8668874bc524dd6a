using Gardaro.Framework.FileSystem;
using ProjectStar;
using Sigtrap.Relays;
using System;
using UnityEngine;

public sealed partial class FrameworkEntity : Entitas.Entity, IDestroyedEntity {

    /// <summary>
    /// Read only after hasChangeSceneCommand is true; the cast assumes this slot holds that
    /// component type.
    /// </summary>
    public ChangeSceneCommandComponent changeSceneCommand { get { return (ChangeSceneCommandComponent)GetComponent(FrameworkComponentsLookup.ChangeSceneCommand); } }

    public bool hasChangeSceneCommand { get { return HasComponent(FrameworkComponentsLookup.ChangeSceneCommand); } }

    /// <summary>
    /// Use only while the component is absent; ReplaceChangeSceneCommand works whether it is
    /// present or not.
    /// </summary>
    public void AddChangeSceneCommand(ChangeSceneInfo newInfo) {
        var index = FrameworkComponentsLookup.ChangeSceneCommand;
        // CreateComponent may hand back a pooled instance, so every field has to be assigned
        // before the component is attached.
        var component = (ChangeSceneCommandComponent)CreateComponent(index, typeof(ChangeSceneCommandComponent));
        component.info = newInfo;
        AddComponent(index, component);
    }

    /// <summary>
    /// A new instance replaces the old one, which notifies listeners on the entity even when the
    /// info is unchanged.
    /// </summary>
    public void ReplaceChangeSceneCommand(ChangeSceneInfo newInfo) {
        var index = FrameworkComponentsLookup.ChangeSceneCommand;
        var component = (ChangeSceneCommandComponent)CreateComponent(index, typeof(ChangeSceneCommandComponent));
        component.info = newInfo;
        ReplaceComponent(index, component);
    }

    public void RemoveChangeSceneCommand() {
        RemoveComponent(FrameworkComponentsLookup.ChangeSceneCommand);
    }

    /// <summary>
    /// Flag components carry no data, so this one instance is shared by every entity whenever the
    /// pool is empty.
    /// </summary>
    static readonly ProjectStar.DestroyedComponent destroyedComponent = new ProjectStar.DestroyedComponent();

    public bool isDestroyed {
        get { return HasComponent(FrameworkComponentsLookup.Destroyed); }
        set {
            // Setting the current value does nothing. Without this check, AddComponent or
            // RemoveComponent would run in the wrong state.
            if (value != isDestroyed) {
                var index = FrameworkComponentsLookup.Destroyed;
                if (value) {
                    // A previously removed instance from the pool is reused before falling back to
                    // the shared one.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public FileSystemComponent fileSystem { get { return (FileSystemComponent)GetComponent(FrameworkComponentsLookup.FileSystem); } }

    public bool hasFileSystem { get { return HasComponent(FrameworkComponentsLookup.FileSystem); } }

    public void AddFileSystem(IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystem;
        var component = (FileSystemComponent)CreateComponent(index, typeof(FileSystemComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFileSystem(IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystem;
        var component = (FileSystemComponent)CreateComponent(index, typeof(FileSystemComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFileSystem() {
        RemoveComponent(FrameworkComponentsLookup.FileSystem);
    }

    public FrameworkDestroyedListenerComponent frameworkDestroyedListener { get { return (FrameworkDestroyedListenerComponent)GetComponent(FrameworkComponentsLookup.FrameworkDestroyedListener); } }

    public bool hasFrameworkDestroyedListener { get { return HasComponent(FrameworkComponentsLookup.FrameworkDestroyedListener); } }

    public void AddFrameworkDestroyedListener(System.Collections.Generic.List<IFrameworkDestroyedListener> newValue) {
        var index = FrameworkComponentsLookup.FrameworkDestroyedListener;
        var component = (FrameworkDestroyedListenerComponent)CreateComponent(index, typeof(FrameworkDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFrameworkDestroyedListener(System.Collections.Generic.List<IFrameworkDestroyedListener> newValue) {
        var index = FrameworkComponentsLookup.FrameworkDestroyedListener;
        var component = (FrameworkDestroyedListenerComponent)CreateComponent(index, typeof(FrameworkDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFrameworkDestroyedListener() {
        RemoveComponent(FrameworkComponentsLookup.FrameworkDestroyedListener);
    }

    /// <summary>
    /// The existing list is changed in place and then set again through Replace so the change is
    /// reported. Adding the same listener twice stores it twice.
    /// </summary>
    public void AddFrameworkDestroyedListener(IFrameworkDestroyedListener value) {
        var listeners = hasFrameworkDestroyedListener
            ? frameworkDestroyedListener.value
            : new System.Collections.Generic.List<IFrameworkDestroyedListener>();
        listeners.Add(value);
        ReplaceFrameworkDestroyedListener(listeners);
    }

    /// <summary>
    /// Requires the listener component to be present. Only the first matching entry is removed. A
    /// listener that is not in the list leaves it unchanged but still goes through Replace.
    /// </summary>
    public void RemoveFrameworkDestroyedListener(IFrameworkDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = frameworkDestroyedListener.value;
        listeners.Remove(value);
        // With removeComponentWhenEmpty false, the component stays attached with an empty list.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveFrameworkDestroyedListener();
        } else {
            ReplaceFrameworkDestroyedListener(listeners);
        }
    }

    /// <summary>
    /// Uses the same shared-instance and pool scheme as isDestroyed.
    /// </summary>
    static readonly GameOverComponent gameOverComponent = new GameOverComponent();

    public bool isGameOver {
        get { return HasComponent(FrameworkComponentsLookup.GameOver); }
        set {
            if (value != isGameOver) {
                var index = FrameworkComponentsLookup.GameOver;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : gameOverComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public ParticleSystemCommandComponent particleSystemCommand { get { return (ParticleSystemCommandComponent)GetComponent(FrameworkComponentsLookup.ParticleSystemCommand); } }

    public bool hasParticleSystemCommand { get { return HasComponent(FrameworkComponentsLookup.ParticleSystemCommand); } }

    /// <summary>
    /// The array is stored by reference, so later writes to it show through the component.
    /// </summary>
    public void AddParticleSystemCommand(ParticleSystemKey[] newTargetParticles) {
        var index = FrameworkComponentsLookup.ParticleSystemCommand;
        var component = (ParticleSystemCommandComponent)CreateComponent(index, typeof(ParticleSystemCommandComponent));
        component.targetParticles = newTargetParticles;
        AddComponent(index, component);
    }

    public void ReplaceParticleSystemCommand(ParticleSystemKey[] newTargetParticles) {
        var index = FrameworkComponentsLookup.ParticleSystemCommand;
        var component = (ParticleSystemCommandComponent)CreateComponent(index, typeof(ParticleSystemCommandComponent));
        component.targetParticles = newTargetParticles;
        ReplaceComponent(index, component);
    }

    public void RemoveParticleSystemCommand() {
        RemoveComponent(FrameworkComponentsLookup.ParticleSystemCommand);
    }

    public ParticleSystemComponent particleSystem { get { return (ParticleSystemComponent)GetComponent(FrameworkComponentsLookup.ParticleSystem); } }

    public bool hasParticleSystem { get { return HasComponent(FrameworkComponentsLookup.ParticleSystem); } }

    public void AddParticleSystem(ParticleSystemBehaviour newParticleSystemBehaviour) {
        var index = FrameworkComponentsLookup.ParticleSystem;
        var component = (ParticleSystemComponent)CreateComponent(index, typeof(ParticleSystemComponent));
        component.particleSystemBehaviour = newParticleSystemBehaviour;
        AddComponent(index, component);
    }

    public void ReplaceParticleSystem(ParticleSystemBehaviour newParticleSystemBehaviour) {
        var index = FrameworkComponentsLookup.ParticleSystem;
        var component = (ParticleSystemComponent)CreateComponent(index, typeof(ParticleSystemComponent));
        component.particleSystemBehaviour = newParticleSystemBehaviour;
        ReplaceComponent(index, component);
    }

    public void RemoveParticleSystem() {
        RemoveComponent(FrameworkComponentsLookup.ParticleSystem);
    }

    public SceneChangeStatusComponent sceneChangeStatus { get { return (SceneChangeStatusComponent)GetComponent(FrameworkComponentsLookup.SceneChangeStatus); } }

    public bool hasSceneChangeStatus { get { return HasComponent(FrameworkComponentsLookup.SceneChangeStatus); } }

    public void AddSceneChangeStatus(SceneChangeStatus newStatus) {
        var index = FrameworkComponentsLookup.SceneChangeStatus;
        var component = (SceneChangeStatusComponent)CreateComponent(index, typeof(SceneChangeStatusComponent));
        component.status = newStatus;
        AddComponent(index, component);
    }

    public void ReplaceSceneChangeStatus(SceneChangeStatus newStatus) {
        var index = FrameworkComponentsLookup.SceneChangeStatus;
        var component = (SceneChangeStatusComponent)CreateComponent(index, typeof(SceneChangeStatusComponent));
        component.status = newStatus;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneChangeStatus() {
        RemoveComponent(FrameworkComponentsLookup.SceneChangeStatus);
    }

    public SceneChangeStatusListenerComponent sceneChangeStatusListener { get { return (SceneChangeStatusListenerComponent)GetComponent(FrameworkComponentsLookup.SceneChangeStatusListener); } }

    public bool hasSceneChangeStatusListener { get { return HasComponent(FrameworkComponentsLookup.SceneChangeStatusListener); } }

    public void AddSceneChangeStatusListener(System.Collections.Generic.List<ISceneChangeStatusListener> newValue) {
        var index = FrameworkComponentsLookup.SceneChangeStatusListener;
        var component = (SceneChangeStatusListenerComponent)CreateComponent(index, typeof(SceneChangeStatusListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneChangeStatusListener(System.Collections.Generic.List<ISceneChangeStatusListener> newValue) {
        var index = FrameworkComponentsLookup.SceneChangeStatusListener;
        var component = (SceneChangeStatusListenerComponent)CreateComponent(index, typeof(SceneChangeStatusListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneChangeStatusListener() {
        RemoveComponent(FrameworkComponentsLookup.SceneChangeStatusListener);
    }

    /// <summary>
    /// A fresh list is created only for the first listener; after that the existing list grows in
    /// place.
    /// </summary>
    public void AddSceneChangeStatusListener(ISceneChangeStatusListener value) {
        var listeners = hasSceneChangeStatusListener
            ? sceneChangeStatusListener.value
            : new System.Collections.Generic.List<ISceneChangeStatusListener>();
        listeners.Add(value);
        ReplaceSceneChangeStatusListener(listeners);
    }

    /// <summary>
    /// The component must exist, and only the first match is removed.
    /// </summary>
    public void RemoveSceneChangeStatusListener(ISceneChangeStatusListener value, bool removeComponentWhenEmpty = true) {
        var listeners = sceneChangeStatusListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveSceneChangeStatusListener();
        } else {
            ReplaceSceneChangeStatusListener(listeners);
        }
    }

    public SceneCommandComponent sceneCommand { get { return (SceneCommandComponent)GetComponent(FrameworkComponentsLookup.SceneCommand); } }

    public bool hasSceneCommand { get { return HasComponent(FrameworkComponentsLookup.SceneCommand); } }

    /// <summary>
    /// The callback defaults to null here, while ReplaceSceneCommand requires it to be passed
    /// explicitly.
    /// </summary>
    public void AddSceneCommand(SceneCommand newCommandType, SceneData newSceneData, Action newOnOperationCompletedCallback = null) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.commandType = newCommandType;
        component.sceneData = newSceneData;
        component.onOperationCompletedCallback = newOnOperationCompletedCallback;
        AddComponent(index, component);
    }

    public void ReplaceSceneCommand(SceneCommand newCommandType, SceneData newSceneData, Action newOnOperationCompletedCallback) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.commandType = newCommandType;
        component.sceneData = newSceneData;
        component.onOperationCompletedCallback = newOnOperationCompletedCallback;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneCommand() {
        RemoveComponent(FrameworkComponentsLookup.SceneCommand);
    }

    /// <summary>
    /// Shared flag instance, used when this index's pool has nothing to reuse.
    /// </summary>
    static readonly SceneCommandOwner sceneCommandOwnerComponent = new SceneCommandOwner();

    public bool isSceneCommandOwner {
        get { return HasComponent(FrameworkComponentsLookup.SceneCommandOwner); }
        set {
            if (value != isSceneCommandOwner) {
                var index = FrameworkComponentsLookup.SceneCommandOwner;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : sceneCommandOwnerComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SceneManagementServiceOwner sceneManagementServiceOwner { get { return (SceneManagementServiceOwner)GetComponent(FrameworkComponentsLookup.SceneManagementServiceOwner); } }

    public bool hasSceneManagementServiceOwner { get { return HasComponent(FrameworkComponentsLookup.SceneManagementServiceOwner); } }

    /// <summary>
    /// Both relays are stored as given; this component does not create them.
    /// </summary>
    public void AddSceneManagementServiceOwner(Relay newAllLoadingCompleted, Relay newAllUnloadingCompleted) {
        var index = FrameworkComponentsLookup.SceneManagementServiceOwner;
        var component = (SceneManagementServiceOwner)CreateComponent(index, typeof(SceneManagementServiceOwner));
        component.allLoadingCompleted = newAllLoadingCompleted;
        component.allUnloadingCompleted = newAllUnloadingCompleted;
        AddComponent(index, component);
    }

    public void ReplaceSceneManagementServiceOwner(Relay newAllLoadingCompleted, Relay newAllUnloadingCompleted) {
        var index = FrameworkComponentsLookup.SceneManagementServiceOwner;
        var component = (SceneManagementServiceOwner)CreateComponent(index, typeof(SceneManagementServiceOwner));
        component.allLoadingCompleted = newAllLoadingCompleted;
        component.allUnloadingCompleted = newAllUnloadingCompleted;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneManagementServiceOwner() {
        RemoveComponent(FrameworkComponentsLookup.SceneManagementServiceOwner);
    }

    public SceneTypeComponent sceneType { get { return (SceneTypeComponent)GetComponent(FrameworkComponentsLookup.SceneType); } }

    public bool hasSceneType { get { return HasComponent(FrameworkComponentsLookup.SceneType); } }

    public void AddSceneType(SceneType newValue) {
        var index = FrameworkComponentsLookup.SceneType;
        var component = (SceneTypeComponent)CreateComponent(index, typeof(SceneTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneType(SceneType newValue) {
        var index = FrameworkComponentsLookup.SceneType;
        var component = (SceneTypeComponent)CreateComponent(index, typeof(SceneTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneType() {
        RemoveComponent(FrameworkComponentsLookup.SceneType);
    }

    /// <summary>
    /// Shared flag instance for isStartGameCommand, used when the pool is empty.
    /// </summary>
    static readonly StartGameCommandComponent startGameCommandComponent = new StartGameCommandComponent();

    public bool isStartGameCommand {
        get { return HasComponent(FrameworkComponentsLookup.StartGameCommand); }
        set {
            if (value != isStartGameCommand) {
                var index = FrameworkComponentsLookup.StartGameCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : startGameCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
