/*
 * Describes one kind of track section as read from XML and decides when it may be placed and how
 * likely it is. InitializeFromXml reads the mode and edge flags first, then builds explicit
 * requirement groups from one requirements element. The requirement property later joins an
 * implicit group, built from those flags, with the explicit group and caches the result.
 * GetWeightToAppear turns a base weight into the final weight through any modifiers whose own
 * conditions hold.
 */
using System;
using System.Xml;
using Requirements;
using Modifiers;
using Utils;

namespace TrackSections
{
	public abstract class TrackSectionDescription : Description
	{
		public TrackSectionMode trackSectionMode;
		public bool modeStart;
		public bool modeEnd;
		public bool hasStartEdge;
		public bool hasEndEdge;
		private bool _flipped;
		public bool randomFlip;
		public int startWidthType;
		public int endWidthType;
		public int startHeightType;
		public int endHeightType;
	
		private int baseWeight;
		private Requirement explicitRequirement;
		private Requirement explicitSlideBoostRequirement;
		private ValueModifier[] weightModifiers;


		private Requirement _requirement;
		private Requirement _slideTrackRequirement;

		public abstract TrackSection CreateTrackSection ();
	
		public TrackSectionDescription () : base()
		{
		}
	
		public override void InitializeFromXml (XmlElement element)
		{		
			base.InitializeFromXml (element);
			// Mode, modeStart and modeEnd must be read before the requirement groups, because the
			// parsing below filters children by them.
			trackSectionMode = ParseTrackSectionModeXmlAttribute (element, "mode");
			modeStart = ParseBoolXmlAttribute (element, "modeStart", false);
			modeEnd = ParseBoolXmlAttribute (element, "modeEnd", false);
			hasStartEdge = ParseBoolXmlAttribute (element, "startEdge", false);
			hasEndEdge = ParseBoolXmlAttribute (element, "endEdge", false);
			_flipped = ParseBoolXmlAttribute (element, "flipped", false);
			randomFlip = ParseBoolXmlAttribute (element, "randomFlip", false);
		
			explicitRequirement = ParseRequirementGroupFromChildXmlElement (element, "requirements", false);
			if (trackSectionMode == TrackSectionMode.Sliding) {
				// Only sliding sections get a second, boost-variant group, parsed from the same
				// requirements element.
				explicitSlideBoostRequirement = ParseRequirementGroupFromChildXmlElement (element, "requirements", true);
			}
			weightModifiers = ParseValueModifiersFromChildXmlElement (element, "weightModifiers");
			// Defaults to WEIGHT_MEDIUM, 240, when the attribute is absent.
			baseWeight = ParseIntXmlAttribute (element, "baseWeight", TrackSectionWeightConstants.WEIGHT_MEDIUM);
		}
	
		/// <summary>
		/// With randomFlip set, every read draws a new random value, so callers that need one
		/// consistent value must read it once.
		/// </summary>
		public bool flipped {
			get {
				if (randomFlip) {
					return RandomUtils.RandomBool();
				} else {
					return _flipped;
				}
			}
		}
	
		/// <summary>
		/// Works on a deep clone, so removing children never changes the loaded XML. When option is
		/// set, the boost variant is built by dropping the plain distance requirements that do not
		/// apply to a mode start or mode end; for the plain group of a sliding section, the ByBoost
		/// variants are dropped instead. Returns null when the element has no child with that name.
		/// </summary>
		private RequirementGroup ParseRequirementGroupFromChildXmlElement (XmlElement element, string childElementName,bool option)
		{
			XmlNode elementCopy = element.CloneNode (true);
			XmlElement requirementsElement = elementCopy [childElementName];
			if (requirementsElement != null) {
			
				if(option) {
					if (requirementsElement.HasChildNodes) {
						if (modeStart) {
							if (requirementsElement ["atLeastDistanceRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceRequirement"]);
							if (requirementsElement ["atLeastDistanceFromLastModeEndRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceFromLastModeEndRequirement"]);
						} else if (modeEnd) {
							if (requirementsElement ["atLeastDistanceFromLastModeStartRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceFromLastModeStartRequirement"]);		
						} else {
						
						}
					}
				} else if (trackSectionMode == TrackSectionMode.Sliding) {
					if (requirementsElement.HasChildNodes) {
						if (modeStart) {
							if (requirementsElement ["atLeastDistanceByBoostRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceByBoostRequirement"]);
							if (requirementsElement ["atLeastDistanceFromLastModeEndByBoostRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceFromLastModeEndByBoostRequirement"]);
						} else if (modeEnd) {
							if (requirementsElement ["atLeastDistanceFromLastModeStartByBoostRequirement"] != null) requirementsElement.RemoveChild (requirementsElement ["atLeastDistanceFromLastModeStartByBoostRequirement"]);		
						} else {
						
						}
					}	
				
				}
			
				RequirementGroup requirementGroup = new RequirementGroup ();
				requirementGroup.InitializeFromXml (requirementsElement);
				return requirementGroup;
			}
			return null;
	
		}
	
