/*
 * Shared static hubs for key events and chest events, created once when the class is initialized.
 */
using Sigtrap.Relays;
using UnityEngine;

public static class Relays {
    public static KeyEvents keyEvents = new KeyEvents();
    public static ChestEvents chestEvents = new ChestEvents();
}
