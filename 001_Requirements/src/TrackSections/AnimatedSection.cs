/*
 * A game-object track section that attaches a TrackObjectAnimationPlayer to one of its objects
 * during initialize and hands it an animation name and a requirement. Subclasses choose when the
 * animation plays by overriding GetRequirementToAnimate; this base returns null. The animated
 * object and the requirement are resolved on first use and cached.
 */
using Requirements;
using TrackSections;

namespace TrackSections {
	public class AnimatedSection : GameObjectSection {
		private Requirement _requirement;
		private UnityEngine.GameObject _animateGameObject;
		
		public AnimatedSection(TrackSectionDescription trackSectionDescription, string[] gameObjectNames) 
			: base(trackSectionDescription, gameObjectNames) {

		}
		
		public override void initialize(LevelContext levelContext) {
			base.initialize(levelContext);
			// Runs after base.initialize. Each call adds another player component to the animated
			// object.
			var trackObjectAnimator = animateGameObject.AddComponent<TrackObjectAnimationPlayer>();
			trackObjectAnimator.animationName = GetAnimationName();
			trackObjectAnimator.requirement = requirement;
		}

		public AnimatedSectionDescription animatedSectionDescription {
			get {
				return (AnimatedSectionDescription)trackSectionDescription;
			}
		}
		
		public Requirement requirement {
			get {
				// A null result is not cached, so GetRequirementToAnimate runs again on every read
				// until it returns a value.
				if (_requirement == null)
					_requirement = GetRequirementToAnimate();
				return _requirement;
			}
		}
		
		public UnityEngine.GameObject animateGameObject {
			get {
				if (_animateGameObject == null) {
					_animateGameObject = GetGameObjectToAnimate();
				}
				return _animateGameObject;
			}
		}
		
		protected virtual UnityEngine.GameObject GetGameObjectToAnimate() {
			UnityEngine.GameObject gameObjectToAnimate = gameObject;
			if (animatedSectionDescription.animateObjectName != null) {
				// FindChild returns null when no child has that name, which makes the gameObject
				// access throw.
				gameObjectToAnimate = gameObject.transform.FindChild(animatedSectionDescription.animateObjectName).gameObject;
			}
			return gameObjectToAnimate; 		
		}
		
		public virtual Requirement GetRequirementToAnimate() {
			return null;
		}
		
		public virtual string GetAnimationName() {
			return animatedSectionDescription.animationName;
		}
	}
}
