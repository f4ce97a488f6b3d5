/*
 * Variant of the player-approach animated section that picks its animation name at random from the
 * description's list instead of using a single name.
 */
using UnityEngine;
using Requirements;
using Modifiers;
using Utils;

namespace TrackSections
{
	public class RandomAnimateOnPlayerApproachSection : AnimateOnPlayerApproachSection
	{
		public RandomAnimateOnPlayerApproachSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base (trackSectionDescription, gameObjectNames)
		{
		}	

		public RandomAnimateOnPlayerApproachSectionDescription randomAnimateOnPlayerApproachSectionDescription {
			get {
				return (RandomAnimateOnPlayerApproachSectionDescription)trackSectionDescription;
			}
		}

		/// <summary>
		/// Each call picks anew, so two calls can return different names.
		/// </summary>
		public override string GetAnimationName ()
		{
			return RandomUtils.PickRandomFromArray (randomAnimateOnPlayerApproachSectionDescription.animationNames);
		}
	}
}
