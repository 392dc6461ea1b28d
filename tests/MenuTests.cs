/*
 * Covers the start menu and the scenes it opens: scene buttons, the Back key and its stack, the
 * startup popup, the exit dialog, full-screen ad timing, the banner, analytics, the pro link and
 * language choice. Each test resets the engine and loads a scene, then types commands through
 * Host. It then checks the loaded level name, the quit flag, engine logs or objects found by name.
 * Menu exists for tests that must change screen or system settings after the reset but before
 * StartScene's code runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Matches on a prefix of the text inside the parentheses, so a place such as "exit" also
    /// counts any place name that begins with it.
    /// </summary>
    static int Ads(string place) { return Engine.Logs.Count(l => l.Contains("interstitial shown (" + place)); }

    /// <summary>
    /// Setup runs between the reset and the scene load, so the values it sets are already in place
    /// when the scene's code first runs.
    /// </summary>
    static void Menu(Action setup)
    {
        // Menu never touches Host before loading, so Host's static constructor may not have
        // registered the scenes yet.
        Scenes.Register();
        Engine.Reset();
        setup();
        Engine.LoadScene("StartScene");
        Engine.Frame();
    }

    /// <summary>
    /// Each row gives the scene loaded, the button tapped there and the level expected to be loaded
    /// afterwards.
    /// </summary>
    [Theory]
    [InlineData("StartScene", "Recorder", "GeneralScene")]
    [InlineData("GeneralScene", "Piano", "PianoListner")]
    [InlineData("GeneralScene", "Menu", "StartScene")]
    [InlineData("PianoListner", "Recorder", "GeneralScene")]
    [InlineData("PianoListner", "Menu", "StartScene")]
    public void SceneButtonOpensItsScene(string scene, string button, string opened)
    {
        Host.Load(scene);
        Host.Do("tap " + button);
        Assert.Equal(opened, Application.loadedLevelName);
    }

    [Fact]
    public void BackReturnsToTheMenuFromStartSceneButtons()
    {
        Host.Load("StartScene");
        // Escape right after opening a scene from the menu must land back on StartScene.
        Host.Do("tap Piano", "key escape");
        Assert.Equal("StartScene", Application.loadedLevelName);
        // Two hops (Piano, then Recorder) followed by one Back still return to StartScene, not to
        // Piano.
        Host.Do("tap Piano", "tap Recorder", "tap Back");
        Assert.Equal("StartScene", Application.loadedLevelName);
        Host.Do("tap Deck", "tap Back");
        Assert.Equal("StartScene", Application.loadedLevelName);
        Host.Do("tap Recorder", "tap Back");
        Assert.Equal("StartScene", Application.loadedLevelName);
        // Escape in Deck at this point quits instead of returning, so the level stays Deck and the
        // quit flag is set.
        Host.Do("tap Deck", "key escape");
        Assert.Equal(("Deck", true), (Application.loadedLevelName, Engine.QuitCalled));
    }

    [Fact]
    public void BackQuitsAtTheBottomOfTheStackAndWithNoStack()
    {
        Host.Load("StartScene");
        // Six seconds outlasts the startup popup (3.5 + 0.6 + 1.5 = 5.6 s in the popup test), so
        // the popup cannot swallow the key.
        Host.Do("wait 6");
        // After dropping one entry, escape must quit, which shows the stack was then at its
        // bottom.
        BackButton.RemoveLastAction();
        Host.Do("key escape");
        Assert.True(Engine.QuitCalled);
        // Two more removals on the emptied stack must log the "zero or less" message rather than
        // fail.
        BackButton.RemoveLastAction();
        BackButton.RemoveLastAction();
        Assert.True(Host.Logged("list argument becomes zero or less"));
        Host.Load("GeneralScene");
        // Clears the private static stack field by reflection, so the Back tap runs with no stack
        // at all and must quit.
        typeof(BackButton).GetField("onBackPressed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Host.Do("tap Back");
        Assert.True(Engine.QuitCalled);
        Host.Load("StartScene");
    }

    [Fact]
    public void StartPopupShowsStatusesThenTheLastAndCloses()
    {
        Host.Load("StartScene");
        UILabel message = Host.Get<UIUpdatePopup>("UpdatePopup(Clone)").mMessage;
        Assert.Equal("Loading", message.text);
        // Escape while the popup is up must not open the exit dialog, and at 3.5 s the status
        // still reads Loading with the progress bar shown.
        Host.Do("key escape", "wait 3.5");
        Assert.Null(GameObject.Find("ExitPopup(Clone)"));
        Assert.Equal("Loading", message.text);
        Assert.NotNull(GameObject.Find("Progress"));
        // By 4.1 s the last status, Complete, is shown and the progress bar is gone; 1.5 s later
        // the popup itself is destroyed.
        Host.Do("wait 0.6");
        Assert.Equal("Complete", message.text);
        Assert.Null(GameObject.Find("Progress"));
        Host.Do("wait 1.5");
        Assert.Null(GameObject.Find("UpdatePopup(Clone)"));
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(false, true)]
    [InlineData(true, true)]
    public void ExitDialogNoClosesYesQuitsWithTheOfferWhenTicked(bool offer, bool yes)
    {
        Host.Load("StartScene");
        // Waits out the startup popup so that escape opens the exit dialog.
        Host.Do("wait 6", "key escape");
        if (offer)
            Host.Do("tap Offer");
        Host.Do("tap " + (yes ? "Yes" : "No"), "wait 0.3");
        // An ad is counted only when the offer was ticked, whether the answer was Yes or No.
        Assert.Equal(offer ? 1 : 0, Ads("exit"));
        Assert.Equal(yes, Engine.QuitCalled);
        // After Yes the dialog stays in the scene as the app quits; after No it has closed within
        // the 0.3 s wait.
        Assert.Equal(yes, GameObject.Find("ExitPopup(Clone)") != null);
    }

    [Fact]
    public void FullScreenAdOnItsButtonAndEvery300sAfterTheLast()
    {
        Host.Load("StartScene");
        // With hasBanner at its default false, the banner texture stays disabled.
        Assert.False(Host.Get<UITexture>("Banner").enabled);
        // The button ad at 200 s restarts the 300 s timer. A timer counted from load would fire at
        // 300 s, but the second ad appears only after 250 + 60 = 310 s past the tap.
        Host.Do("wait 200", "tap Ad");
        Assert.Equal(1, Ads("inactive"));
        Host.Do("wait 250");
        Assert.Equal(1, Ads("inactive"));
        Host.Do("wait 60");
        Assert.Equal(2, Ads("inactive"));
    }

    [Theory]
    [InlineData(1920, 1080, 320)]
    [InlineData(1080, 1920, 180)]
    public void BannerShownWithItsOffset(int width, int height, int offset)
    {
        // hasBanner is static, so it is restored in finally to keep other tests seeing a menu
        // without a banner.
        Banner.hasBanner = true;
        try
        {
            // Screen size is set inside setup so the banner layout reads it on load; the table
            // pairs each size with the expected banner height.
            Menu(() => { Screen.width = width; Screen.height = height; });
        }
        finally
        {
            Banner.hasBanner = false;
        }
        UITexture banner = Host.Get<UITexture>("Banner");
        Assert.True(banner.enabled);
        Assert.Equal(offset, banner.height);
    }

    [Fact]
    public void ClicksAreReportedToAnalytics()
    {
        Host.Load("StartScene");
        // Subscribing the Pro button to the in-app event makes its tap log "InappShopButtonClick"
        // ahead of the usual ButtonClick entry.
        Host.Get<UIButton>("Pro").AMAnaliticsListenInAppEnterEvent();
        // A manager given an empty AnaliticalObject must log that it could not find the buttons
        // object, without stopping the click reports.
        Engine.Spawn(() => new GameObject().AddComponent<AnaliticsManager>().buttons = new[] { new AnaliticalObject() });
        Host.Do("tap Pro", "tap Piano");
        // Substring(11) strips the eleven characters of "Analytics: " so only the event names are
        // compared, in order.
        Assert.Equal(new[] { "InappShopButtonClick", "ButtonClick Pro", "ButtonClick Piano" },
            Engine.Logs.Where(l => l.StartsWith("Analytics: ")).Select(l => l.Substring(11)));
        Assert.True(Host.Logged("Analitics Manager couldn't find buttons obj"));
    }

    [Fact]
    public void ProLinkOpensItsUrl()
    {
        Host.Load("StartScene");
        Host.Do("tap Pro");
        // Exactly one URL is opened, the one Scenes exposes as the pro version link.
        Assert.Equal(new[] { Scenes.ProVersionUrl }, Engine.OpenedURLs);
    }

    [Fact]
    public void DeviceLanguageChoosesAmongTheBuildLanguages()
    {
        // With the shipped build parameters, a Russian device selects RU.
        Menu(() => Application.systemLanguage = SystemLanguage.Russian);
        Assert.Equal("RU", Localization.language);
    }

    /// <summary>
    /// Rows show that a device language present in the build list wins; otherwise the first
    /// recognised build language wins. The value stays "-" when none is recognised or the file is
    /// absent.
    /// </summary>
    [Theory]
    [InlineData("\"EN\",\"RU\"", SystemLanguage.Unknown, "EN")]
    [InlineData("\"DE\"", SystemLanguage.Russian, "DE")]
    [InlineData("\"FR\",\"RU\"", SystemLanguage.German, "FR")]
    [InlineData("\"XX\",\"FR\"", SystemLanguage.Russian, "FR")]
    [InlineData("\"XX\"", SystemLanguage.Russian, "-")]
    [InlineData(null, SystemLanguage.Russian, "-")]
    public void LanguageRules(string build, SystemLanguage device, string expected)
    {
        // The shipped BuildParams.json next to the test binaries is read first and written back in
        // finally, so each row starts from the real file.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "BuildParams.json");
        string shipped = File.ReadAllText(file);
        try
        {
            if (build == null)
                File.Delete(file);
            else
                File.WriteAllText(file, "{\"language\":[" + build + "]}");
            // Presetting "-" keeps a language left by an earlier test from passing the check.
            Localization.language = "-";
            Menu(() => Application.systemLanguage = device);
            Assert.Equal(expected, Localization.language);
        }
        finally
        {
            File.WriteAllText(file, shipped);
        }
    }
}
