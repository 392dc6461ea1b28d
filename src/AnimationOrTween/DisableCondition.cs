using UnityEngine;
using AnimationOrTween;
namespace AnimationOrTween
{
	/// <summary>
	/// State the the game object should be in after complete playing
	/// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Values match Direction: -1 reverse, 1 forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
