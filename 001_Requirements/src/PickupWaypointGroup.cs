/*
 * Holds the PickupWaypoint components of one group, ordered along their track object, and turns
 * them into fish pickup positions and rotations. CreatePickups samples the iTween path through the
 * waypoint positions at a step derived from its length, interpolates the waypoint rotations at the
 * same ratios, and hands both lists to the fish pickup generator under the first waypoint's
 * parent. ReturnFishPickupsToPool later searches that same parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class PickupWaypointGroup {

  private PickupWaypoint[] pickupWaypoints;

  public PickupWaypointGroup(PickupWaypoint[] pickupWaypoints) {
    this.pickupWaypoints = pickupWaypoints;   
  }

  public static PickupWaypointGroup CreateFromGroupGameObject(GameObject groupGameObject, TrackObject trackObject) {
    PickupWaypoint[] pickupWaypoints = GameObjectUtils.FindComponentsInChildren<PickupWaypoint>(groupGameObject, 0);
    // A group object with no waypoints yields null, which callers skip.
    if (pickupWaypoints.Length > 0) {
      Vector3 startWaypointPosition = trackObject.GetStartWaypointPosition();
      Vector3 endWaypointPosition = trackObject.GetEndWaypointPosition();
      // sort these waypoints by their closest point on the track path
      // so that iTween can generate a path that closely follows the track
      Array.Sort(pickupWaypoints, (PickupWaypoint x, PickupWaypoint y) =>
      {
        float xT = MathUtils.GetTOnLine(endWaypointPosition, startWaypointPosition, x.cachedTransform.position);
        float yT = MathUtils.GetTOnLine(endWaypointPosition, startWaypointPosition, y.cachedTransform.position);
        // The comparison is reversed, so waypoints sort by descending GetTOnLine(end, start,
        // position).
        if (xT < yT) {
          return 1;
        } else if (yT < xT) {
          return -1;
        } else {
          return 0;
        }
      });
      return new PickupWaypointGroup(pickupWaypoints);
    }
    return null;
  }

  // (re)generate the contents of these pickup waypoints
  public void CreatePickups(LevelContext levelContext, TrackSections.TrackSection trackSection) {
    Vector3[] pickupPoints = new Vector3[this.pickupWaypoints.Length];
    Quaternion[] pickupRotations = new Quaternion[this.pickupWaypoints.Length];
    for (int i = 0; i < this.pickupWaypoints.Length; i++) {
      pickupPoints[i] = this.pickupWaypoints[i].cachedTransform.position;
      pickupRotations[i] = this.pickupWaypoints[i].cachedTransform.rotation;
    }

    List<Vector3> pickupPositions = new List<Vector3>();
    List<Quaternion> pickupRotationList = new List<Quaternion>();

    // generate a list of fishes from the given pickup waypoints
    float step = GetPickupStepSize(GetWaypointPathLength(pickupPoints));
    // Positions and rotations use the same ratio, so pickupPositions[i] pairs with
    // pickupRotationList[i].
    for (float t = 0f; t < 1f; t += step) {
      pickupPositions.Add(GetPointOnWaypointPath(pickupPoints, t));
      pickupRotationList.Add(GetRotationOnWaypointPath(pickupRotations, t));
    }

    // generate the actual fishes for the pickups
    MainGame.instance.fishPickupGenerator.GenerateFishPickups(levelContext, pickupPositions, pickupRotationList, GetPickupParent(), trackSection);
  }

  private Transform GetPickupParent() {
    return this.pickupWaypoints[0].cachedTransform.parent;
  }

  private float GetPickupStepSize(float pathLength) {
    float pickupStepSize = 1f;
    if (pathLength > 0f) {
      // About 0.4 pickups per unit of length, plus one: a 10-unit path gives 4, a step of 0.2, and
      // samples at t = 0, 0.2, 0.4, 0.6, 0.8. A path of length 0 keeps the step at 1, which gives
      // a single pickup at t = 0.
      int pickupCount = Mathf.FloorToInt(pathLength * 0.4f);
      pickupStepSize = 1f / (pickupCount + 1);
    }
    return pickupStepSize;
  }

  public Vector3 GetPointOnWaypointPath(Vector3[] points, float ratio) {
    if (points.Length > 1) {
      // Two or more points go through iTween's path; a single waypoint is returned as is.
      return iTween.PointOnPath(points, ratio);
    }

    return points[0];
  }

  public Quaternion GetRotationOnWaypointPath(Quaternion[] rotations, float ratio) {
    // only interpolate normally on paths with at least 2 waypoints
    if (rotations.Length > 1) {
      // floor the ratio so that it maps to the start or endpoints at the extreme end of the range
      if (ratio >= 1f) {
        // Without this, ratio 1 would give lowerIndex = Length - 1, and lowerIndex + 1 would run
        // past the end.
        return rotations[rotations.Length - 1];
      }
      int lowerIndex = Mathf.FloorToInt((rotations.Length - 1) * ratio);
      float step = 1f / (rotations.Length - 1);
      // With 3 rotations and ratio 0.75: lowerIndex = 1, step = 0.5 and t = 0.5, which lands
      // halfway between rotations[1] and rotations[2].
      float t = (ratio - (lowerIndex * step)) / step;
      Quaternion lowerRotation = rotations[lowerIndex];
      Quaternion upperRotation = rotations[lowerIndex + 1];
      return Quaternion.Lerp(lowerRotation, upperRotation, t);
    }

    return rotations[0];
  }
  public float GetWaypointPathLength(Vector3[] points) {
    // Checks the group's own waypoint count, which equals points.Length when called from
    // CreatePickups; one waypoint gives length 0.
    if (this.pickupWaypoints.Length > 1) {
      return iTween.PathLength(points);
    }
    return 0f;
  }

  public void ReturnFishPickupsToPool() {
    // Collects every FishPickup and TokenPickup under the shared parent and calls Destroy on each
    // one.
    FishPickup[] fishPickups = GetPickupParent().gameObject.GetComponentsInChildren<FishPickup>();
    foreach (FishPickup fishPickup in fishPickups) {
      fishPickup.Destroy();
    }
    TokenPickup[] tokenPickups = GetPickupParent().gameObject.GetComponentsInChildren<TokenPickup>();
    foreach (TokenPickup tokenPickup in tokenPickups) {
      tokenPickup.Destroy();
    }
  }
}
