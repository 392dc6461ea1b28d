// The host's part: the four scenes of the app, built in code as the scene files would hold them.
// Art is a blank placeholder (a named Sprite, a silent clip of a second).
using UnityEngine;

public static class Scenes
{
    public const string ProVersionUrl = "https://example.com/pro-version";

    /// <summary>The device's Music folder, where WavExporter writes when there is no emulated storage.</summary>
    public const string MusicFolder = "/sdcard/Music/";

    /// <summary>
    /// Creates MusicFolder if it is absent (CreateDirectory does nothing when it exists), then
    /// registers the four builders under the names that LoadScene and the BackButton sceneNames
    /// use.
    /// </summary>
    public static void Register()
    {
        System.IO.Directory.CreateDirectory(MusicFolder);
        Engine.RegisterScene("StartScene", 1, StartScene);
        Engine.RegisterScene("GeneralScene", 2, GeneralScene);
        Engine.RegisterScene("PianoListner", 3, PianoListner);
        Engine.RegisterScene("Deck", 4, Deck);
    }

    public static void StartScene()
    {
        GameObject root = UiRoot();
        GameObject banner = Obj("Banner", root);
        UITexture strip = banner.AddComponent<UITexture>();
        // A strip along the bottom of the screen; Banner sets its height as its top's offset.
        strip.SetAnchor(root);
        strip.topAnchor.relative = 0f;
        banner.AddComponent<Banner>();

        // Each menu button carries a Label child with its text, so a command can reach it by that
        // text as well as by its object name.
        UIButton piano = Button("Piano", root, "Piano");
        UIButton deck = Button("Deck", root, "Deck");
        // The Recorder toggle gets a UIButton on its own object, so it can sit in BackButton's
        // button list beside the plain buttons.
        UIButton recorder = Toggle<PressStart>("Recorder", root, false).gameObject.AddComponent<UIButton>();
        BackButton back = Obj("BackButton").AddComponent<BackButton>();
        // The two arrays pair by index, so their lengths must match: Piano goes with PianoListner,
        // Deck with Deck, and Recorder with GeneralScene.
        back.uIbuttonsStartScene = new UIButton[] { piano, deck, recorder };
        back.sceneNames = new string[] { "PianoListner", "Deck", "GeneralScene" };

        InterstitialManager ads = Obj("InterstitialManager").AddComponent<InterstitialManager>();
        ads.dialogRoot = root;
        ads.updateDialogPrefab = UpdatePopupPrefab();
        ads.exitDialogPrefab = ExitPopupPrefab();

        FullScreenBannerController fullScreen = Obj("FullScreenBannerController").AddComponent<FullScreenBannerController>();
        fullScreen.buttonsToShowFSBanner = new UIButton[] { Button("Ad", root, "Ad") };

        UIButton pro = Button("Pro", root, "Pro version");
        AnaliticsManager analytics = Obj("AnaliticsManager").AddComponent<AnaliticsManager>();
        // Only Piano and Pro are listed, each under the name paired with its button.
        analytics.buttons = new AnaliticalObject[] {
            new AnaliticalObject { name = "Piano", button = piano },
            new AnaliticalObject { name = "Pro", button = pro } };

        Obj("Parser").AddComponent<Parser>();
        Obj("DontGoToSleep").AddComponent<DontGoToSleep>();
        // GoToProVersion sits on the Pro button's own object and is handed both that button and
        // the address.
        GoToProVersion proVersion = pro.gameObject.AddComponent<GoToProVersion>();
        proVersion.url = ProVersionUrl;
        proVersion.ui_button = pro;
    }

