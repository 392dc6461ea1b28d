// Replacement for the NGUI interface library (not available here): only the members this app calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the widgets: four anchors. A side with a target is laid out when it is set and each
/// frame: the target's edge at relative, plus absolute.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public AnchorPoint(Transform target, float relative, int absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    /// <summary>
    /// Anchors all four sides to the target's edges, so the widget fills it.
    /// </summary>
    public void SetAnchor(GameObject go)
    {
        SetAnchor(go, 0, 0, 0, 0);
    }

    public void SetAnchor(Transform t)
    {
        SetAnchor(t != null ? t.gameObject : null, 0, 0, 0, 0);
    }

    /// <summary>
    /// Anchors to the target's edges with pixel offsets for each side. New anchor points are made,
    /// since a copied widget may still share its prefab's.
    /// </summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor = new AnchorPoint(t, 0f, left);
        bottomAnchor = new AnchorPoint(t, 0f, bottom);
        rightAnchor = new AnchorPoint(t, 1f, right);
        topAnchor = new AnchorPoint(t, 1f, top);
        UpdateAnchors();
    }

    void Update()
    {
        if (leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null)
            UpdateAnchors();
    }

    protected abstract void UpdateAnchors();

    /// <summary>
    /// Where a side goes: current unless its anchor has a target.
    /// </summary>
    protected float Side(AnchorPoint anchor, bool horizontal, float current)
    {
        if (anchor.target == null)
            return current;
        Vector2 size = SizeOf(anchor.target);
        Vector3 centre = CentreOf(anchor.target, transform);
        return horizontal ? centre.x + (anchor.relative - 0.5f) * size.x + anchor.absolute
            : centre.y + (anchor.relative - 0.5f) * size.y + anchor.absolute;
    }

    /// <summary>
    /// The size of what is anchored to: the screen in a UI Root's pixels (manualHeight high, the
    /// screen's aspect), else its widget's, else its panel's.
    /// </summary>
    public static Vector2 SizeOf(Transform t)
    {
        UIRoot root = t.GetComponent<UIRoot>();
        if (root != null)
            return new Vector2((float)root.manualHeight * Screen.width / Screen.height, root.manualHeight);
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
            return new Vector2(w.width, w.height);
        UIPanel p = t.GetComponent<UIPanel>();
        return p != null ? new Vector2(p.width, p.height) : Vector2.zero;
    }

    /// <summary>
    /// The centre of t, in the space of the parent of the one placed on it.
    /// </summary>
    public static Vector3 CentreOf(Transform t, Transform placed)
    {
        return placed.parent != null ? t.position - placed.parent.position : t.position;
    }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    /// <summary>
    /// When set, a BoxCollider on the object follows the widget's size.
    /// </summary>
    public bool autoResizeBoxCollider;

    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected AspectRatioSource mKeep = AspectRatioSource.Free;
    [SerializeField] protected float mAspect = 1f;

    /// <summary>
    /// With a kept aspect ratio the height follows: width 50 at ratio 2 gives height 25.
    /// </summary>
    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            if (mKeep != AspectRatioSource.Free)
                mHeight = (int)Math.Round(value / mAspect);
            ResizeCollider();
        }
    }

    /// <summary>
    /// With a kept aspect ratio the width follows: height 25 at ratio 2 gives width 50.
    /// </summary>
    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = value;
            if (mKeep != AspectRatioSource.Free)
                mWidth = (int)Math.Round(value * mAspect);
            ResizeCollider();
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set
        {
            Color c = mColor;
            c.a = value;
            mColor = c;
        }
    }

    /// <summary>
    /// Turning it on takes the ratio (width / height) from the current size.
    /// </summary>
    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set
        {
            mKeep = value;
            if (mKeep != AspectRatioSource.Free && mHeight != 0)
                mAspect = (float)mWidth / mHeight;
        }
    }

    public float aspectRatio
    {
        get { return mAspect; }
        set { mAspect = value; }
    }

    /// <summary>
    /// Takes its position and size from its four sides.
    /// </summary>
    protected override void UpdateAnchors()
    {
        Vector3 p = transform.localPosition;
        float left = Side(leftAnchor, true, p.x - mWidth / 2f);
        float right = Side(rightAnchor, true, p.x + mWidth / 2f);
        float bottom = Side(bottomAnchor, false, p.y - mHeight / 2f);
        float top = Side(topAnchor, false, p.y + mHeight / 2f);
        transform.localPosition = new Vector3((left + right) / 2f, (bottom + top) / 2f, p.z);
        mWidth = (int)Math.Round(right - left);
        mHeight = (int)Math.Round(top - bottom);
        ResizeCollider();
    }

    void ResizeCollider()
    {
        if (!autoResizeBoxCollider)
            return;
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
            box.size = new Vector3(mWidth, mHeight, 0f);
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>
    /// The atlas entry named by spriteName, or null.
    /// </summary>
    public UISpriteData GetAtlasSprite()
    {
        return atlas != null ? atlas.GetSprite(spriteName) : null;
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public Font trueTypeFont;
    public int fontSize = 16;
    public Overflow overflowMethod = Overflow.ShrinkContent;
}

[Serializable]
public class UISpriteData
{
    public string name = "";
    public int width;
    public int height;
}

/// <summary>
/// A named set of sprites; only their names and sizes are kept.
/// </summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name)
                return sprite;
        }
        return null;
    }
}
