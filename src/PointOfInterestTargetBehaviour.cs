/*
 * Dispatches onDisableCallback whenever the object is disabled, except after OnApplicationQuit has
 * run, so listeners are not invoked during application shutdown.
 */
using UnityEngine;
using Sigtrap.Relays;

public class PointOfInterestTargetBehaviour : MonoBehaviour {

    #region Members

    private bool quitting;

    #endregion Members

    #region Callbacks

    private void OnDisable() {
        if (quitting) return;
        onDisableCallback.Dispatch();
    }

    private void OnApplicationQuit() {
        quitting = true;
    }

    #endregion Callbacks

    #region Fields
    public Relay onDisableCallback = new Relay();
    #endregion Fields
}