    public static void GeneralScene()
    {
        GameObject root = UiRoot();
        // The empty arrays give this BackButton no menu buttons and no scene names, so only its
        // Back button is wired.
        BackButton back = Obj("BackButton").AddComponent<BackButton>();
        back.uIButtonBack = Button("Back", root, "Back");
        back.uIbuttonsStartScene = new UIButton[0];
        back.sceneNames = new string[0];

        // LongPress is on here, and this object also carries RecordButton and MicrophoneRecord;
        // the Light below is pointed at it.
        ButtonPressScript rec = Toggle<ButtonPressScript>("ButtonRec", root, true);
        rec.gameObject.AddComponent<RecordButton>();
        rec.gameObject.AddComponent<MicrophoneRecord>();
        ButtonPlay play = SpriteButton("ButtonPlay", root).AddComponent<ButtonPlay>();
        play.ActiveSprite = Art("Play_on");
        play.DiactiveSprite = Art("Play_off");
        // SoundControl is made at the scene's top level, outside root.
        SoundControl();

        GameObject light = Obj("Light", root);
        light.AddComponent<UISprite>();
        // The light is handed the rec button's object and the two light sprites.
        ChangeSpriteWhenButtonPressing follower = light.AddComponent<ChangeSpriteWhenButtonPressing>();
        follower.ButtonReaction = rec.gameObject;
        follower.ActiveSprite = Art("Light_on");
        follower.DiactiveSprite = Art("Light_off");

        Toggle<PianoStart>("Piano", root, false);
        Toggle<GoToPiano>("Menu", root, false);
    }

    public static void PianoListner()
    {
        GameObject root = UiRoot();
        BackButton back = Obj("BackButton").AddComponent<BackButton>();
        back.uIbuttonsStartScene = new UIButton[0];
        back.sceneNames = new string[0];

        // The camera's AudioListenerRecorder is handed the SoundControl object through its Play
        // field.
        GameObject sound = SoundControl();
        Obj("Camera").AddComponent<AudioListenerRecorder>().Play = sound;

        // The WavExporter goes on the object Player built, beside that object's AudioSource and
        // Core_myplayer.
        GameObject player = Player();
        WavExporter exporter = player.AddComponent<WavExporter>();
        exporter.dialog_root = root;
        // Each popup the exporter uses comes from its own prefab, and every one has the TweenScale
        // that closing needs.
        exporter.saveDialog_prefab = SaveDialogPrefab();
        exporter.loadProgress_prefab = ProgressPrefab();
        exporter.saveLocation_prefab = LocationPrefab();

        Toggle<ButtonPress>("Record", root, true).gameObject.AddComponent<PianoRecord>();
        Toggle<ButtonPressVoice>("RecordVoice", root, true);
        PlayRecord play = SpriteButton("Play", root).AddComponent<PlayRecord>();
        play.ActiveSprite = Art("Play_on");
        play.DiactiveSprite = Art("Play_off");

        // Each note gets one key with pressed and unpressed art and a one-second silent clip named
        // after the note.
        foreach (string note in new string[] { "C", "D", "E" })
        {
            KeysPressed key = SpriteButton(note, root).AddComponent<KeysPressed>();
            key.Active = Art("Key_pressed");
            key.DeActive = Art("Key");
            key.gameObject.AddComponent<AudioSource>().clip = Silent(note);
        }

        UIButton export = Button("Export", root, "Export");
        // Export's click calls the exporter's ShowDialog, added as a delegate to the button's
        // onClick list.
        EventDelegate.Add(export.onClick, exporter.ShowDialog);

        Toggle<GoToRecord>("Recorder", root, false);
        Toggle<GoToPiano2>("Menu", root, false);
    }

