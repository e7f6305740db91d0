/*
 * Tests of the game's rules that drive it through Play's helpers: each test starts a fresh Session
 * with Play.New, or with Play.Round, which also taps into play and checks the Normal status. Each
 * then sets Hero fields or PlayerPrefs directly, triggers a game path (Strike, EndRound, Press,
 * Tap, Wait) and asserts the resulting Hero state, stored prefs, UI sprites or observer events.
 * Settings the scene reads at start are passed as the before action. Tests share the TheWorld
 * singleton, PlayerPrefs and files, so the assembly attribute in Play runs them one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the game rests on.</summary>
public class RuleTests
{
    static Hero Hero { get { return Play.Hero; } }

    /// <summary>
    /// Rows with no streak give 1, 6 and 10 points at heights -4, 0 and 3.4; a streak of 3 at
    /// height 0 doubles both the score (6 to 12) and the feathers (2 to 4).
    /// </summary>
    [Theory]
    [InlineData(0, -4f, 1, 0)]
    [InlineData(0, 0f, 6, 2)]
    [InlineData(0, 3.4f, 10, 4)]
    [InlineData(3, 0f, 12, 4)]
    public void ScoreAndFeathersByHeight(int streak, float y, int gain, int feathers)
    {
        Play.Round();
        Hero.nXpCount = streak;
        Assert.Equal(gain, Play.Strike(y));
        Assert.Equal(feathers, Hero.nFeatherCount);
    }

    /// <summary>
    /// From 65, a 6-point hit gives the bonus life, while 18 to 30 does not. A hit that passes a
    /// stored best above the start score doubles the gain (best 68: 12; best 20 from 18: 12). Best
    /// 0 or 100 leaves 6.
    /// </summary>
    [Theory]
    [InlineData(0, 65, 0f, 6, 1)]
    [InlineData(20, 18, 0f, 12, 0)]
    [InlineData(68, 65, 0f, 12, 1)]
    [InlineData(100, 65, 0f, 6, 1)]
    [InlineData(72, 65, 2.5f, 30, 1)]
    public void BonusLifeAndBestScoreCrossings(int best, int start, float y, int gain, int lives)
    {
        // The best score must be stored before Start, so it is set in the before action.
        Play.Round(null, () => PlayerPrefs.SetInt("Best", best));
        Hero.nScore = start;
        Assert.Equal(gain, Play.Strike(y));
        Assert.Equal(lives, Hero.nLife);
    }

    [Fact]
    public void BonusLifeRemovesABombInstead()
    {
        Session s = Play.Round();
        // A bomb is generated first, so the bonus life at 65 is spent on it and the life count
        // stays 0.
        Play.Find<BossHited>().DoGen();
        Hero.nScore = 65;
        Play.Strike(0);
        // The bomb is removed over time, so the test waits before checking.
        s.Wait(0.5f);
        Assert.Equal(0, Hero.nLife);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BombLogic>());
    }

    [Fact]
    public void FifthHitSlowsAndAngersTheBird()
    {
        Session s = Play.Round();
        for (int i = 0; i < 5; i++) Play.Strike(0);
        // Expected speed is the base plus 0.5 minus 0.3, compared to three decimals.
        Assert.Equal(2.12f + 0.5f - 0.3f, Play.Find<MoveInScene>().getSpeed(), 3);
        Assert.Null(Play.Find<BombLogic>());
        // The angry animation and the bomb only appear after a delay, not on the fifth hit itself.
        s.Wait(0.8f);
        Assert.True(Play.Find<bird>().pBodyAnim["angry01"].enabled);
        Assert.NotNull(Play.Find<BombLogic>());
    }

    [Fact]
    public void HeroSetters()
    {
        StringWriter log = new StringWriter();
        Play.New(log);
        Hero.nLife = 2;
        Hero.nLife = 2;
        Hero.nLife = 1;
        // Each life assignment logs event 5, even a repeat of the same value; only lowering the
        // life logs True.
        Assert.EndsWith("event 5 False\nevent 5 False\nevent 5 True\n", log.ToString().Replace("\r", ""));

        Hero.nScore = 60;
        Hero.nScore = 150;
        // Raising the score from 60 to 150 moves the next-life threshold to 140.
        Assert.Equal(140, Hero.nNextLifeScore);

        Recorder events = new Recorder();
        TheWorld.GetInstance().notifyCenter.RegistObserver(events);
        Hero.nXpCount = 5;
        Hero.nXpCount = 5;
        // Assigning 5 reads back as 3, and the repeat assignment raises no second event 3.
        Assert.Equal(3, Hero.nXpCount);
        Assert.Equal(new[] { 3 }, events.events);

        Hero.nFeatherCount = 100000000;
        // The stored feather count is capped at eight digits.
        Assert.Equal(99999999, PlayerPrefs.GetInt("FeatherCount"));
    }

    /// <summary>
    /// On every notification this observer removes another one, and on event 1 it sends event 2
    /// from inside the handler.
    /// </summary>
    class Leaver : IObserver
    {
        public Observable center;
        public IObserver other;
        public List<int> seen = new List<int>();
        public void OnNotify(Observable obj, int nEventType, object objValue)
        {
            seen.Add(nEventType);
            center.UnRegistObserver(other);
            if (nEventType == 1) center.Notify(2, 0);
        }
    }

    [Fact]
    public void ObserversLeaveAndNotifyDuringANotification()
    {
        Observable center = new Observable();
        Recorder second = new Recorder();
        Leaver first = new Leaver { center = center, other = second };
        center.RegistObserver(first);
        center.RegistObserver(second);
        center.RegistObserver(first);
        center.Notify(1, 0);
        // A double registration still yields one delivery per event. The nested event 2 is
        // delivered, and the removed observer gets nothing.
        Assert.Equal(new[] { 1, 2 }, first.seen);
        Assert.Empty(second.events);
    }

    [Fact]
    public void StringFileLines()
    {
        Play.New();
        string path = Path.Combine(Application.streamingAssetsPath, "strres9.dat");
        // Key a appears twice, b has an extra field, and d follows the duplicate.
        File.WriteAllText(path, "a#1\nb#2#3\nc#3\na#4\nd#5\n");
        try
        {
            PlayerPrefs.SetInt("userLanguage", 9);
            StrMgr strings = new StrMgr();
            // The duplicate key a makes Init throw. Keys read before it still resolve, while b and
            // the unread d give "str error".
            Assert.Throws<ArgumentException>(() => strings.Init(1));
            Assert.Equal(new[] { "1", "str error", "3", "str error" }, new[] { "a", "b", "c", "d" }.Select(strings.getStr));
            Assert.Equal(9, strings.GetLanguage());
            PlayerPrefs.SetInt("userLanguage", 8);
            strings.Init(1);
            Assert.Equal("str error", strings.getStr(StrKeyConst.NoADSpriteName));
        }
        finally
        {
            // The file is removed even on failure, so later runs don't load it.
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(10, 0, "nogold")]
    [InlineData(30, 0, "add")]
    [InlineData(30, 99, "max")]
    public void ShopButtonStates(int feathers, int lifeItems, string sprite)
    {
        Session s = Play.Round();
        Hero.nFeatherCount = feathers;
        Hero.nLifeItemCount = lifeItems;
        Play.EndRound(s);
        UiShop shop = Play.Find<UiShop>();
        // 10 feathers shows "nogold", 30 shows "add" with the button enabled, and 99 items shows
        // "max".
        Assert.Equal((sprite, sprite == "add"), (shop.pLifeSprite.spriteName, shop.pLifeButton.enabled));
        s.Press("ShopLife");
        Assert.Equal(lifeItems + (sprite == "add" ? 1 : 0), Hero.nLifeItemCount);
    }

    [Theory]
    [InlineData(0f, new[] { 0 })]
    [InlineData(0.5f, new[] { 1, 2 })]
    public void ClickAgainstHold(float hold, int[] events)
    {
        Session s = Play.New();
        Recorder input = new Recorder();
        TheWorld.GetInstance().pInput.RegistObserver(input);
        // A tap with no hold raises event 0, and a 0.5-second hold raises events 1 then 2.
        s.Tap(0, -4.5f, hold);
        Assert.Equal(events, input.events);
    }

    [Theory]
    [InlineData("EffectEnable", "Sound", "soundoff")]
    [InlineData("BackgroundEnable", "Music", "musicoff")]
    public void StoredSoundSettingsReadBack(string key, string button, string sprite)
    {
        Session s = Play.New(null, () => PlayerPrefs.SetInt(key, 1));
        s.Press("Config");
        Assert.Equal(sprite, GameObject.Find(button).GetComponent<UISprite>().spriteName);
        // A stored 1 shows the off sprite, and background music stops only when BackgroundEnable
        // is set.
        Assert.Equal(key == "EffectEnable", TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());
    }

    [Theory]
    [InlineData(4, 1f, false, false)]
    [InlineData(5, 1f, false, true)]
    [InlineData(5, -1f, false, false)]
    [InlineData(5, 1f, true, false)]
    public void InterstitialRules(int plays, float chance, bool friend, bool shown)
    {
        Play.New();
        Admob admob = Play.Find<Admob>();
        PlayerPrefs.SetInt("playCount", plays);
        admob.fDisPlayPer = chance;
        Hero.bImAFriend = friend;
        // An ad shows only with at least 5 plays, a chance that passes, and a player who is not a
        // friend.
        Assert.Equal(shown, admob.ShowInterstitial());
        Assert.Equal(shown ? 1 : 0, InterstitialAd.current.shown);
    }

    [Theory]
    [InlineData("ScoreLabel", 123, "123", -30f)]
    [InlineData("BestLabel", 123, "123", -60f)]
    [InlineData("FeatherCount", 123456784, "12345678", 0f)]
    [InlineData("FeatherCount", -5, "", 0f)]
    public void DigitsAndPivot(string label, int value, string shown, float offset)
    {
        Play.New();
        UiShowIconNum num = GameObject.Find(label).GetComponent<UiShowIconNum>();
        num.SetNum(value);
        // Three digits give offsets -30 and -60, feathers keep their first eight digits, and a
        // negative value shows nothing.
        Assert.Equal((shown, offset), (Play.Label(num), num.getOffset()));
    }

    [Fact]
    public void LabelsRollToTheirTarget()
    {
        Session s = Play.New();
        UiShowIconNum num = GameObject.Find("ScoreLabel").GetComponent<UiShowIconNum>();
        num.SetNum(0);
        num.fSpeed = 5;
        num.SetNumEx(10);
        s.Wait(1);
        // At speed 5 the label shows 4 after one second and reaches 10 after 2.2 seconds.
        Assert.Equal(("4", false), (Play.Label(num), num.IsFinish()));
        s.Wait(1.2f);
        Assert.Equal(("10", true), (Play.Label(num), num.IsFinish()));
    }
}
