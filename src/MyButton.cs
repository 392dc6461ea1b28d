/*
 * Runs the onClick delegate list when the object gets the OnClick message, provided the list holds
 * a valid delegate.
 */
using System.Collections.Generic;
using UnityEngine;


public class MyButton : MonoBehaviour {

	public List<EventDelegate> onClick = new List<EventDelegate>();

	private void OnClick()
	{
		if (EventDelegate.IsValid(onClick))
			EventDelegate.Execute(onClick);
	}
}
