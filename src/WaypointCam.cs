/*
 * Fills the static waypoints array that FlyCam reads from this object's Transforms. When draw is
 * set, it also draws each waypoint as a solid and a wire sphere.
 */
using UnityEngine;

#pragma warning disable 219,168

public class WaypointCam : MonoBehaviour {
  public static Transform[] waypoints;
  public Color WaypointsColor = new Color(1f, 0f, 0f, 1f);
  public bool draw = true;

  void Awake()
  {
    // GetComponentsInChildren includes this object's own Transform, so that Transform is waypoint
    // 0.
    waypoints = gameObject.GetComponentsInChildren<Transform>();
  }

  void OnDrawGizmos() {
  if (draw) {
    // Refilled here so the gizmos follow child edits; this also replaces the static array.
    waypoints = gameObject.GetComponentsInChildren<Transform>();
	
	  foreach (Transform p in waypoints) {
        Gizmos.color = WaypointsColor;
        Gizmos.DrawSphere(p.position, 1.0f);
		
		Gizmos.color = WaypointsColor;
        Gizmos.DrawWireSphere(p.position, 6.0f);
      }
  }
  }


}
