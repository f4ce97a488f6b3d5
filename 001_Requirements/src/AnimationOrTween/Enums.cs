using UnityEngine;

namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
	// Direction of the tween
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	// When the object is enabled, this is the action that will take place
	public enum EnableCondition { DoNothing, EnableThenPlay, }

	// When an item is disabled, this is the action that will take place
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
