/*
 * Holds a static ForceToSpeaker method that takes no arguments and can be called without an
 * instance.
 */
using UnityEngine;

public class iPhoneSpeaker : MonoBehaviour 
{
	public static void ForceToSpeaker ()
	{
	}	
}
