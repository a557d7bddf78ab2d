using UnityEngine;
using AnimationOrTween;

//-------------------------------------------------------------------------------
#region Tween enumerations

namespace AnimationOrTween
{
	/// <summary>
	/// Describes what kind of event will trigger the animation.
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// Values ending in True or False fire only for that state; plain values fire on either
		/// state.
		/// </summary>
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

	/// <summary>
	/// Direction, used to know what to do when the PlayTween receives such a notification.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Numeric values matter: Reverse and Forward are signs that can multiply a play direction,
		/// and Toggle is zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// This enum describes what happens after animation finishes playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction, so the finishing direction can be compared to decide when to
		/// disable.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// This enum describes whether the target is enabled before playing.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing leaves a disabled target disabled, so its animation will not be seen.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
#endregion