    public static void Deck()
    {
        GameObject root = UiRoot();
        // The core numbers in this scene are 1 for the player, 2 for folders, 3 for the fader, 4
        // for FX and 5 for escape. Core_button keys a button's function names by these numbers, so
        // each core needs its own.
        Core_KeyEscape escape = Obj("KeyEscape").AddComponent<Core_KeyEscape>();
        escape.number = 5;
        Core(escape);
        // Escape stays Core_KeyEscape's: this one only wires the Back button (Awake runs while disabled).
        BackButton back = Obj("BackButton").AddComponent<BackButton>();
        back.enabled = false;
        back.uIButtonBack = Button("Back", root, "Back");
        back.uIbuttonsStartScene = new UIButton[0];
        back.sceneNames = new string[0];

        GameObject player = Player();

        UIButton opener = Button("Folders", root, "Folders");
        GameObject scroll = Obj("ScrollView", root);
        scroll.AddComponent<UIPanel>().width = 600;
        scroll.AddComponent<UIScrollView>();
        GameObject grid = Obj("Grid", scroll);
        grid.AddComponent<UIGrid>();
        // One folder entry holds a visible Label, a hidden "path" label and a background. Its
        // collider and UIButton make it tappable, and UIDragScrollView serves scrolling.
        GameObject entry = Engine.Prefab("Entry", go =>
        {
            go.AddComponent<UIWidget>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIButton>();
            go.AddComponent<UIDragScrollView>();
            Label("Label", go, "");
            Label("path", go, "").gameObject.SetActive(false);
            Obj("Background", go).AddComponent<UISprite>();
        });
        Core_Folders folders = Obj("Folders core").AddComponent<Core_Folders>();
        folders.number = 2;
        // NofPlayer is the player core's number, 1, as Player sets it.
        folders.NofPlayer = 1;
        // The opener is listed under FillFolder. The grid, the scroll view, the entry prefab and
        // the player are handed over under grid, ScrollView, prefab and playlist.
        Core(folders, opener.gameObject, "FillFolder", grid, "grid", scroll, "ScrollView", entry, "prefab", player, "playlist");

        // UISlider moves its value by delta.x over the width of this UIWidget, because no
        // foregroundWidget is set. For example, a drag of 30 on a widget 300 wide would add 0.1,
        // clamped to 0..1. The BoxCollider makes the fader touchable.
        GameObject fader = Obj("Fader", root);
        fader.AddComponent<BoxCollider>();
        fader.AddComponent<UIWidget>();
        fader.AddComponent<UISlider>();
        Core_Fader volume = fader.AddComponent<Core_Fader>();
        volume.number = 3;
        volume.func = "fader";
        // The fader core is handed the AudioSource of the object Player made.
        volume._audio = player.GetComponent<AudioSource>();
        Core(volume, fader, "fader");

        GameObject fx = Obj("FX", root);
        fx.AddComponent<AudioSource>();
        Core_FX_Scratch scratch = fx.AddComponent<Core_FX_Scratch>();
        scratch.number = 4;
        // There are four clip sets of two clips each.
        scratch.Sratchs = new AudioClip[] { Silent("Scratch 1"), Silent("Scratch 2") };
        scratch.FX_downtempo = new AudioClip[] { Silent("Downtempo 1"), Silent("Downtempo 2") };
        scratch.FX_dubstep = new AudioClip[] { Silent("Dubstep 1"), Silent("Dubstep 2") };
        scratch.FX_hiphop = new AudioClip[] { Silent("Hiphop 1"), Silent("Hiphop 2") };
        // Both pads get their own AudioSource and are listed under the same function name, FX.
        // Preset is listed as changepreset, and the Display label, starting at "1", is listed as
        // display.
        GameObject pad1 = SpriteButton("Pad 1", fx), pad2 = SpriteButton("Pad 2", fx);
        pad1.AddComponent<AudioSource>();
        pad2.AddComponent<AudioSource>();
        Core(scratch, pad1, "FX", pad2, "FX", SpriteButton("Preset", fx), "changepreset", Label("Display", fx, "1").gameObject, "display");
    }

    // ---- prefabs of the popups ----
    static GameObject UpdatePopupPrefab()
    {
        // Message and progress sit under Back, and the progress object carries a TweenRotation.
        return Engine.Prefab("UpdatePopup", go =>
        {
            Opens(go);
            UIUpdatePopup popup = go.AddComponent<UIUpdatePopup>();
            popup.mFade = Obj("Fade", go);
            popup.mFade.AddComponent<UIWidget>();
            popup.back = Obj("Back", go);
            popup.back.AddComponent<UIWidget>();
            popup.mMessage = Label("Message", popup.back, "");
            popup.progressBar = Obj("Progress", popup.back);
            popup.progress = popup.progressBar.AddComponent<TweenRotation>();
        });
    }

    static GameObject ExitPopupPrefab()
    {
        return Engine.Prefab("ExitPopup", go =>
        {
            Opens(go);
            UIExitPopup popup = go.AddComponent<UIExitPopup>();
            // A null text leaves the background button without a label.
            popup.mBackgroud = Button("Background", go, null);
            Label("Question", go, "Exit?");
            popup.mYes = Button("Yes", go, "Yes");
            popup.mNo = Button("No", go, "No");
            GameObject offer = Obj("Offer", go);
            // The offer toggle needs a collider to receive the tap that flips it.
            offer.AddComponent<BoxCollider>();
            popup.mShowOffer = offer.AddComponent<UIToggle>();
            Label("Label", offer, "Show offer");
        });
    }

