/*
 * Bundles the cleanup system for equipment-changed events into one feature.
 */
using Entitas;


public class EventCleanupSystems : Feature {

	public EventCleanupSystems(Contexts contexts) {
		Add(new EquipmentChangedEventCleanup(contexts));
	}
}
