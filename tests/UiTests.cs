/*
 * Checks UI pieces one at a time: the UserInterfaceTemplate factory, slide and drop-down panels,
 * knob and fader, press-driven controls, circle rotation, percent anchoring and extension helpers.
 * Most tests reset the engine and build their objects inside Engine.Spawn with the Obj helper.
 * Engine.Frame or Engine.Run then lets the components start or advance in time. Host.Do sends
 * taps, holds and drags, and the asserts read back positions, sizes, colours, values and logs. The
 * drop-down test alone loads StartScene, because its escape handling meets the scene's back stack
 * and exit dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
    /// <summary>
    /// Components are added in the order given, after the GameObject is created under that name.
    /// </summary>
    static GameObject Obj(string name, params System.Type[] types)
    {
        GameObject go = new GameObject(name);
        foreach (System.Type t in types)
            go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Builds a 300×100 root widget at depth 2 and an atlas holding one 40×20 sprite named "knob".
    /// It also builds a template wired to that atlas and a new font, and hands the root back
    /// through the out parameter.
    /// </summary>
    static UserInterfaceTemplate Template(out GameObject root)
    {
        Engine.Reset();
        UserInterfaceTemplate ui = null;
        GameObject r = null;
        Engine.Spawn(() =>
        {
            r = Obj("Root", typeof(UIWidget));
            UIWidget w = r.GetComponent<UIWidget>();
            w.width = 300;
            w.height = 100;
            w.depth = 2;
            UIAtlas atlas = Obj("Atlas").AddComponent<UIAtlas>();
            atlas.spriteList.Add(new UISpriteData { name = "knob", width = 40, height = 20 });
            ui = Obj("UI").AddComponent<UserInterfaceTemplate>();
            ui._Atlas = atlas;
            ui._Font = new Font();
        });
        root = r;
        return ui;
    }

    [Fact]
    public void TemplateBuildsLabelsWidgetsSpritesSlidersAndLists()
    {
        UserInterfaceTemplate ui = Template(out GameObject root);
        UILabel label = ui.CreateLabel(root, "Title", "Hello").GetComponent<UILabel>();
        // The label takes the root's depth plus one (2 + 1 = 3) and fills the root's 300×100 size.
        Assert.Equal(("Hello", 3, 300, 100), (label.text, label.depth, label.width, label.height));
        GameObject area = ui.CreateWidget(root, "Area");
        Assert.Equal((300, 100), (area.GetComponent<UIWidget>().width, area.GetComponent<UIWidget>().height));
        ui.AddLabel(area, "Sub");
        Assert.Equal("Sub", area.GetComponent<UILabel>().text);
        // After a frame the anchors place the widget at (160, 5): 0.5 × 300 + 10 = 160 and 0.25 ×
        // 100 − 20 = 5.
        ui.SetAnchors(area, 10, -20, 0.5f, 0.25f);
        Engine.Frame();
        Assert.Equal(new Vector3(160, 5, 0), area.transform.localPosition);
        UISprite icon = ui.CreateSprite(root, "Icon", "knob").GetComponent<UISprite>();
        // Without a size, the sprite takes the atlas size 40×20 and depth 3 as the label did.
        Assert.Equal(("knob", 40, 20, 3), (icon.spriteName, icon.width, icon.height, icon.depth));
        UISprite wide = ui.CreateSprite(root, "Wide", "knob", true, false, 80).GetComponent<UISprite>();
        // A width of 80 keeps the sprite's 2:1 ratio, so its height becomes 80 × 20 / 40 = 40.
        Assert.Equal((80, 40), (wide.width, wide.height));
        // A sprite name missing from the atlas is reported with the object's name, not the sprite
        // name.
        ui.CreateSprite(root, "Gone", "none", 10, 10);
        Assert.True(Host.Logged("Sprite with name Gone isn't found"));
        UISlider slider = ui.CreateSlider(root, "Volume", "knob", "knob", "", true, false, 80, UIProgressBar.FillDirection.LeftToRight, 1f).GetComponent<UISlider>();
        Engine.Frame();
        // At value 1 on an 80-wide slider, the thumb sits at x = 40.
        Assert.Equal(40, slider.thumb.localPosition.x);
        Host.Do("drag Thumb -20 0");
        // Dragging the thumb 20 left gives 1 − 20 / 80 = 0.75, and the thumb moves to x = 20.
        Assert.Equal((0.75f, 20f), (slider.value, slider.thumb.localPosition.x));
        Assert.True(Host.Logged("Volume's value was changed to 0.75"));
        ui.AddPopupList(area, new[] { "A", "B" });
        Assert.Equal(new[] { "A", "B" }, area.GetComponent<UIPopupList>().items);
    }

    [Fact]
    public void TemplateButtonReportsEachClickOnce()
    {
        UserInterfaceTemplate ui = Template(out GameObject root);
        GameObject icon = ui.CreateSprite(root, "Icon", "knob");
        // The black hover is set after AddButton so the test can see the tap leave hover white.
        ui.AddButton(icon);
        icon.GetComponent<UIButton>().hover = Color.black;
        Host.Do("tap Icon");
        // Each tap must yield exactly one analytics line, so two taps give two lines, not
        // duplicates.
        Assert.Equal(1, Engine.Logs.Count(l => l == "Analytics: ButtonClick Icon"));
        Assert.True(Host.Logged("Icon pressed"));
        Assert.Equal(Color.white, icon.GetComponent<UIButton>().hover);
        Host.Do("tap Icon");
        Assert.Equal(2, Engine.Logs.Count(l => l == "Analytics: ButtonClick Icon"));
    }

    /// <summary>
    /// The tween is disabled at once so the panel only moves when SlidePanel starts it.
    /// </summary>
    static GameObject Tweened(string name, int width, int height)
    {
        GameObject go = Obj(name, typeof(TweenPosition));
        go.GetComponent<TweenPosition>().enabled = false;
        go.AddComponent<UIWidget>().width = width;
        go.GetComponent<UIWidget>().height = height;
        return go;
    }

    /// <summary>
    /// Each row gives the side, the panel's open position and the handle's closed position. The
    /// handle rests at the panel's edge: for Left, 200/2 + 40/2 = 120; for Top, −(100/2 + 20/2) =
    /// −60.
    /// </summary>
    [Theory]
    [InlineData(SlidePanel.Sides.Left, 200, 0, 120, 0)]
    [InlineData(SlidePanel.Sides.Right, -200, 0, -120, 0)]
    [InlineData(SlidePanel.Sides.Top, 0, -100, 0, -60)]
    [InlineData(SlidePanel.Sides.Bot, 0, 100, 0, 60)]
    public void SlidePanelOpensOnItsSideAndCloses(SlidePanel.Sides side, float x, float y, float hx, float hy)
    {
        GameObject panel = null, handle = null;
        Engine.Reset();
        Engine.Spawn(() => { panel = Tweened("Panel", 200, 100); handle = Tweened("Handle", 40, 20); });
        SlidePanel p = new SlidePanel(panel, handle, side);
        string done = "";
        p.OnAfterOpen = () => done += "open ";
        p.OnAfterClose = () => done += "close";
        Assert.Equal(new Vector3(hx, hy, 0), handle.transform.localPosition);
        p.OpenClose();
        // 1.1 s of run time lets the open tween finish before the next step.
        Engine.Run(1.1f);
        // Closing with the next side in the enum, wrapping after four, must leave this panel open,
        // as the next asserts show.
        HandelPanel.CloseAllPanel(new List<SlidePanel> { p }, new[] { (SlidePanel.Sides)(((int)side + 1) % 4) });
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(x, y, 0), panel.transform.localPosition);
        // The handle moves with the panel, so its open position is its closed one plus the panel's
        // offset.
        Assert.Equal(new Vector3(hx + x, hy + y, 0), handle.transform.localPosition);
        HandelPanel.CloseAllPanel(new List<SlidePanel> { p }, new[] { side });
        Engine.Run(1.1f);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        // Each callback fires exactly once, and opening comes before closing.
        Assert.Equal("open close", done);
    }

    [Fact]
    public void DropDownPanelOpensFadesAndClosesOnBackOrFade()
    {
        Host.Load("StartScene");
        // Waits out the startup popup so escape reaches the panel and the exit dialog.
        Host.Do("wait 6");
        DropDownPanel d = null;
        Engine.Spawn(() =>
        {
            d = Obj("Drop").AddComponent<DropDownPanel>();
            d.GetComponent<UIWidget>().height = 200;
            d.GetComponent<TweenPosition>().enabled = false;
            d.ui_openCloseButton = Obj("Open", typeof(UISprite), typeof(BoxCollider)).AddComponent<UIButton>();
            d.ui_fade = Obj("Fade", typeof(UIWidget), typeof(BoxCollider), typeof(UIButton)).AddComponent<TweenAlpha>();
            d.ui_fade.to = 0.5f;
            d.ui_fade.enabled = false;
        });
        UISprite arrow = Host.Get<UISprite>("Open");
        Host.Do("tap Open", "wait 1.1");
        // Opening moves the panel down by its 200 height, flips the arrow and enables the fade's
        // collider. The fade tweens to alpha 0.5.
        Assert.Equal((true, -200f, UIBasicSprite.Flip.Vertically, true), (d.isShowing, d.transform.localPosition.y, arrow.flip, d.ui_fade.GetComponent<BoxCollider>().enabled));
        Assert.Equal(0.5f, Host.Get<UIWidget>("Fade").alpha);
        // Escape with the panel open must close it and not open the exit dialog.
        Host.Do("key escape", "wait 1.1");
        Assert.Equal((false, 0f, UIBasicSprite.Flip.Nothing, false), (d.isShowing, d.transform.localPosition.y, arrow.flip, d.ui_fade.GetComponent<BoxCollider>().enabled));
        Assert.Null(GameObject.Find("ExitPopup(Clone)"));
        // A tap on the fade also closes the open panel.
        Host.Do("tap Open", "wait 1.1", "tap Fade", "wait 1.1");
        Assert.False(d.isShowing);
        // Two quick taps on the button end with the panel closed.
        Host.Do("tap Open", "tap Open", "wait 1.1");
        Assert.False(d.isShowing);
        // With the panel closed, escape again reaches the exit dialog.
        Host.Do("key escape");
        Assert.NotNull(GameObject.Find("ExitPopup(Clone)"));
        DropDownPanel bare = null;
        // A panel with no button or fade assigned must still open and raise onOpened once its
        // tween ends.
        Engine.Spawn(() => bare = Obj("Bare").AddComponent<DropDownPanel>());
        bare.onOpened = new List<EventDelegate>();
        EventDelegate.Add(bare.onOpened, () => Debug.Log("Bare opened"));
        Host.Do("wait 0.1");
        bare.OpenPanel();
        Host.Do("wait 1.1");
        Assert.True(Host.Logged("Bare opened"));
    }

    [Fact]
    public void KnobAndFaderFollowDragsWithinTheirRange()
    {
        Engine.Reset();
        UIKnob knob = null;
        UIFader fader = null;
        int changes = 0;
        Engine.Spawn(() =>
        {
            knob = Obj("Knob").AddComponent<UIKnob>();
            knob.foreground = Obj("Face", typeof(UISprite)).transform;
            knob.foreground.GetComponent<UISprite>().width = 200;
            knob.default_value = 0.5f;
            knob.collider_scale = 0.8f;
            EventDelegate.Add(knob.OnValueChange, () => changes++);
            fader = Obj("Fader").AddComponent<UIFader>();
            fader.value = 0.5f;
            fader.angleAt1 = 90;
        });
        Engine.Frame();
        // The collider radius is half the 200 face width times 0.8, giving 80. Value 0.5 puts the
        // knob at 0°, and a fader at 0.5 with 90° at 1 sits at 45°.
        Assert.Equal((80f, 0f, 45f), (knob.GetComponent<SphereCollider>().radius, knob.foreground.localEulerAngles.z, fader.transform.localEulerAngles.z));
        Host.Do("drag Knob 0 100", "drag Fader 0 100");
        // Value 0 sits at 135° and 1 at 225° (that is −135°), so the knob sweeps 270°.
        Assert.Equal((1f, 225f, 90f), (knob.value, knob.foreground.localEulerAngles.z, fader.transform.localEulerAngles.z));
        Host.Do("drag Knob 0 100", "drag Fader 0 100");
        // A second upward drag leaves both controls clamped at 1.
        Assert.Equal((1f, 225f, 1f), (knob.value, knob.foreground.localEulerAngles.z, fader.value));
        Host.Do("drag Knob 0 -400", "drag Fader 0 -300");
        Assert.Equal((0f, 135f, 0f), (knob.value, knob.foreground.localEulerAngles.z, fader.transform.localEulerAngles.z));
        // A double tap returns the knob to its default 0.5; the diagonal fader drag lands at 0.25.
        Host.Do("doubletap Knob", "drag Fader 30 40");
        Assert.Equal((0.5f, 0f, 0.25f), (knob.value, knob.foreground.localEulerAngles.z, fader.value));
        // OnValueChange has fired five times by the end of these knob gestures.
        Assert.Equal(5, changes);
    }

    [Fact]
    public void PressControlsToggleTintAndStartTheirTweens()
    {
        Engine.Reset();
        Texture on = new Texture(), off = new Texture();
        int clicks = 0;
        Engine.Spawn(() =>
        {
            GlobalVolumeScript volume = Obj("Volume").AddComponent<GlobalVolumeScript>();
            volume.MuteOnTexture = on;
            volume.MuteOffTexture = off;
            Obj("Mute", typeof(UITexture), typeof(BoxCollider), typeof(GlobalVolumeMuteScript)).transform.parent = volume.transform;
            Obj("Tint", typeof(UISprite), typeof(BoxCollider)).AddComponent<ColorButtonOnPress>().Pressed = Color.black;
            ColorButtonOnPress toggle = Obj("Toggle", typeof(UISprite), typeof(BoxCollider)).AddComponent<ColorButtonOnPress>();
            toggle.Pressed = Color.black;
            toggle.LongPress = true;
            Obj("State", typeof(BoxCollider), typeof(StateOfTheElement));
            Obj("Intro", typeof(TweenPosition), typeof(TweenScale), typeof(BoxCollider), typeof(back));
            Obj("Blank", typeof(UISprite), typeof(NewBehaviourScript)).GetComponent<UISprite>().spriteName = "x";
            EventDelegate.Add(Obj("Plain", typeof(BoxCollider)).AddComponent<MyButton>().onClick, () => clicks++);
        });
        // The intro tweens are disabled before the first frame, so only the tap can enable them.
        GameObject.Find("Intro").GetComponent<TweenPosition>().enabled = false;
        GameObject.Find("Intro").GetComponent<TweenScale>().enabled = false;
        Engine.Frame();
        Assert.Equal(on, Host.Get<UITexture>("Mute").mainTexture);
        // NewBehaviourScript clears the sprite name once the frame runs.
        Assert.Equal("", Host.Get<UISprite>("Blank").spriteName);
        Host.Do("tap Mute", "hold Tint", "tap Toggle", "tap State", "tap Intro", "tap Plain");
        // The mute texture switches to its off state and the held sprite shows Pressed while held.
        // The long-press toggle latches Pressed after one tap, and the state flag is set.
        Assert.Equal((off, Color.black, Color.black, true, 1), (Host.Get<UITexture>("Mute").mainTexture, Host.Get<UISprite>("Tint").color, Host.Get<UISprite>("Toggle").color, Host.Get<StateOfTheElement>("State").ElementIsActive, clicks));
        Assert.True(Host.Get<TweenPosition>("Intro").enabled && Host.Get<TweenScale>("Intro").enabled);
        Host.Do("tap Mute", "release Tint", "tap Toggle", "tap State");
        // A second tap flips mute and the toggle back. Releasing the hold restores the sprite
        // colour, which is expected to equal a default Color.
        Assert.Equal((on, new Color(), new Color(), false), (Host.Get<UITexture>("Mute").mainTexture, Host.Get<UISprite>("Tint").color, Host.Get<UISprite>("Toggle").color, Host.Get<StateOfTheElement>("State").ElementIsActive));
    }

    [Fact]
    public void CircleRotatesEachStepWhileStarted()
    {
        Engine.Reset();
        CircleRotation c = null;
        Engine.Spawn(() => { c = Obj("Circle").AddComponent<CircleRotation>(); c.RotationSpeed = 2; c.Clockwise = true; });
        Engine.Frame();
        c.StartRotation();
        Engine.Run(0.06f);
        c.StopRotation();
        Engine.Run(0.06f);
        // 354° means a 6° clockwise turn, three steps at 2° each. The second run checks that no
        // step follows StopRotation.
        Assert.Equal(354f, c.transform.localEulerAngles.z);
    }

    [Theory]
    [InlineData(typeof(UISprite), "P")]
    [InlineData(typeof(UITexture), "P")]
    [InlineData(typeof(UIPanel), "Grif")]
    public void AnchorPercentsPlacesAWidgetByPercentsOfItsParent(System.Type kind, string parent)
    {
        Engine.Reset();
        AnchorPercents a = null;
        Engine.Spawn(() =>
        {
            GameObject p = Obj(parent, kind);
            p.transform.localPosition = new Vector3(50, 20, 0);
            // dynamic lets width and height be set on whichever widget type the row names.
            dynamic w = p.GetComponent(kind);
            w.width = 1000;
            w.height = 500;
            a = Obj("W", typeof(UISprite)).AddComponent<AnchorPercents>();
            // For the panel row Obj is left null, so the parent named Grif has to be found without
            // it.
            a.Obj = kind == typeof(UIPanel) ? null : p;
            a.isSprite = kind == typeof(UISprite);
            a.V_x1 = 50;
            a.V_y1 = 50;
        });
        Engine.Frame();
        // The widget takes 50% of 1000×500, giving 500×250. (−200, −105) is the parent's (50, 20)
        // minus half that size.
        Assert.Equal(new Vector3(-200, -105, 0), a.transform.localPosition);
        Assert.Equal((500, 250), (a.GetComponent<UISprite>().width, a.GetComponent<UISprite>().height));
        Assert.False(Host.Logged("Exception"));
    }

    [Fact]
    public void StartSceneKeepsTheScreenAwake()
    {
        // Both values are preset to the opposite of what the scene should set, so the assert shows
        // StartScene set them.
        Screen.sleepTimeout = 0;
        Application.runInBackground = false;
        Host.Load("StartScene");
        Assert.Equal((SleepTimeout.NeverSleep, true), (Screen.sleepTimeout, Application.runInBackground));
    }

    [Fact]
    public void ToolsColourActivityAndPosition()
    {
        Color c = Color.black;
        c.HexToColor("#FF8000");
        // 0x80 is 128, so the green channel becomes 128/255.
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), c);
        Engine.Reset();
        GameObject a = new GameObject("A"), b = new GameObject("B"), d = new GameObject("D");
        b.transform.parent = a.transform;
        d.transform.parent = b.transform;
        a.transform.localPosition = new Vector3(10, 0, 0);
        d.SetActive(false);
        // Activating the root also reactivates D, which had been switched off on its own.
        a.SetActiveWithChildren(true);
        Assert.True(d.activeSelf);
        a.SetActiveWithChildren(false);
        Assert.False(a.activeSelf || b.activeSelf || d.activeSelf);
        b.transform.SetPositionX(15);
        b.transform.SetPositionY(2);
        b.transform.SetPositionZ(3);
        // The setters take world values: x = 15 under a parent at x = 10 gives local x = 5. The
        // parent's y and z are 0, so they pass through unchanged.
        Assert.Equal(new Vector3(5, 2, 3), b.transform.localPosition);
        Assert.Equal((15f, 2f, 3f), (b.transform.GetPositionX(), b.transform.GetPositionY(), b.transform.GetPositionZ()));
        UISprite tinted = null;
        Engine.Spawn(() =>
        {
            tinted = Obj("Tinted", typeof(UISprite), typeof(BoxCollider)).GetComponent<UISprite>();
            tinted.color = new Color(0.5f, 0.5f, 0.5f, 1);
            tinted.gameObject.AddComponent<UIButton>();
        });
        // Resetting the colour parameters makes the sprite white, and holding the button
        // afterwards keeps it white.
        tinted.GetComponent<UIButton>().ResetColorParametrs();
        Assert.Equal(Color.white, tinted.color);
        Host.Do("hold Tinted");
        Assert.Equal(Color.white, tinted.color);
    }
}
