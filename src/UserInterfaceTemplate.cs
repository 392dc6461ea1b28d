/*
 * Builds NGUI widgets from code. Each new object is added as a child of a parent, given the shared
 * _Atlas and _Font, and attached to the parent by an anchor. Sprites and labels get the parent's
 * depth plus one so they draw above it, while plain widgets share the parent's depth. CreateSlider
 * composes the sprite and widget builders into background, thumb and foreground parts. Most
 * methods read the parent's UIWidget, so parents need one, and _Atlas and _Font must be set before
 * use.
 */
using UnityEngine;

public class UserInterfaceTemplate : MonoBehaviour
{
    public UIAtlas _Atlas;
    public Font _Font;

    /// <summary>
    /// Adds a collider only when none exists; AddBoxCollider then needs a UIWidget on the object.
    /// The click handler resets button colours through Tools and logs the press, and the button is
    /// also registered with Tools under the object's name.
    /// </summary>
    public void AddButton(GameObject _Obj)
    {
        if (_Obj.GetComponent<BoxCollider>() == null) { AddBoxCollider(_Obj); }  
       
        EventDelegate.Add(_Obj.AddComponent<UIButton>().onClick, delegate {
            Tools.ResetColorParametrs(_Obj.GetComponent<UIButton>());
            Debug.Log(_Obj.name + " pressed");
        });
        Tools.AMAnaliticsListenOnClickEvent(_Obj.GetComponent<UIButton>(), _Obj.name);
    }

    public GameObject CreateLabel(GameObject parent, string name, string text)
    {
        // NGUITools.AddChild creates the object under parent, so it inherits the parent's
        // transform.
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UILabel _Label = obj.AddComponent<UILabel>();
        _Label.trueTypeFont = _Font;
        _Label.text = text;
        // A parent at depth 3 gives the label depth 4, so it draws over the parent.
        _Label.depth = parent.GetComponent<UIWidget>().depth + 1;
        // Zero offsets stretch the label to the parent's edges, and ShrinkContent then scales the
        // 100-point text down to fit those bounds.
        _Label.SetAnchor(parent, 0, 0, 0, 0);
        _Label.overflowMethod = UILabel.Overflow.ShrinkContent;
        _Label.fontSize = 100;
        return obj;
    }

    /// <summary>
    /// Unlike CreateLabel, this puts the label on the given object itself and anchors it to that
    /// same object, with no new child.
    /// </summary>
    public void AddLabel(GameObject widget, string text)
    {
        UILabel _Label = widget.AddComponent<UILabel>();
        _Label.trueTypeFont = _Font;
        _Label.text = text;
        _Label.SetAnchor(widget, 0, 0, 0, 0);
        _Label.overflowMethod = UILabel.Overflow.ShrinkContent;
        _Label.fontSize = 100;
        _Label.depth = widget.GetComponent<UIWidget>().depth + 1;
    }

    /// <summary>
    /// The new widget copies the parent's size and depth. Because runOnlyOnce is false, UIAnchor
    /// keeps placing it relative to the parent on later updates, not just once.
    /// </summary>
    public GameObject CreateWidget(GameObject parent, string name)
    {
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UIWidget widget = obj.AddComponent<UIWidget>();
        widget.width = parent.GetComponent<UIWidget>().width;
        widget.height = parent.GetComponent<UIWidget>().height;
        widget.depth = parent.GetComponent<UIWidget>().depth;
        UIAnchor _Anchor = obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return obj;
    }
    /// <summary>
    /// Same as the overload above, but with an explicit size in place of the parent's.
    /// </summary>
    public GameObject CreateWidget(GameObject parent, string name, int width, int height)
    {
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UIWidget widget = obj.AddComponent<UIWidget>();
        widget.width = width;
        widget.height = height;
        widget.depth = parent.GetComponent<UIWidget>().depth;
        UIAnchor _Anchor = obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return obj;
    }

    /// <summary>
    /// Needs a UIWidget on the object. The collider takes the widget's width and height with zero
    /// depth, and autoResizeBoxCollider keeps it matched when the widget is resized.
    /// </summary>
    public void AddBoxCollider(GameObject _Obj)
    {
        _Obj.AddComponent<BoxCollider>();
        _Obj.GetComponent<UIWidget>().autoResizeBoxCollider = true;
        _Obj.GetComponent<BoxCollider>().size = new Vector3(_Obj.GetComponent<UIWidget>().width, _Obj.GetComponent<UIWidget>().height, 0);
    }

