/*
 * Keeps one static stack of back actions that every screen shares. The menu scene seeds it with a
 * quit action, panels and popups push an action when they open and pop it when they close, and the
 * on-screen back button or the Escape key runs the top action. StartScene pushes an action that
 * pops itself and reloads the scene it was called from, so going back from a loaded scene returns
 * there. The static wasCalled flag keeps Escape from acting again for half a second after each
 * back action.
 */
using UnityEngine;
using System.Collections.Generic;
using FenriVo;

public class BackButton : MonoBehaviour {

	/// <summary>
	/// This is the build index of the scene that resets the stack, and only in that scene is the
	/// list created or cleared.
	/// </summary>
	private const int menuScene = 1;
	private const bool logEvents = true;

	public UIButton uIButtonBack;
	public UIButton[] uIbuttonsStartScene;
	public string[] sceneNames;

	public delegate void Action ();

	static List<Action> onBackPressed;

	static bool wasCalled = false;

	void Awake()
	{
		if (Application.loadedLevel == menuScene) {
			if (onBackPressed == null) {
				onBackPressed = new List<Action> ();
			} else {
				onBackPressed.Clear ();
			}
			// The quit action sits at the bottom of the stack, so when nothing else has been
			// pushed, back quits the app.
			AddAction (delegate() {
				Debug.Log ("Action Quit");
				Application.Quit ();
			});
		}

		if (uIButtonBack) {
			EventDelegate.Add (uIButtonBack.onClick, delegate() {
				ExecuteBackAction ();
			});
		}

		for (int i = 0; i < Mathf.Min(uIbuttonsStartScene.Length, sceneNames.Length); i++) {
			// Copying i gives each click closure its own index, because a closure over the shared
			// loop variable would see its final value.
			int temp_index = i;
			if (uIbuttonsStartScene [temp_index] != null && sceneNames[temp_index]!= string.Empty) {
				EventDelegate.Add (uIbuttonsStartScene [temp_index].onClick, delegate() {
					StartScene (sceneNames[temp_index]);
				});
			}
		}
		wasCalled = false;
	}

	public static void AddAction (Action action) {
		try {
			// If no menu-scene Awake has run yet, the list is null, so the add fails and is only
			// logged.
			onBackPressed.Add (action);
			Debug.Log ("Added, total actions: " + onBackPressed.Count);
		} catch (System.NullReferenceException nullExc) {
			Debug.LogWarning ("Check back button script. Exception has occurred when trying to add action to list");
		}
	}

	public static void RemoveLastAction () {
		try {
			// This pops the top action. On an empty list Count-1 is -1, and the out-of-range
			// exception is logged instead.
			onBackPressed.RemoveAt (onBackPressed.Count-1);
			Debug.Log ("Removed, total actions: " + onBackPressed.Count);
		} catch (System.NullReferenceException nullExc) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Check back button script. Exception has occurred when trying to remove action from list");
		} catch (System.ArgumentOutOfRangeException argExc) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Back button list argument becomes zero or less");
		}
	}

	public void ExecuteBackAction () {
		try {
			Debug.Log ("Back pressed, action index = " + (onBackPressed.Count-1));
			wasCalled = true;
			// Only the newest action runs, and it stays in the list, so the action itself or its
			// owner must pop it.
			onBackPressed [onBackPressed.Count - 1] ();
			// A held key acts once, on the frame it goes down, and the 0.5 s flag then blocks
			// Escape for half a second.
			Invoke ("SetWasCalledFalse", 0.5f);
		} catch (System.NullReferenceException nullExc) {
			Debug.LogWarning ("MAD TEMPLATE WARNING: Check back button script. Exception has occurred when trying to execute back action to list");
			Application.Quit ();
		}
	}


	public static void StartScene (string scene_name) {
		// The current index is captured now, so the back action reloads this scene after the new
		// one has loaded.
		int currentLevel = Application.loadedLevel;
		AddAction (delegate {
			RemoveLastAction ();
			Application.LoadLevel (currentLevel);
		});
		Application.LoadLevel (scene_name);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && !wasCalled) {
			ExecuteBackAction ();
		}
	}

	void SetWasCalledFalse () {
		wasCalled = false;
	}
}
