/*
 * Randomizes which child groups of the section object survive. After building, it keeps a random
 * number of groups between the description's minimum and maximum and destroys the rest, chosen at
 * random.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace TrackSections
{
	public class RandomGroupSection : GameObjectSection
	{
		private string[] gameObjectNames;

		public RandomGroupSection (TrackSectionDescription trackSectionDescription, string[] gameObjectNames) : base (trackSectionDescription, gameObjectNames)
		{
		}

		public RandomGroupSectionDescription randomGroupSectionDescription {
			get {
				return trackSectionDescription as RandomGroupSectionDescription;
			}
		}

		public override void initialize (LevelContext levelContext)
		{
			base.initialize(levelContext);

			List<GameObject> groups = GameObjectUtils.FindChildrenListWithName(gameObject,randomGroupSectionDescription.groupName);
			// The upper bound is passed as max + 1 so that maxGroupsToShow itself can be drawn if
			// RangeInt excludes its upper bound.
			int groupsToShow = RandomUtils.RangeInt(randomGroupSectionDescription.minGroupsToShow,randomGroupSectionDescription.maxGroupsToShow + 1);
			// With 5 groups and 2 to show, 3 are destroyed; if more are to be shown than exist,
			// none are.
			int groupsToDestroy = MathUtils.MaxInt2(0,groups.Count - groupsToShow);
			for(int i = 0;i < groupsToDestroy;i++) {
				GameObject group = RandomUtils.PickRandomFromArray(groups);
				groups.Remove(group);
				GameObject.Destroy(group);
			}
		}

	}
}
