using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// Lazily creates one relay per key, so subscribers and raisers share an instance without setup.
/// </summary>
public class KeyEvents
{
    Dictionary<KeyData, Relay> keyObtained = new Dictionary<KeyData, Relay>();

    public Relay GetKeyEvent(KeyData keyData)
    {
        // The first request for a key creates and stores its relay; later requests return that
        // same relay.
        if (keyObtained.TryGetValue(keyData, out var r))
        {
            return r;
        }
        else
        {
            r = new Relay();
            keyObtained.Add(keyData, r);
            return r;
        }
    }

    public Relay GetKeyEvent(string guid)
    {
        // A guid the database cannot resolve gets a relay of its own, as no key of it can be
        // obtained to raise it.
        var keyData = AddressableSingletonScriptableObject<KeyDatabase>.Instance.GetEntry(guid);
        return keyData == null ? new Relay() : GetKeyEvent(keyData);
    }
}
