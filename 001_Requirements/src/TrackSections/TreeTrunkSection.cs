/*
 * Makes a section whose content spins around its axis under player steering. initialize removes
 * one random obstacle group and sets a random starting rotation. While the player is inside,
 * Update turns left or right input, matched to the player's side of the start-to-end line, into a
 * per-frame spin and eases the spin to a stop otherwise. It also leans the player by their
 * distance from the path and drives a looping sound from the spin speed. reverseRotation mirrors
 * both spin and lean.
 */
using Requirements;
using Modifiers;
using UnityEngine;
using System.Collections.Generic;
using Utils;

namespace TrackSections
{
	public class TreeTrunkSection : GameObjectSection
	{
		const float MAX_ROTATE_SPEED = 60f;
		const float ROTATION_STOP_DAMPING = 3f;
		AudioSource audio;
		float rotateSpeed = 0f;
		bool reverseRotation = false;
		bool active = false; 
		Transform contentTransform;

		public TreeTrunkSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames, bool reverseRotation)
			: base (trackSectionDescription, gameObjectNames)
		{
			this.reverseRotation = reverseRotation;
		}

		public override void initialize (LevelContext levelContext)
		{
			base.initialize (levelContext);
			audio = gameObject.audio;
			audio.loop = true;
			contentTransform = gameObject.transform.FindChild ("content");
			
			List<GameObject> obstacles = GameObjectUtils.FindChildrenListWithName(contentTransform.gameObject,"ObstacleGroup");
			if(obstacles.Count > 0) {
				GameObject obstacle = RandomUtils.PickRandomFromArray(obstacles);
				GameObject.Destroy(obstacle);
			}
			
			// Random.Range with integer arguments excludes 360, so the start angle is 0 to 359
			// degrees.
			RotateTreeTrunk (Random.Range (0, 360));
		}

		public override void Update ()
		{
			MonsterController monsterController = MainGame.instance.playerController;
			float? newRotateSpeed = null;
			if (active && !monsterController.IsDead () && !monsterController.IsOffGroundLongEnough()) {
				Transform monsterTransform = monsterController.cachedTransform;
				Vector3 closestPoint = GetClosestPointOnPathFromPoint (monsterTransform.position);
				// This is a squared distance: the 2.05 threshold below means about 1.43 units, and
				// the lean is twice this squared value.
				float distanceFromTrackCenter = (monsterTransform.position - closestPoint).sqrMagnitude;
				float side = MathUtils.GetSideOfLine (startPoint.position, endPoint.position, monsterTransform.position);

				if (distanceFromTrackCenter >= 2.05f) {
					if (monsterController.HasInputLeft () && side > 0) {
						// Spin is in degrees per frame: 60 * deltaTime, so 1 at 60 frames per
						// second.
						newRotateSpeed = -60 * Time.deltaTime;
					} else if (monsterController.HasInputRight () && side < 0) {
						newRotateSpeed = 60 * Time.deltaTime;
					}
				}
		
				monsterController.leanAngle = distanceFromTrackCenter * 2f;
				if (side < 0) {
					monsterController.leanAngle *= -1f;
				}

				if (reverseRotation) {
					monsterController.leanAngle *= -1f;
				}
			}


			if (!newRotateSpeed.HasValue) {
				// Without steering input, the spin eases toward 0 by a fraction of 3 * deltaTime
				// per frame.
				rotateSpeed = Mathf.LerpAngle (rotateSpeed, 0, Time.deltaTime * ROTATION_STOP_DAMPING);
			} else {
				rotateSpeed = (float)newRotateSpeed;
				if (reverseRotation) {
					rotateSpeed = -rotateSpeed;
				}
			}

			RotateTreeTrunk (rotateSpeed);
			if (audio != null) {
				if (Mathf.Abs (rotateSpeed) >= 0.01f) {
					if (!audio.isPlaying) {
						AudioUtils.PlaySound (audio, audio.clip);
					}
					// Volume follows the per-frame spin, capped at 1, so at 120 frames per second
					// full steering gives 0.5.
					audio.volume = MathUtils.Min2 (Mathf.Abs (rotateSpeed), 1);
				} else {
					if (audio.isPlaying) {
						audio.Stop ();
					}
				}
			}
		}

		private void RotateTreeTrunk (float angle)
		{
			Vector3 newRotation = contentTransform.localEulerAngles;
			newRotation.z += angle;
			contentTransform.localEulerAngles = newRotation;
		}
	
		public override void OnPlayerEnter ()
		{
			active = true;
		}

		public override void OnPlayerExit ()
		{
			active = false;
			if (audio != null) {
				audio.Stop ();
			}
			MainGame.instance.playerController.leanAngle = 0;
		}
	}
}