		private TrackSectionMode ParseTrackSectionModeXmlAttribute (XmlElement element, string attributeName)
		{
			String modeString = ParseStringXmlAttribute (element, "mode", null);
			if (modeString != null) {
				try {
					// Matching ignores case. An unknown name is logged and, like a missing
					// attribute, yields Normal.
					return (TrackSectionMode)Enum.Parse (typeof(TrackSectionMode), modeString, true);
				} catch {
					DebugUtils.Log (modeString + " is not a valid name for TrackSectionMode.");
				}
			}
			return TrackSectionMode.Normal;
		
		}
	
		public bool AreRequirementsSatisfied(LevelContext levelContext) {
			return requirement.IsSatisfied(levelContext);
		}
	
		/// <summary>
		/// Chooses the boost group only for sliding sections while the player controller's
		/// IsSlidingtrackIncrease flag is set. Each group is built on first use and then reused, so
		/// later flag changes switch between the two cached groups.
		/// </summary>
		public Requirement requirement
		{
			get
			{
				if(trackSectionMode == TrackSectionMode.Sliding && MainGame.instance.playerController.IsSlidingtrackIncrease) {
					if(_slideTrackRequirement == null) {
						_slideTrackRequirement = GetSlideTrackRequirement ();
					}
					return _slideTrackRequirement;
				}
				if(_requirement == null) {
					_requirement = GetRequirement();
				}
				return _requirement;	
			}
		}
	
		/// <summary>
		/// Both builders start from a fresh implicit group and add the explicit group, when
		/// present, as one nested requirement.
		/// </summary>
		private Requirement GetSlideTrackRequirement()
		{
			RequirementGroup requirements = GetImplicitRequirement();
			if (explicitSlideBoostRequirement != null) {
				requirements.AddRequirement (explicitSlideBoostRequirement);
			}
			return requirements;
		}
	
		private Requirement GetRequirement ()
		{
			RequirementGroup requirements = GetImplicitRequirement ();
			if (explicitRequirement != null) {
				requirements.AddRequirement (explicitRequirement);
			}
			return requirements;
		
		}
	
		/// <summary>
		/// Every section must differ from the last one and match its edge: a start edge needs the
		/// last section to end with an edge, and no start edge needs it not to. A section that only
		/// ends an edge must be at least 24 away from the last start edge. A modeStart section
		/// needs the last section to be Normal; any other section needs the last one in its own
		/// mode.
		/// </summary>
		protected virtual RequirementGroup GetImplicitRequirement()
		{
		
			RequirementGroup implicitRequirement = new RequirementGroup ();
			implicitRequirement.AddRequirement (new NotSameAsLastSectionRequirement (this));
			if (hasStartEdge) {
				implicitRequirement.AddRequirement (new HasEndEdgeInLastSectionRequirement ());
			} else {
				implicitRequirement.AddRequirement (new HasNoEndEdgeInLastSectionRequirement ());
			}
		
			if (hasEndEdge && !hasStartEdge) {
				implicitRequirement.AddRequirement (new AtLeastDistanceFromLastStartEdgeRequirement (24));
			}
		
			if (HasTag("no_consecutive")) {
				implicitRequirement.AddRequirement (new NotLastSectionWithTagRequirement ("no_consecutive"));
			}
			
			if(modeStart) {
				implicitRequirement.AddRequirement(new MatchLastTrackSectionModeRequirement(TrackSectionMode.Normal));
			} else {
				implicitRequirement.AddRequirement(new MatchLastTrackSectionModeRequirement(trackSectionMode));
			}
		
			return implicitRequirement;	
		}
	
		public int GetWeightToAppear(LevelContext levelContext)
		{
			float weight = GetBaseWeight(levelContext);
			
			if (weightModifiers != null) {
				foreach (ValueModifier weightModifier in weightModifiers) {
					if (weightModifier.IsRequirementSatisfied (levelContext)) {
						weight = weightModifier.Apply (weight, levelContext);
					}
				}
			}
			
			// Modifiers apply in order, each to the previous result, and the float is truncated:
			// if modifiers turn 240 into 100.9, 100 is returned.
			return (int)weight;
		}
			
	
		public virtual string[] GetGameObjectPrefabNames ()
		{
			return null;
		}
	
		public virtual int GetBaseWeight(LevelContext levelContext)
		{
			return baseWeight;
		}
	}
}
