/*
 * Turns a section's icicle children into falling hazards. After the base section is built, a
 * random subset of icicles gets an animation player that starts once the player is within a set
 * distance, and every icicle not chosen is deactivated. An active LessIciclePowerup lowers both
 * the chance that any icicle falls and how many fall.
 */
using UnityEngine;
using System.Collections.Generic;
using Requirements;
using Utils;

namespace TrackSections
{
	public class FallingIciclesSection : GameObjectSection
	{
		public FallingIciclesSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base (trackSectionDescription, gameObjectNames)
		{
		}

		public FallingIciclesSectionDescription fallingIciclesSectionDescription {
			get {
				return (FallingIciclesSectionDescription)trackSectionDescription;
			}
		}

		public override void initialize (LevelContext levelContext)
		{
			base.initialize (levelContext);

			List<GameObject> icicles = new List<GameObject> ();
			icicles.AddRange (GameObjectUtils.FindChildrenWithName (gameObject, "icicle", 1));
		
			// The chance defaults to 1. A powerup with percentLess 25 gives 1 - 0.25 = 0.75, so
			// about three rolls in four still drop icicles.
			float iciclesFellChance = 1;
			LessIciclePowerup lessIciclePowerup = levelContext.GetPlayerController ().GetActivePowerup<LessIciclePowerup> ();
			if (lessIciclePowerup != null) {
				iciclesFellChance = 1 - (0.01f * lessIciclePowerup.lessIciclePowerupDescription.percentLess);
			}

			if (Random.value <= iciclesFellChance) {
				int iciclesToFall = fallingIciclesSectionDescription.iciclesToFall;
				if (lessIciclePowerup != null) {
				
					// With the powerup the count drops by one but never below one: 3 becomes 2,
					// and 1 stays 1.
					iciclesToFall = Mathf.Max(fallingIciclesSectionDescription.iciclesToFall - 1,1);
				}

				for (int i = 0; i < iciclesToFall; i++) {
					GameObject icicle = RandomUtils.PickRandomFromArray (icicles);
					// Removing the pick stops it from being chosen twice and keeps it out of the
					// deactivation loop below.
					icicles.Remove (icicle);
					TrackObjectAnimationPlayer trackObjectAnimationPlayer = icicle.AddComponent<TrackObjectAnimationPlayer> ();
					trackObjectAnimationPlayer.animationName = fallingIciclesSectionDescription.animationName;
					trackObjectAnimationPlayer.requirement = new DistanceToPlayerRequirement (fallingIciclesSectionDescription.distanceToPlayer, icicle.transform);
					icicle.renderer.enabled = false;
				}
			}

		
			// Only icicles that were never picked remain here; if the chance roll failed, that is
			// all of them.
			foreach (GameObject icicle in icicles) {
				icicle.SetActive (false);
			}
		}
	}
}
