/*
 * A player-approach animated section whose animated object is one child named pillar, chosen at
 * random each time GetGameObjectToAnimate is called.
 */
using UnityEngine;
using Requirements;
using Modifiers;
using Utils;

namespace TrackSections
{
	public class FallingPillarSection : AnimateOnPlayerApproachSection
	{
		public FallingPillarSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base (trackSectionDescription, gameObjectNames)
		{
		}

		protected override GameObject GetGameObjectToAnimate ()
		{
			GameObject[] pillars = GameObjectUtils.FindChildrenWithName (gameObject, "pillar");
			return RandomUtils.PickRandomFromArray (pillars);
		}
	}
}
