/*
 * Slides a panel object and its attached handle object together along one axis using their
 * position tweens, with the handle kept flush against the panel's edge. The constructor calls
 * Init, which places the handle and sets both tweens' start and end points from the current
 * positions and widget sizes. OpenClose flips isOpen and plays both tweens forward or in reverse,
 * then runs the open or close callback when the panel's tween finishes. Show always replays the
 * opening, while Hide acts only when the panel is open.
 */
using UnityEngine;

public class SlidePanel : IPanel
{
    public enum Sides :int {Left, Right, Top, Bot}
    public GameObject this_Panel;
    public GameObject Controller;
    /// <summary>
    /// Set as soon as a toggle starts, before the tween finishes, so it holds the target state
    /// rather than the one on screen.
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// Picks the axis and direction in Init.
    /// </summary>
    public Sides Side;
    /// <summary>
    /// Callbacks run once the panel's tween finishes.
    /// </summary>
    public delegate void Func();
    public Func OnAfterOpen;
    public Func OnAfterClose;

    public SlidePanel(GameObject _panel, GameObject _controller, Sides _side)
    {
        this_Panel = _panel;
        Controller = _controller;
        Side = _side;
        isOpen = false;
        Init();

    }    

    public void OpenClose()
    {
        // Flipping first lets the same call both open and close.
        isOpen = !isOpen;
        if(isOpen)
        {            
            this_Panel.GetComponent<TweenPosition>().PlayForward();
            Controller.GetComponent<TweenPosition>().PlayForward();
            // Clearing before adding keeps earlier callbacks from piling up across toggles, so
            // each finish runs only the callback for the current direction. Only the panel's tween
            // gets a callback; the handle's does not.
            this_Panel.GetComponent<TweenPosition>().onFinished.Clear();
            EventDelegate.Add(this_Panel.GetComponent<TweenPosition>().onFinished, delegate { OnAfterOpen(); });
        }
        else
        {
            this_Panel.GetComponent<TweenPosition>().PlayReverse();
            Controller.GetComponent<TweenPosition>().PlayReverse();
            this_Panel.GetComponent<TweenPosition>().onFinished.Clear();
            EventDelegate.Add(this_Panel.GetComponent<TweenPosition>().onFinished, delegate { OnAfterClose(); });
        }
    }