    /// <summary>
    /// Sizes the sprite to its natural size in the atlas.
    /// </summary>
    public GameObject CreateSprite(GameObject parent, string name, string sprite)
    {
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UISprite _Sprite = obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;

        // A missing atlas entry only logs a warning. The warning names the new object rather than
        // the sprite, and the sprite is left without a name and at its default size.
        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            _Sprite.width = obj.GetComponent<UISprite>().GetAtlasSprite().width;
            _Sprite.height = obj.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }

        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;   
        UIAnchor _Anchor = obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return obj;
    }

    /// <summary>
    /// Like the overload above, but forces the given width and height when the sprite exists in the
    /// atlas.
    /// </summary>
    public GameObject CreateSprite(GameObject parent, string name, string sprite, int width, int height)
    {
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UISprite _Sprite = obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;

        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            _Sprite.width = width;
            _Sprite.height = height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }

        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;
        UIAnchor _Anchor = obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return obj;
    }

    /// <summary>
    /// Starts from the natural atlas size, then fixes one side to size and lets keepAspectRatio
    /// derive the other. A 200x100 sprite with isBasedOnWidth and size 50 ends at 50x25.
    /// </summary>
    public GameObject CreateSprite(GameObject parent, string name, string sprite, bool isBasedOnWidth, bool isBasedOnHeight, int size)
    {
        GameObject obj = NGUITools.AddChild(parent);
        obj.name = name;
        UISprite _Sprite = obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;

        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            _Sprite.width = obj.GetComponent<UISprite>().GetAtlasSprite().width;
            _Sprite.height = obj.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }

        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;

        // A bad flag pair only warns. With both flags set, the height branch runs last and wins;
        // with neither set, the natural size stays.
        if (isBasedOnHeight && isBasedOnWidth || (!isBasedOnHeight && !isBasedOnWidth))
        {
            Debug.LogWarning("MAD UI WARNING: Check creation params of " + name);
        }

        if (isBasedOnWidth)
        {
            _Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            _Sprite.width = size;
        }

        if (isBasedOnHeight)
        {
            _Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            _Sprite.height = size;
        }

        UIAnchor _Anchor = obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;

        return obj;
    }

    public GameObject CreateSlider(GameObject parent, string name, string backSprite, string thumbSprite, string foregroundSprite,bool isBasedOnWidth, bool isBasedOnHeight, int size, UIProgressBar.FillDirection direction, float startingValue)
    {
        // The background is sized by the flag pair. The thumb is then scaled to the background's
        // height, so it matches the bar's thickness.
        GameObject SliderObject = CreateSprite(parent, name, backSprite, isBasedOnWidth, isBasedOnHeight, size);
        GameObject Thumb = CreateSprite(SliderObject, "Thumb", thumbSprite, false, true, SliderObject.GetComponent<UISprite>().height);
        GameObject Foreground;

        // An empty string selects a bare widget of the same size as the fill target, so the bar
        // can have no visible fill.
        if (foregroundSprite != string.Empty)
        {
            Foreground = CreateSprite(SliderObject, "Foreground", foregroundSprite, SliderObject.GetComponent<UISprite>().width, SliderObject.GetComponent<UISprite>().height);
        }
        else
        {
            Foreground = CreateWidget(SliderObject, "Foreground", SliderObject.GetComponent<UISprite>().width, SliderObject.GetComponent<UISprite>().height);
        }

        UISlider _Slider = SliderObject.AddComponent<UISlider>();
        // The thumb's anchor is turned off so that the slider, not UIAnchor, sets the thumb's
        // position.
        Thumb.GetComponent<UIAnchor>().enabled = false;
        _Slider.foregroundWidget = Foreground.GetComponent<UIWidget>();
        _Slider.thumb = Thumb.transform;
        _Slider.fillDirection = direction;
        // The value is set after the foreground and thumb are assigned, so the starting value
        // applies to both.
        _Slider.value = startingValue;

        EventDelegate.Add(_Slider.onChange, delegate {
            Debug.Log(name + "'s value was changed to " + _Slider.value);
        });

        // Only the thumb gets a collider, so input reaches the slider through the thumb.
        AddBoxCollider(Thumb);

        return SliderObject;
    }

    /// <summary>
    /// Appends Options in order to the list's existing items, and an empty array adds nothing.
    /// </summary>
    public void AddPopupList(GameObject _Obj, string[] Options)
    {
        UIPopupList _PopupList = _Obj.AddComponent<UIPopupList>();
        _PopupList.atlas = _Atlas;
        _PopupList.trueTypeFont = _Font;

        for (int i = 0; i < Options.Length; i++)
        {
            _PopupList.items.Add(Options[i]);
        }
    }
    
    /// <summary>
    /// Needs a UIAnchor on the object, such as one added by CreateWidget or CreateSprite. Pixel
    /// offsets are in pixels, while relative offsets are fractions of the container.
    /// </summary>
    public void SetAnchors (GameObject _Obj,float pixelX,float pixelY,float relativeX, float relativeY){
        UIAnchor _Anchor = _Obj.GetComponent<UIAnchor>();
        _Anchor.pixelOffset.x = pixelX;
        _Anchor.pixelOffset.y = pixelY;
        _Anchor.relativeOffset.x = relativeX;
        _Anchor.relativeOffset.y = relativeY;
    }

}
