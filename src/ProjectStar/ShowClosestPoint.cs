/*
 * Gizmo drawing a solid sphere at location and a wire sphere at the attached collider's closest
 * point to it; it draws nothing without a collider.
 */
using UnityEngine;

namespace ProjectStar {
  public class ShowClosestPoint : MonoBehaviour {
    public Vector3 location;

    public void OnDrawGizmos() {
      var coll = GetComponent<Collider>();
      if (!coll) {
        return;
      }
      var point = coll.ClosestPoint(this.location);

      Gizmos.DrawSphere(location, 0.1f);
      Gizmos.DrawWireSphere(point, 0.1f);
    }
  }
}
