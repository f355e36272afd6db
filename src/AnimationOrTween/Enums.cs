using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Which events will activate the tween.
	/// </summary>
	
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
	
	/// <summary>
	/// Play-style -- forward, reverse, or toggle.
	/// </summary>
	
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	
	/// <summary>
	/// Whether tweening is disabled after it has finished tweening.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction: -1 for reverse, 0 for none, 1 for forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// Conditions of enabling the widget before playing the tweening animation.
	/// It used when the Tween Target is disabled, this means the Tween won't work.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values keep serialized settings stable, because Unity stores enums as their
		/// integer values.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
