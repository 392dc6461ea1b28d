/*
 * Slides a panel by its own height or width with a TweenPosition and ties it to the back stack.
 * Start works out the tween end point from the side the panel is docked to, and wires the
 * open/close button and an optional fade overlay whose click closes the panel. OpenPanel pushes a
 * back action and ClosePanel pops one, so each open must be matched by one close to keep the stack
 * aligned. The finish callbacks flip the arrow sprite and raise onOpened or onClosed.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(UIWidget))]
[RequireComponent (typeof(TweenPosition))]
public class DropDownPanel : MonoBehaviour {

	public enum PanelSide {Top, Bottom, Left, Right};

	public UIButton ui_openCloseButton;
	public TweenAlpha ui_fade;

	public PanelSide panelSide;

	TweenPosition tween;
	bool _isShowing = false;

	public bool isShowing {
		get { 
			return _isShowing;
		}
	}

	[HideInInspector]
	public List<EventDelegate> onOpened;
	[HideInInspector]
	public List<EventDelegate> onClosed;

	// Use this for initialization
	void Start () {
		tween = GetComponent<TweenPosition>();

		// The start position is read only once, here, so the panel must be at its closed place
		// when Start runs.
		tween.from = transform.localPosition;
		switch (panelSide) {
		case PanelSide.Top:
			// A top panel moves down by its height: with height 200 at local y 300 it ends at y
			// 100. A bottom panel moves up, a left one moves right and a right one moves left.
			tween.to = transform.localPosition + new Vector3(0, -GetComponent<UIWidget>().height, 0);
			break;
		case PanelSide.Bottom:
			tween.to = transform.localPosition + new Vector3(0, GetComponent<UIWidget>().height, 0);
			break;
		case PanelSide.Left:
			tween.to = transform.localPosition + new Vector3(GetComponent<UIWidget>().width, 0, 0);
			break;
		case PanelSide.Right:
			tween.to = transform.localPosition + new Vector3(-GetComponent<UIWidget>().width, 0, 0);
			break;
		}

		if (ui_openCloseButton) {
			EventDelegate.Add (ui_openCloseButton.onClick, delegate() {
				if (_isShowing) {
					ClosePanel();
				} else {
					OpenPanel();
				}
			});
		}

		if (ui_fade) {
			// The fade collider stays off while the panel is closed, so it does not catch clicks
			// meant for the scene.
			ui_fade.GetComponent<BoxCollider>().enabled = false;
			UIButton temp_button = ui_fade.GetComponent<UIButton>();
			// With tweenTarget cleared, the button no longer tints the fade sprite when it is
			// hovered or pressed.
			temp_button.tweenTarget = null;
			EventDelegate.Add (temp_button.onClick, delegate() {
				if (_isShowing) {
					ClosePanel();
				}
			});
		}
	}

	public void OpenPanel () {
		_isShowing = true;
		if (ui_fade) {
			ui_fade.GetComponent<BoxCollider>().enabled = true;
		}
		// This action does not pop itself. ClosePanel pops the top entry, so anything pushed while
		// the panel is open must be popped before the panel closes.
		BackButton.AddAction (delegate() {
			ClosePanel();
		});
		// Set replaces the finish callback, so after a reverse mid-tween only the newest one runs.
		// isShowing changes at once, so a second click mid-tween closes the panel again.
		EventDelegate.Set (tween.onFinished, delegate() {
			_isShowing = true;
			// The arrow flips only with ui_openCloseButton, whose tween target is a UISprite.
			if (ui_openCloseButton)
				ui_openCloseButton.tweenTarget.GetComponent<UISprite>().flip =UIBasicSprite.Flip.Vertically;
			if (EventDelegate.IsValid(onOpened))
				EventDelegate.Execute(onOpened);
		});
		tween.PlayForward ();
		if (ui_fade) {
			ui_fade.PlayForward();
		}
	}

	public void ClosePanel () {
		_isShowing = false;
		if (ui_fade) {
			ui_fade.GetComponent<BoxCollider>().enabled = false;
		}
		EventDelegate.Set (tween.onFinished, delegate() {
			_isShowing = false;
			if (ui_openCloseButton)
				ui_openCloseButton.tweenTarget.GetComponent<UISprite>().flip =UIBasicSprite.Flip.Nothing;
			if (EventDelegate.IsValid(onClosed))
				EventDelegate.Execute(onClosed);
		});
		// Call this only after OpenPanel, because it pops whatever is on top of the shared back
		// stack.
		BackButton.RemoveLastAction ();
		tween.PlayReverse ();
		if (ui_fade) {
			ui_fade.PlayReverse();
		}
	}
}
