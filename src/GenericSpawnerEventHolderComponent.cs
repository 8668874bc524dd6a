/*
 * Unique World component holding a relay pair that announces items spawned or despawned as
 * GameObjects.
 */
using Sigtrap.Relays;
using UnityEngine;

[Dalnorio.Attributes.World]
[Entitas.CodeGeneration.Attributes.Unique]
public class GenericSpawnerEventHolderComponent : Entitas.IComponent
{
    public GenericSpawnerRelay relayObj;
}

public class GenericSpawnerRelay
{
    public Relay<GameObject> onItemSpawned = new Relay<GameObject>();
    public Relay<GameObject> onItemDespawned = new Relay<GameObject>();
}
