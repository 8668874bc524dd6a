/*
 * Receives trigger entries and checks whether the entering object carries an entity link.
 */
using Entitas.Unity;
using UnityEngine;

public class ShipMeleeAttackTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetEntityLink() != null)
        {
        }
    }
}
