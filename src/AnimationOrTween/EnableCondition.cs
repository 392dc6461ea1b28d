using UnityEngine;
using AnimationOrTween;
namespace AnimationOrTween
{
	/// <summary>
	/// State the the game object should be in when getting the enable command, if it's disabled.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values keep serialized settings stable if members are reordered.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
