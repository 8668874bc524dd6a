// Stand-in for Rewired's user data store base (Rewired.Data.UserDataStore): the component that saves and loads a player's input settings.
using UnityEngine;

namespace Rewired.Data
{
    /// <summary>
    /// Subclasses keep the players' maps and settings somewhere. The active store is
    /// ReInput.userDataStore; it hears controllers come and go.
    /// </summary>
    public abstract class UserDataStore : MonoBehaviour
    {
        public abstract void Save();
        public abstract void SaveControllerData(int playerId, ControllerType controllerType, int controllerId);
        public abstract void SaveControllerData(ControllerType controllerType, int controllerId);
        public abstract void SavePlayerData(int playerId);
        public abstract void SaveInputBehavior(int playerId, int behaviorId);
        public abstract void Load();
        public abstract void LoadControllerData(int playerId, ControllerType controllerType, int controllerId);
        public abstract void LoadControllerData(ControllerType controllerType, int controllerId);
        public abstract void LoadPlayerData(int playerId);
        public abstract void LoadInputBehavior(int playerId, int behaviorId);
        public abstract void SaveControllerMap(int playerId, ControllerMap controllerMap);
        public abstract ControllerMap LoadControllerMap(int playerId, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId);

        protected abstract void OnInitialize();
        protected abstract void OnControllerConnected(ControllerStatusChangedEventArgs args);
        protected abstract void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args);
        protected abstract void OnControllerDisconnected(ControllerStatusChangedEventArgs args);

        void Awake()
        {
            ReInput.userDataStore = this;
            OnInitialize();
        }

        void OnEnable()
        {
            ReInput.ControllerConnectedEvent += OnControllerConnected;
            ReInput.ControllerPreDisconnectEvent += OnControllerPreDisconnect;
            ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
        }

        void OnDisable()
        {
            ReInput.ControllerConnectedEvent -= OnControllerConnected;
            ReInput.ControllerPreDisconnectEvent -= OnControllerPreDisconnect;
            ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
        }
    }
}
