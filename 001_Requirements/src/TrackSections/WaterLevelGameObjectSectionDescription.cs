/*
 * A plain object section whose placement also requires a LevelHeightRequirement built with 0 and
 * 1, added on top of every base implicit requirement.
 */
using UnityEngine;
using Requirements;

namespace TrackSections
{
	public class WaterLevelGameObjectSectionDescription : GameObjectSectionDescription
	{
		public WaterLevelGameObjectSectionDescription () : base ()
		{
		}
	
		protected override RequirementGroup GetImplicitRequirement ()
		{
			RequirementGroup implicitRequirement = base.GetImplicitRequirement ();
			implicitRequirement.AddRequirement (new LevelHeightRequirement (0, 1));
			return implicitRequirement;
		}
	}
}
