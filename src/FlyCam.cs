/*
 * Moves the attached object along the static WaypointCam.waypoints list each frame. It turns
 * smoothly toward the current waypoint and advances along its own forward axis at moveSpeed. Once
 * it is within magnitudeMax of that waypoint, it moves on to the next one, wrapping back to the
 * first after the last.
 */
using UnityEngine;

#pragma warning disable 219,168

public class FlyCam : MonoBehaviour {

  public float rotateSpeed = 1.0f;
  public float moveSpeed = 10.0f;
  public float magnitudeMax = 10f;

  private int currentWaypoint = 0;
  void Update () {

    // Requires WaypointCam.waypoints to have been assigned, as WaypointCam.Awake does; while it is
    // empty, the object stays still.
    if (WaypointCam.waypoints.Length > 0) {
      Vector3 relative = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));
      Vector3 lookat   = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,
                                     WaypointCam.waypoints[currentWaypoint].position.y,
                                     WaypointCam.waypoints[currentWaypoint].position.z);
      var rot = Quaternion.LookRotation(lookat - transform.position);
      // The factor deltaTime*rotateSpeed turns only part of the remaining angle each frame, about
      // 1.6% at 60 fps with rotateSpeed 1, so the turn eases in rather than snapping.
      transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotateSpeed);
      var forward = transform.TransformDirection(Vector3.forward);
      transform.position += forward * moveSpeed * Time.deltaTime;
      // relative is the waypoint in this object's local space, so its magnitude is the distance to
      // it.
      if (relative.magnitude < magnitudeMax ) {
        currentWaypoint++;
        if (currentWaypoint >= WaypointCam.waypoints.Length) {
          currentWaypoint = 0;
        }
      }
    }
  }

}