    /// <summary>
    /// Treats the current positions as the closed state, so it should run while the panel sits
    /// closed. Each tween's end point is its start shifted by the panel's full width or height.
    /// UIWidget sizes are ints, so the halving truncates.
    /// </summary>
    public void Init()
    {
        
        switch (Side)
        {
            case Sides.Left:
                // Places the handle just right of the panel's right edge. Example: panel x = -300,
                // width 200, handle width 40 gives a handle x of -300 + 100 + 20 = -180, a handle
                // end x of 20 and a panel end x of -100.
                this.Controller.transform.localPosition = new Vector3(this.this_Panel.transform.localPosition.x + this.this_Panel.GetComponent<UIWidget>().width / 2 + this.Controller.GetComponent<UIWidget>().width/2, this.Controller.transform.localPosition.y, this.Controller.transform.localPosition.z);
                this.Controller.GetComponent<TweenPosition>().from = this.Controller.transform.localPosition;
                this.Controller.GetComponent<TweenPosition>().to.x = this.Controller.transform.localPosition.x + this.this_Panel.GetComponent<UIWidget>().width;
                this.Controller.GetComponent<TweenPosition>().to.y = this.Controller.transform.localPosition.y;
                this.this_Panel.GetComponent<TweenPosition>().from = this.this_Panel.transform.localPosition;
                this.this_Panel.GetComponent<TweenPosition>().to.x = this.this_Panel.transform.localPosition.x + this.this_Panel.GetComponent<UIWidget>().width;
                this.this_Panel.GetComponent<TweenPosition>().to.y = this.this_Panel.transform.localPosition.y;
                break;
            case Sides.Right:
                
                // Mirrors the Left case: the handle sits on the panel's left edge and both move
                // left.
                this.Controller.transform.localPosition = new Vector3(this.this_Panel.transform.localPosition.x - this.this_Panel.GetComponent<UIWidget>().width / 2 - this.Controller.GetComponent<UIWidget>().width/2, this.Controller.transform.localPosition.y, this.Controller.transform.localPosition.z);
                this.Controller.GetComponent<TweenPosition>().from = this.Controller.transform.localPosition;
                this.Controller.GetComponent<TweenPosition>().to.x = this.Controller.transform.localPosition.x - this.this_Panel.GetComponent<UIWidget>().width;
                this.Controller.GetComponent<TweenPosition>().to.y = this.Controller.transform.localPosition.y;
                this.this_Panel.GetComponent<TweenPosition>().from = this.this_Panel.transform.localPosition;
                this.this_Panel.GetComponent<TweenPosition>().to.x = this.this_Panel.transform.localPosition.x - this.this_Panel.GetComponent<UIWidget>().width;
                this.this_Panel.GetComponent<TweenPosition>().to.y = this.this_Panel.transform.localPosition.y;
                break;
            case Sides.Top:
                
                // Vertical case: the handle sits below the panel and both move down by the panel's
                // height.
                this.Controller.transform.localPosition = new Vector3(this.Controller.transform.localPosition.x, this.this_Panel.transform.localPosition.y - this.this_Panel.GetComponent<UIWidget>().height / 2 - this.Controller.GetComponent<UIWidget>().height / 2, this.Controller.transform.localPosition.z);
                this.Controller.GetComponent<TweenPosition>().from = this.Controller.transform.localPosition;
                this.Controller.GetComponent<TweenPosition>().to.x = this.Controller.transform.localPosition.x;
                this.Controller.GetComponent<TweenPosition>().to.y = this.Controller.transform.localPosition.y - this.this_Panel.GetComponent<UIWidget>().height;
                this.this_Panel.GetComponent<TweenPosition>().from = this.this_Panel.transform.localPosition;
                this.this_Panel.GetComponent<TweenPosition>().to.x = this.this_Panel.transform.localPosition.x;
                this.this_Panel.GetComponent<TweenPosition>().to.y = this.this_Panel.transform.localPosition.y - this.this_Panel.GetComponent<UIWidget>().height;
                break;
            case Sides.Bot:
                
                // The handle sits above the panel and both move up by the panel's height.
                this.Controller.transform.localPosition = new Vector3(this.Controller.transform.localPosition.x, this.this_Panel.transform.localPosition.y + this.this_Panel.GetComponent<UIWidget>().height / 2 + this.Controller.GetComponent<UIWidget>().height / 2, this.Controller.transform.localPosition.z);
                this.Controller.GetComponent<TweenPosition>().from = this.Controller.transform.localPosition;
                this.Controller.GetComponent<TweenPosition>().to.x = this.Controller.transform.localPosition.x;
                this.Controller.GetComponent<TweenPosition>().to.y = this.Controller.transform.localPosition.y + this.this_Panel.GetComponent<UIWidget>().height;
                this.this_Panel.GetComponent<TweenPosition>().from = this.this_Panel.transform.localPosition;
                this.this_Panel.GetComponent<TweenPosition>().to.x = this.this_Panel.transform.localPosition.x;
                this.this_Panel.GetComponent<TweenPosition>().to.y = this.this_Panel.transform.localPosition.y + this.this_Panel.GetComponent<UIWidget>().height;
                break;
        }
        
    }

    public void Show()
    {
        // Resetting the flag means OpenClose always plays forward, even if the panel is already
        // open.
        isOpen = false;
        OpenClose();        
    }

    public void Hide()
    {
        // The guard keeps Hide from toggling a closed panel open.
        if(isOpen)
            OpenClose();
    }
}
