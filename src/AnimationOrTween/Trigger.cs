using UnityEngine;
using AnimationOrTween;
namespace AnimationOrTween
{
	/// <summary>
	/// Known triggers to invoke animations
	/// </summary>
    public enum Trigger
    {
		/// <summary>
		/// OnClick event
		/// </summary>
        OnClick,
		/// <summary>
		/// OnHover (true or false) event
		/// </summary>
        OnHover,
		/// <summary>
		/// OnPress (true or false) event
		/// </summary>
        OnPress,
		/// <summary>
		/// Triggers when hovering begins
		/// </summary>
        OnHoverTrue,
		/// <summary>
		/// Triggers when hovering ends
		/// </summary>
        OnHoverFalse,
		/// <summary>
		/// Triggers when user begins clicking
		/// </summary>
        OnPressTrue,
		/// <summary>
		/// Triggers when user releases button
		/// </summary>
        OnPressFalse,
		/// <summary>
		/// OnActivate event
		/// </summary>
        OnActivate,
		/// <summary>
		/// Triggers when this game object become active
		/// </summary>
        OnActivateTrue,
		/// <summary>
		/// Triggers when this game object become inactive
		/// </summary>
        OnActivateFalse,
		/// <summary>
		/// Triggers when user clicks this game object twice in rows
		/// </summary>
        OnDoubleClick,
		/// <summary>
		/// Triggers on both OnSelectTrue and OnSelectFalse
		/// </summary>
        OnSelect,
		/// <summary>
		/// Triggers when OnSelect envent's argument is true
		/// </summary>
        OnSelectTrue,
		/// <summary>
		/// Triggers when OnSelect envent's argument is false
		/// </summary>
        OnSelectFalse
    }
}
