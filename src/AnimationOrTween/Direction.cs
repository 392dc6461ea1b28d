using UnityEngine;
using AnimationOrTween;
namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation will progress toward.
	/// </summary>
    public enum Direction
    {
		/// <summary>
		/// Progress toward the backward of animation period.
		/// </summary>
        Reverse = -1,
		/// <summary>
		/// Toggle without regard of current animation direction
		/// </summary>
        Toggle = 0,
		/// <summary>
		/// Progress toward the forward of animation period.
		/// </summary>
        Forward = 1,
    }
}
