/*
 * Wraps one instantiated track prefab and answers path queries about it, treating the path as the
 * straight segment from the start waypoint to the end waypoint. Waypoints are found lazily and
 * ordered by following nextWaypoint links. Pickup groups come from children tagged PickupGroup,
 * plus a default group built from the whole object. The constructor instantiates the prefab,
 * optionally mirrors it, and then builds the default group, so the group's sort sees the mirrored
 * layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class TrackObject {

  private GameObject _gameObject;
  private Transform _transform;

  private TrackWaypoint[] _waypoints;
  private PickupWaypointGroup[] _pickupWaypointGroups;

  /// <summary>
  /// Built from every PickupWaypoint under the root object; null when there are none.
  /// </summary>
  private PickupWaypointGroup defaultPickupWaypointGroup;
  private float _pathLength;

  public GameObject gameObject {
    get { return _gameObject; }
  }

  public Transform transform {
    get { return _transform; }
  }

  public TrackWaypoint[] waypoints {
    get {
      if (_waypoints == null) {
        // Components arrive in hierarchy order. The loop then overwrites the array in link order,
        // so _waypoints[0] is the start waypoint and the last filled slot is the end.
        _waypoints = this.gameObject.GetComponentsInChildren<TrackWaypoint>();
        int i = 0;
        for (TrackWaypoint waypoint = FindStartWaypoint(_waypoints); waypoint != null; waypoint = waypoint.nextWaypoint) {
          _waypoints[i++] = waypoint;
        }
        if (GameConstants.DEBUG) {
          DebugUtils.AssertTrue(_waypoints != null && _waypoints.Length > 0, "Waypoints not defined for track object " + this.gameObject.name);
          // debug code
          foreach (TrackWaypoint waypoint in _waypoints) {
            if (waypoint.nextWaypoint == null && waypoint.prevWaypoint == null) {
              Debug.Log("Orphaned waypoint at " + waypoint.cachedTransform.position + " in track object " + this.gameObject.name);
            }
          }
        }
        // Trims the array to the chain length. With six components and a chain of four from the
        // start, slots 4 and 5 are dropped; with no start waypoint the array ends up empty.
        System.Array.Resize(ref _waypoints, i);
      }
      return _waypoints;
    }
  }

  public PickupWaypointGroup[] pickupWaypointGroups {
    get {
      if (_pickupWaypointGroups == null) {
        // Groups with no PickupWaypoint children come back null and are left out.
        GameObject[] pickupWaypointGroupGameObjects = GameObjectUtils.FindChildrenWithTag(this.gameObject, "PickupGroup");
        List<PickupWaypointGroup> pickupWaypointGroups = new List<PickupWaypointGroup>();
        foreach (GameObject pickupWaypointGroupGameObject in pickupWaypointGroupGameObjects) {
          PickupWaypointGroup pickupWaypointGroup = PickupWaypointGroup.CreateFromGroupGameObject(pickupWaypointGroupGameObject, this);
          if (pickupWaypointGroup != null) {
            pickupWaypointGroups.Add(pickupWaypointGroup);
          }
        }
        _pickupWaypointGroups = pickupWaypointGroups.ToArray();
      }
      return _pickupWaypointGroups;
    }
  }

  public TrackObject(string name, bool flipped) {
    _gameObject = MainController.instance.InstantiateGameObjectUnderRootScene(name);
    _transform = this.gameObject.transform;
    if (flipped) {
      // Reading waypoints inside Flip fills the waypoint cache during construction.
      this.Flip();
    }
    defaultPickupWaypointGroup = PickupWaypointGroup.CreateFromGroupGameObject(this.gameObject, this);
  }

  private void Flip() {
    // Mirrors the object across its local X axis, then negates each waypoint's world yaw.
    this.transform.localScale = new Vector3(
      -transform.localScale.x,
      transform.localScale.y,
      transform.localScale.z);
    foreach (TrackWaypoint waypoint in this.waypoints) {
      Quaternion rotation = waypoint.cachedTransform.rotation;
      Vector3 euler = rotation.eulerAngles;
      rotation.eulerAngles = new Vector3(
        euler.x,
        -euler.y,
        euler.z);
      waypoint.cachedTransform.rotation = rotation;
    }
  }

  private TrackWaypoint FindStartWaypoint(TrackWaypoint[] waypoints) {
    foreach (TrackWaypoint waypoint in waypoints) {
      if (waypoint.IsStartWaypoint()) {
        return waypoint;
      }
    }
    return null;
  }

  public TrackWaypoint GetStartWaypoint() {
    // Relies on the ordered waypoints; with an empty array these indexers throw
    // IndexOutOfRangeException.
    return waypoints[0];
  }

  public TrackWaypoint GetEndWaypoint() {
    return waypoints[waypoints.Length - 1];
  }

  public Vector3 GetStartWaypointPosition() {
    return GetStartWaypoint().cachedTransform.position;
  }

  public Vector3 GetEndWaypointPosition() {
    return GetEndWaypoint().cachedTransform.position;
  }

  public void MatchPositionOffset(Vector3 newPosition, Vector3 existingPosition) {
    // Moves the whole object by the difference: an existing (0,0,5) and a new (10,0,5) shift it by
    // +10 on X.
    this.transform.position += newPosition - existingPosition;
  }

  // Rotate this track object around the Y-axis
  // in order to match its rotation to a given position
  public void MatchRotationOffset(Quaternion rotation, Quaternion existingRotation, Vector3 rotateCenter) {
    // Only yaw is matched. DeltaAngle gives the shortest signed difference, so an existing 350 and
    // a target of 10 give 20 degrees, not -340. The object turns about rotateCenter, which stays
    // fixed.
    Vector3 deltaEularAngles = new Vector3(0, Mathf.DeltaAngle(existingRotation.eulerAngles.y, rotation.eulerAngles.y), 0);
    float deltaAngle;
    Vector3 deltaAxis;
    Quaternion.Euler(deltaEularAngles).ToAngleAxis(out deltaAngle, out deltaAxis);
    this.transform.RotateAround(rotateCenter, deltaAxis, deltaAngle);
  }

  public void MatchStartWaypointToDirectionalPosition(DirectionalPoint3 directionalPoint) {
    TrackWaypoint startWaypoint = GetStartWaypoint();
    Transform transform = startWaypoint.cachedTransform;
    // Position goes first because the pivot is read after the move, so the waypoint already sits
    // on the target point and rotating about it keeps it there.
    MatchPositionOffset(directionalPoint.position, transform.position);
    MatchRotationOffset(directionalPoint.rotation, transform.rotation, transform.position);
  }

  public void MatchEndWaypointToDirectionalPosition(DirectionalPoint3 directionalPoint) {
    TrackWaypoint endWaypoint = GetEndWaypoint();
    Transform transform = endWaypoint.cachedTransform;
    MatchPositionOffset(directionalPoint.position, transform.position);
    MatchRotationOffset(directionalPoint.rotation, transform.rotation, transform.position);
  }

  public bool IsPointPastTrack(Vector3 point) {
    TrackWaypoint endWaypoint = GetEndWaypoint();
    // Projects the offset onto the end waypoint's forward direction; zero or positive means the
    // point lies on or beyond the plane through the end waypoint that faces that way.
    float delta = Vector3.Dot(point - endWaypoint.cachedTransform.position, endWaypoint.forward);
    return delta >= 0;
  }

  // whether point A appears before point B in the path of the track object
  public bool IsPointABeforeBOnTrackPath(Vector3 pointA, Vector3 pointB) {
    Vector3 startPosition = GetStartWaypointPosition();
    Vector3 endPosition = GetEndWaypointPosition();
    float t1 = MathUtils.GetTOnLine(endPosition, startPosition, pointA);
    float t2 = MathUtils.GetTOnLine(endPosition, startPosition, pointB);
    return t1 < t2;
  }

  public virtual Vector3 GetClosestPointOnTrackPath(Vector3 point) {
    return MathUtils.GetClosestPointOnLine(GetEndWaypointPosition(), GetStartWaypointPosition(), point);
  }

  public virtual Vector3 GetForwardVectorAtPoint(Vector3 point, float speed) {
    Vector3 vector = GetEndWaypoint().forward.normalized;
    // The horizontal parts come from the end waypoint's forward and the Y part from the slope of
    // the start-to-end direction; the result is not renormalized.
    vector.y = (GetEndWaypointPosition() - GetStartWaypointPosition()).normalized.y;
    return vector;
  }

  // retrieves the y value of the closest point to this track object for the given vector
  public virtual float GetCameraHeightAtPoint(Vector3 point) {
    return GetClosestPointOnTrackPath(point).y;
  }

  // retrieves the rotation value of the closest point to this track object for the given vector
  public virtual Quaternion GetCameraRotationAtPoint(Vector3 point) {
    // return the orientation of the last waypoint cachedTransform
    return GetEndWaypoint().cachedTransform.rotation;
  }

  // calculates the change in euler angle per Vector3 unit of this trackpath
  public virtual Vector3 GetEularAngleDeltaPerPathLengthUnit() {
    // If DeltaEularAngles gives a Y difference of 90 over a 45-unit path, the result is 2 per
    // unit.
    return MathUtils.DeltaEularAngles(GetStartWaypoint().cachedTransform.eulerAngles, GetEndWaypoint().cachedTransform.eulerAngles) / this.pathLength;
  }

  // this method calculates the vector that points upwards relative to the trackobject, at the given
  // vector
  public virtual Vector3 GetUpVector(Vector3 point) {
    return GetStartWaypoint().cachedTransform.up;
  }

  public virtual float CalculatePathLength() {
    // Straight-line distance: a start at (0,0,0) and an end at (0,-3,4) give 5.
    return (GetStartWaypointPosition() - GetEndWaypointPosition()).magnitude;
  }

  public float pathLength {
    get {
      // A path of true length 0 recomputes on every access, because 0 also marks "not cached".
      if (_pathLength == 0f) {
        _pathLength = CalculatePathLength();
      }
      return _pathLength;
    }
  }

  public virtual float GetPathLengthTravelled(Vector3 point) {
    return pathLength * MathUtils.GetTOnLine(GetStartWaypointPosition(), GetEndWaypointPosition(), point);
  }

  // this method populates the points in the pickup waypoint group, and spawns pickup objects on the given waypoints
  public void CreatePickups(LevelContext levelContext, TrackSections.TrackSection trackSection) {
    // Fills the default group when present, plus one tagged group chosen at random on each call.
    if (defaultPickupWaypointGroup != null) {
      defaultPickupWaypointGroup.CreatePickups(levelContext, trackSection);
    }
    if (pickupWaypointGroups.Length > 0) {
      PickupWaypointGroup randPickupWaypointGroup = RandomUtils.PickRandomFromArray<PickupWaypointGroup>(pickupWaypointGroups);
      randPickupWaypointGroup.CreatePickups(levelContext, trackSection);
    }
  }

  public void Destroy() {
    if (defaultPickupWaypointGroup != null) {
      // Pickups are cleared before the object is destroyed, while the waypoints and their parent
      // transforms are still reachable; this may build pickupWaypointGroups for the first time.
      defaultPickupWaypointGroup.ReturnFishPickupsToPool();
    }
    foreach (PickupWaypointGroup pickupWaypointGroup in this.pickupWaypointGroups) {
      pickupWaypointGroup.ReturnFishPickupsToPool();
    }
    if (this.gameObject != null) {
      UnityEngine.Object.Destroy(this.gameObject);
      _gameObject = null;
    }
  }
}
