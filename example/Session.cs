/*
 * Drives the game as a host would. The constructor clears engine state and the static world
 * singletons; Start registers and loads the scene, subscribes to notifications and runs one frame.
 * The other methods advance time in fixed 1/30 steps while feeding touches, button clicks and the
 * Escape key. Run maps one text command onto these calls and then prints Status, while Panels
 * dumps dialogs, settings, background, ads and stored preferences. All reading goes through
 * GameObject.Find and FindObjectOfType, which skip inactive objects, so a hidden part prints as
 * absent or is left out.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using PathologicalGames;
using GoogleMobileAds.Api;

/// <summary>
/// The host's part: starts the game scene, runs frames at a fixed step, feeds touches, keys and
/// clicks, and prints what the screen shows.
/// </summary>
public class Session : IObserver
{
    /// <summary>
    /// Every step is 1/30 of a second; Wait and Tap count time in these steps.
    /// </summary>
    public const float Frame = 1 / 30f;
    readonly TextWriter output;

    /// <summary>A fresh run, as a new process would start it: no world, no stored settings.</summary>
    public Session(TextWriter output, int seed = 1)
    {
        this.output = output;
        // Reset, the seed and the two reflection writes clear the engine, the world instance and
        // the creator's clone. A second Session in one process therefore starts like a new one,
        // and random choices repeat from run to run.
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        typeof(TheWorld).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(TheWorldCreaterProxy).GetField("clone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public Session Start()
    {
        // Register must come first, because LoadScene needs the scene builders it registers. The
        // observer is added once the world exists, and one frame runs so the scene's scripts start
        // before the first status line.
        GameScene.Register();
        Engine.LoadScene(0);
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
        Wait(Frame);
        return this;
    }

    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        // Each notification becomes one output line: the event number, then the value. A null
        // value leaves the line ending in a space.
        output.WriteLine("event " + nEventType + " " + objValue);
    }

    /// <summary>
    /// Two decimals in the invariant culture, so output is the same on every locale; for example,
    /// 1.5f prints as 1.50.
    /// </summary>
    public static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

    public void Wait(float seconds)
    {
        // The 1e-4 margin absorbs float drift from adding 1/30 repeatedly: Wait(1) runs 30 steps,
        // not 31, even if the sum lands just under 1. Zero or negative seconds run no step, and a
        // quit stops the loop early.
        for (float t = 0; t < seconds - 1e-4f && !Application.isQuit; t += Frame) Engine.Step(Frame);
    }

    /// <summary>A finger down at world point (x, y), held for some seconds, then lifted.</summary>
    public void Tap(float x, float y, float hold = 0)
    {
        // This needs Camera.main, the camera tagged MainCamera in GameScene.Build.
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
        Input.Feed(screen, TouchPhase.Began);
        Engine.Step(Frame);
        // Tap spends one frame on Began, one Stationary frame per 1/30 of hold beyond the first,
        // and one on Ended. With hold 0.1, t is 1/30 and 2/30, so there are two Stationary frames
        // and four frames in total; hold 0 gives two.
        for (float t = Frame; t < hold - 1e-4f; t += Frame)
        {
            Input.Feed(screen, TouchPhase.Stationary);
            Engine.Step(Frame);
        }
        Input.Feed(screen, TouchPhase.Ended);
        Engine.Step(Frame);
    }

    /// <summary>Clicks the button on the active object of that name, or the OnGUI button with that text.</summary>
    public bool Press(string name)
    {
        // GameObject.Find only sees active objects.
        GameObject go = GameObject.Find(name);
        UIButton button = go == null ? null : go.GetComponent<UIButton>();
        bool enabled = button != null && button.enabled;
        // A disabled button is still clicked. The return value only reports whether the button was
        // enabled, and the GUI fallback always returns false; either way, one frame follows.
        if (button == null) Engine.ClickGui(name);
        else button.OnClick();
        Engine.Step(Frame);
        return enabled;
    }

    public void Key()
    {
        // Presses Escape once and runs one frame so the game can read it.
        Input.PressKey(KeyCode.Escape);
        Engine.Step(Frame);
    }

    /// <summary>Runs one command line; false once the run has ended.</summary>
    public bool Run(string line)
    {
        // Words are split on spaces with empty entries dropped, so extra spaces are harmless, and
        // a blank line prints nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // arg returns word i as a float, or the default d when the word is missing; a word that is
        // not a number makes float.Parse throw.
        Func<int, float, float> arg = (i, d) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : d;
        switch (words[0])
        {
            // A bare tap touches (0, 0) with no hold, and a bare wait waits one second.
            case "tap": Tap(arg(1, 0), arg(2, 0), arg(3, 0)); break;
            case "wait": Wait(arg(1, 1)); break;
            case "press": Press(words.Length > 1 ? words[1] : ""); break;
            case "key": Key(); break;
            case "show": output.Write(Panels()); break;
            case "quit": Application.Quit(); break;
            default: output.WriteLine("commands: tap X [Y] [S], wait S, press NAME, key escape, show, quit"); break;
        }
        // After a quit no status is printed, and the loop in Program.Main stops.
        if (Application.isQuit) return false;
        output.WriteLine(Status());
        return true;
    }

    public static string Read(UiShowIconNum label)
    {
        if (label == null) return "-";
        string digits = "";
        // Rebuilds the shown number from the enabled sprites whose names start with strSpritePre,
        // taken in list order with the prefix cut off. With a prefix "n", sprites n4 and n2 read
        // "42". A missing label gives "-", and no matching sprite gives an empty string.
        foreach (UISprite s in label.listSprite)
            if (s.enabled && s.spriteName.StartsWith(label.strSpritePre)) digits += s.spriteName.Substring(label.strSpritePre.Length);
        return digits;
    }

    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static string Status()
    {
        // This assumes the world and its hero exist, so call it only after Start.
        Hero hero = TheWorld.GetInstance().hero;
        UiLife life = Find<UiLife>();
        UiXpShow xp = Find<UiXpShow>();
        UiBeeXp bee = Find<UiBeeXp>();
        GameObject bird = GameObject.Find("bird001");
        BannerView banner = BannerView.current;
        // A missing UiLife leaves lives empty, and the xN count appears only when the life label
        // has text. Missing xp or bee displays print "-", and "(ready)" follows beexp while the
        // bee button is enabled.
        return string.Format("t={0} status={1} score={2} best={3} lives={4}{5} feathers={6} xp={7} beexp={8}{9} bird={10} missile={11} bombs={12} bees={13} banner={14}",
            F(Time.time), hero.nStatus, Read(Find<UiScore>()?.pLable), Read(Find<UiMaxScore>()?.pLable),
            life?.pSpriteLife.spriteName, life == null || life.pLableLife.text == "" ? "" : "x" + life.pLableLife.text,
            Read(Find<UiFeather>()?.pLable), xp == null ? "-" : F(xp.pSprite.fillAmount),
            bee == null ? "-" : F(bee.pBackCD.fillAmount), bee != null && bee.bButton.enabled ? "(ready)" : "",
            bird == null ? "-" : bird.transform.position.ToString(), hero.pBullet == null ? "-" : hero.pBullet.transform.position.ToString(),
            UnityEngine.Object.FindObjectsOfType<BombLogic>().Length, UnityEngine.Object.FindObjectsOfType<BeeProxy>().Length,
            banner == null ? "none" : banner.shown ? "shown" : "hidden");
    }

    static string ButtonState(string name)
    {
        GameObject go = GameObject.Find(name);
        UIButton b = go == null ? null : go.GetComponent<UIButton>();
        UISprite s = go == null ? null : go.GetComponent<UISprite>();
        // Prints absent for a missing object or one without a UIButton; otherwise on or off, plus
        // /sprite when the object also has a UISprite, as the shop buttons do.
        return name + "=" + (b == null ? "absent" : (b.enabled ? "on" : "off") + (s == null ? "" : "/" + s.spriteName));
    }

    public static string Panels()
    {
        StringBuilder text = new StringBuilder();
        UiResult result = Find<UiResult>();
        // The result and shop lines appear only while a UiResult is active.
        if (result != null)
        {
            text.AppendLine("result: total=" + Read(result.pLable) + " hit=" + Read(result.pLableHit) + " title=" + result.pSprite.spriteName);
            UiShop shop = result.pShop;
            text.AppendLine("shop: feathers=" + Read(shop.pGoldTotal) + " life=" + Read(shop.pLifeCount) + "@" + Read(shop.pLifePrice)
                + " beexp=" + Read(shop.pBeeXpCount) + "@" + Read(shop.pBeeXpPrice) + " xp=" + Read(shop.pXpCount) + "@" + Read(shop.pXpPrice)
                + " " + ButtonState("ShopLife") + " " + ButtonState("ShopBeeXp") + " " + ButtonState("ShopXp"));
        }
        DlgPause pause = Find<DlgPause>();
        if (pause != null)
            text.AppendLine("pause dialog: y=" + F(pause.transform.position.y) + " " + ButtonState("Resume") + " " + ButtonState("PauseMusic")
                + " " + ButtonState("PauseSound") + " " + ButtonState("Home"));
        UiWin win = Find<UiWin>();
        // The win line is always printed and reads closed when no UiWin is active; medal tells
        // whether the Medal object is active.
        text.AppendLine("win dialog: " + (win == null ? "closed" : "open alpha=" + F(win.pPanel.alpha) + " " + ButtonState("WinClose"))
            + " medal=" + (GameObject.Find("Medal") != null));
        // Counts the pooled sound sources that are currently playing, then adds the background
        // music state and pitch.
        text.AppendLine("settings: " + ButtonState("Music") + " " + ButtonState("Sound") + " sounds playing="
            + PoolManager.globalSpawPool.Spawned(PoolNameConst.PoolSound).Count(t => t.GetComponent<AudioSource>().isPlaying)
            + " music=" + (TheWorld.GetInstance().soundMgr.IsBackGroundPlaying() ? "playing" : "stopped") + " pitch=" + F(TheWorld.GetInstance().soundMgr.GetBackPitch()));
        UiLanguage language = Find<UiLanguage>();
        if (language != null)
            text.AppendLine("language: WeiXin=" + language.pWeiXin.gameObject.activeSelf + " FaceBook=" + language.pFaceBook.gameObject.activeSelf
                + " noAd=" + language.pNoAdd.spriteName);
        LifeLineLogic lifeLine = Find<LifeLineLogic>();
        // MaxLine is found by name, so it reads hidden while it is inactive.
        GameObject maxLine = GameObject.Find("MaxLine");
        text.AppendLine("lines: life=" + (lifeLine == null ? "-" : F(lifeLine.transform.position.y) + "(" + Read(lifeLine.pLable) + ")")
            + " best=" + (maxLine == null ? "hidden" : F(maxLine.transform.position.y)));
        GameObject sky = GameObject.Find("Sky"), tint = GameObject.Find("Tint");
        // Lists the y of every active tile generator, then the decoration count, the sky offset
        // and the tint colour.
        text.AppendLine("background: tiles=" + string.Join(",", UnityEngine.Object.FindObjectsOfType<GenScenceItem>().Select(i => F(i.transform.position.y)))
            + " decorations=" + UnityEngine.Object.FindObjectsOfType<DecorationProxy>().Length
            + (sky == null ? "" : " sky offset=" + F(sky.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").y))
            + (tint == null ? "" : " tint=" + tint.GetComponent<Renderer>().sharedMaterial.GetColor("_Color")));
        InterstitialAd interstitial = InterstitialAd.current;
        text.AppendLine("ads: interstitial " + (interstitial == null ? "none" : (interstitial.IsLoaded() ? "loaded" : "not loaded") + ", shown " + interstitial.shown)
            + " leaderboard: shown " + Social.shownLeaderboard + ", took [" + string.Join(",", Social.reported) + "]");
        text.AppendLine("scene=" + Application.loadedLevelName + " exit hint=" + (GameObject.Find("ExitInfo") != null) + " url=" + (Application.openedURL ?? "-"));
        // All stored preferences, as key=value pairs separated by spaces.
        text.AppendLine("stored: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        return text.ToString();
    }
}