    static GameObject SaveDialogPrefab()
    {
        return Engine.Prefab("SaveDialog", go =>
        {
            Opens(go);
            UISaveFileDialog dialog = go.AddComponent<UISaveFileDialog>();
            // Size is the label that SetLabelValue writes.
            dialog.mLabel = Label("Size", go, "");
            dialog.mSave = Button("Save", go, "Save");
        });
    }

    static GameObject ProgressPrefab()
    {
        return Engine.Prefab("Progress", go =>
        {
            Opens(go);
            go.AddComponent<UILoadingProgress>();
            Label("Label", go, "Saving...");
        });
    }

    static GameObject LocationPrefab()
    {
        return Engine.Prefab("Location", go =>
        {
            Opens(go);
            UITextPopup popup = go.AddComponent<UITextPopup>();
            popup.mMessage = Label("Message", go, "");
            popup.mOk = Button("OK", go, "OK");
        });
    }

    // ---- pieces ----
    /// <summary>A popup grows in when it opens and shrinks back when it closes.</summary>
    static void Opens(GameObject popup)
    {
        // UIPopup.Close plays this tween in reverse and destroys the popup when it finishes, so
        // every popup prefab needs one. Played forward, it scales from zero to full size in 0.2 s.
        TweenScale scale = popup.AddComponent<TweenScale>();
        scale.from = Vector3.zero;
        scale.to = Vector3.one;
        scale.duration = 0.2f;
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // Without a parent, the object stays at the scene's top level.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject UiRoot()
    {
        GameObject root = Obj("UI Root");
        root.AddComponent<UIRoot>().manualHeight = 2048;
        root.AddComponent<UIPanel>();
        return root;
    }

    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// 44100 samples at 44100 Hz on one channel make exactly one second.
    /// </summary>
    public static AudioClip Silent(string name) { return AudioClip.Create(name, 44100, 1, 44100, false, false); }

    static UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static GameObject SpriteButton(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UISprite>();
        // The BoxCollider makes the object touchable. Touch skips objects without an enabled
        // collider, and Target climbs from a matching label to the first object with one.
        go.AddComponent<BoxCollider>();
        return go;
    }

    static UIButton Button(string name, GameObject parent, string text)
    {
        GameObject go = SpriteButton(name, parent);
        // A null text adds no Label child, so such a button is found only by its object name.
        if (text != null) Label("Label", go, text);
        return go.AddComponent<UIButton>();
    }

    /// <summary>The sprite buttons that share the LongPress/OncePressable and sprite fields.</summary>
    static T Toggle<T>(string name, GameObject parent, bool longPress) where T : MonoBehaviour
    {
        T button = SpriteButton(name, parent).AddComponent<T>();
        // dynamic binds the three members by name at run time, so T needs LongPress, ActiveSprite
        // and DiactiveSprite or the assignment throws. For the name "Record", the sprites are
        // named Record_on and Record_off.
        dynamic fields = button;
        fields.LongPress = longPress;
        fields.ActiveSprite = Art(name + "_on");
        fields.DiactiveSprite = Art(name + "_off");
        return button;
    }

    static GameObject SoundControl()
    {
        GameObject sound = Obj("SoundControl");
        sound.AddComponent<SoundController>();
        return sound;
    }

    /// <summary>
    /// The object is made at the top level, with its AudioSource added before Core_myplayer; its
    /// core is number 1 with no buttons.
    /// </summary>
    static GameObject Player()
    {
        GameObject player = Obj("Core_MyPlayer");
        player.AddComponent<AudioSource>();
        Core_myplayer core = player.AddComponent<Core_myplayer>();
        core.number = 1;
        Core(core);
        return player;
    }

    /// <summary>A core's inspector lists: buttons and their function names, in pairs.</summary>
    static void Core(Core core, params object[] pairs)
    {
        // Both lists are replaced, so any earlier entries are dropped, and buttons[i] belongs with
        // functions[i]. For example, Core(volume, fader, "fader") gives [fader] and ["fader"]. An
        // odd count reads past the end, and a wrong type fails the cast.
        core.buttons = new System.Collections.Generic.List<GameObject>();
        core.functions = new System.Collections.Generic.List<string>();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            core.buttons.Add((GameObject)pairs[i]);
            core.functions.Add((string)pairs[i + 1]);
        }
    }
}
