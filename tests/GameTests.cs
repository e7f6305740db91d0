using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>One test for each part of the game, through the example's scene.</summary>
public class GameTests
{
    /// <summary>
    /// This is read on each access rather than cached, so it always gives the pool PoolManager
    /// holds at that moment, including after a new session starts.
    /// </summary>
    static SpawnPool Pool { get { return PoolManager.globalSpawPool; } }
    /// <summary>
    /// Also read on each access, so after a second Play.New in the same test it gives that
    /// session's hero.
    /// </summary>
    static Hero Hero { get { return Play.Hero; } }

    [Fact]
    public void WorldStart()
    {
        // The stored FeatherCount of 9 must come through as the hero's feather count.
        Session s = Play.New(null, () => PlayerPrefs.SetInt("FeatherCount", 9));
        GameObject proxy = GameObject.Find("TheWorldProxy(Clone)");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(9, Hero.nFeatherCount);
        Assert.Equal(1, TheWorld.GetInstance().strMgr.GetLanguage());
        Assert.True(TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());

        // Loading the game scene again must keep the world proxy made at start: still exactly one
        // TheWorldProxy, and Find gives back the same object.
        Application.LoadLevel("game");
        s.Wait(Session.Frame);
        Assert.Single(Object.FindObjectsOfType<TheWorldProxy>());
        Assert.Same(proxy, GameObject.Find("TheWorldProxy(Clone)"));

        // The recorder, registered as an observer of the world's input manager, collects event
        // codes as ints; one tap must give exactly one EM_Click and nothing else.
        Recorder input = new Recorder();
        TheWorld.GetInstance().pInput.RegistObserver(input);
        s.Tap(0, -4.5f);
        Assert.Equal(new[] { (int)InputMgr.EM_INPUT.EM_Click }, input.events);
    }

    [Fact]
    public void BackKey()
    {
        Session s = Play.New();
        // The first back key shows ExitInfo, and the notice is gone after 2.1 s.
        s.Key();
        Assert.NotNull(GameObject.Find("ExitInfo"));
        s.Wait(2.1f);
        Assert.Null(GameObject.Find("ExitInfo"));
        // A press after the notice has gone does not quit; a further press one second later does,
        // and quitting also destroys the banner.
        s.Key();
        Assert.False(Application.isQuit);
        s.Wait(1);
        s.Key();
        Assert.True(Application.isQuit);
        Assert.True(BannerView.current.destroyed);
    }

    [Fact]
    public void PlayField()
    {
        Play.New();
        GameCoordinate c = TheWorld.GetInstance().gameCoordinate;
        // Starting one session counts one play.
        Assert.Equal(1, PlayerPrefs.GetInt("playCount"));
        // Values are rounded to three places to absorb float error and pair in order with
        // getLeftLimit, getRightLimit, getTop, getButtom, getButtomReal and getMaxScoreTop; for
        // example getButtomReal must be -5.
        Assert.Equal(new[] { -3f, 3f, 3.4f, -3f, -5f, 3f },
            new[] { c.getLeftLimit(), c.getRightLimit(), c.getTop(), c.getButtom(), c.getButtomReal(), c.getMaxScoreTop() }.Select(f => (float)System.Math.Round(f, 3)));
    }

    [Fact]
    public void RoundStart()
    {
        StringWriter log = new StringWriter();
        Session s = Play.New(log);
        // A tap at (0, -4.5) on the title starts the take-off: status GameStartAnim, event 8
        // logged and the bird's glfly01 animation running.
        s.Tap(0, -4.5f);
        Assert.Equal(Hero.GamePlayStaus.GameStartAnim, Hero.nStatus);
        Assert.Contains("event 8 0", log.ToString());
        Assert.True(Play.Find<bird>().pBodyAnim["glfly01"].enabled);
        // After 1.1 s event 9 is logged and status is BirdGoFlyIng; one more second gives Normal
        // play with TouchToFire shown and Title and MaxLine gone.
        s.Wait(1.1f);
        Assert.Contains("event 9 3", log.ToString());
        Assert.Equal(Hero.GamePlayStaus.BirdGoFlyIng, Hero.nStatus);
        s.Wait(1);
        Assert.Equal(Hero.GamePlayStaus.Normal, Hero.nStatus);
        Assert.NotNull(GameObject.Find("TouchToFire"));
        Assert.Null(GameObject.Find("Title"));
        Assert.Null(GameObject.Find("MaxLine"));
    }

    [Fact]
    public void FireAndMiss()
    {
        StringWriter log = new StringWriter();
        // With LifeCount 2 stored the hero ends this miss on 1 life.
        Session s = Play.Round(log, () => PlayerPrefs.SetInt("LifeCount", 2));
        // DoGen puts a BombLogic in play; the last check of this test confirms it is cleared half
        // a second after the miss.
        Play.Find<BossHited>().DoGen();
        s.Wait(0.1f);
        // The shot goes to the side away from the bird, at ±2.9, just inside the ±3 field limits,
        // so it misses.
        float x = Play.Bird.transform.position.x > 0 ? -2.9f : 2.9f;
        s.Tap(x, -4.5f);
        Assert.Equal(x, Hero.pBullet.transform.position.x, 3);
        // A second tap while the first bullet flies must not add a shot: the pool still holds one
        // missle.
        s.Tap(0, -4.5f);
        Assert.Single(Pool.Spawned("missle"));
        while (Hero.pBullet != null) s.Wait(Session.Frame);
        Assert.Contains("event 1 0", log.ToString());
        Assert.Equal((1, 0), (Hero.nLife, Hero.nXpCount));
        Assert.Contains(new[] { "ha01", "ha02", "ha03" }, n => Play.Find<bird>().pBodyAnim[n].enabled);
        s.Wait(0.5f);
        Assert.Empty(Object.FindObjectsOfType<BombLogic>());
    }

    [Fact]
    public void HitAndScore()
    {
        StringWriter log = new StringWriter();
        Session s = Play.Round(log);
        // A hit scores between 1 and 10; the same number is logged as event 2 and shown on both
        // the UiScore and BossHited labels.
        Play.HitBird(s);
        int score = Hero.nScore;
        Assert.InRange(score, 1, 10);
        Assert.Contains("event 2 " + score, log.ToString());
        Assert.Equal(score.ToString(), Play.Label(Play.Find<UiScore>().pLable));
        Assert.Equal(score.ToString(), Play.Label(Play.Find<BossHited>().pLable));
        // The scroll speed after this hit must be 2.22 to three places.
        Assert.Equal(2.22f, Play.Find<MoveInScene>().getSpeed(), 3);
        // The hit locks firing: a tap makes no bullet until the lock clears within a second.
        Assert.True(Hero.bLock);
        s.Tap(0, -4.5f);
        Assert.Null(Hero.pBullet);
        s.Wait(1);
        Assert.False(Hero.bLock);
    }

    [Fact]
    public void Bombs()
    {
        StringWriter log = new StringWriter();
        Session s = Play.Round(log, () => PlayerPrefs.SetInt("LifeCount", 1));
        // The hero starts on 1 life, so the loop runs twice: each bomb costs one (1 to 0, then 0
        // to -1), and gameover is spawned only on the second pass.
        for (int lives = 1; lives >= 0; lives--)
        {
            Play.Find<BossHited>().DoGen();
            Transform bomb = Play.Find<BombLogic>().transform;
            Vector3 start = bomb.position;
            s.Wait(1);
            // The bomb must have moved during the second.
            Assert.NotEqual(start, bomb.position);
            // The bird is put on the side opposite the bomb, at x ±2.4 and y 2.5, so the shot
            // aimed at the bomb's x reaches the bomb rather than the bird.
            Play.Bird.transform.position = new Vector3(bomb.position.x > 0 ? -2.4f : 2.4f, 2.5f, 0);
            Play.Fire(s, bomb.position.x);
            Assert.Contains("event 4 0", log.ToString());
            Assert.Equal(lives - 1, Hero.nLife);
            Assert.Equal(lives == 0 ? 1 : 0, Pool.Spawned("gameover").Count);
            // In both passes the bomb is gone 1.4 s later.
            s.Wait(1.4f);
            Assert.Empty(Object.FindObjectsOfType<BombLogic>());
        }
    }

    [Fact]
    public void Lives()
    {
        Session s = Play.Round(null, () => PlayerPrefs.SetInt("LifeCount", 2));
        UiLife life = Play.Find<UiLife>();
        // The stored LifeCount is moved into the round and cleared to 0; the UI shows head02 with
        // "2", an empty count at one life, and head01 at none.
        Assert.Equal(0, PlayerPrefs.GetInt("LifeCount"));
        Assert.Equal(("head02", "2"), (life.pSpriteLife.spriteName, life.pLableLife.text));
        Play.Miss(s);
        Assert.Equal(("head02", ""), (life.pSpriteLife.spriteName, life.pLableLife.text));
        Play.Miss(s);
        Assert.Equal("head01", life.pSpriteLife.spriteName);
        // The third miss takes nLife to -1 and lowers the music pitch; status stays Normal for one
        // more second, reaches GameEnd by 1.9 s, and the pitch is then below 0.5.
        float pitch = TheWorld.GetInstance().soundMgr.GetBackPitch();
        Play.Miss(s);
        Assert.Equal(-1, Hero.nLife);
        Assert.True(TheWorld.GetInstance().soundMgr.GetBackPitch() < pitch);
        s.Wait(1);
        Assert.Equal(Hero.GamePlayStaus.Normal, Hero.nStatus);
        s.Wait(0.9f);
        Assert.Equal(Hero.GamePlayStaus.GameEnd, Hero.nStatus);
        Assert.True(TheWorld.GetInstance().soundMgr.GetBackPitch() < 0.5f);
    }

    [Fact]
    public void ScoreLines()
    {
        StringWriter log = new StringWriter();
        // With Best 20 stored, LifeLine starts at y 7.5 and MaxLine at y 0.
        Session s = Play.Round(log, () => PlayerPrefs.SetInt("Best", 20));
        GameObject lifeLine = GameObject.Find("LifeLine");
        Assert.Equal(7.5f, lifeLine.transform.position.y, 3);
        Assert.Equal(0, GameObject.Find("MaxLine").transform.position.y, 3);
        // Score 10 gives the bottom line's particles a start size of 2.
        Hero.nScore = 10;
        Assert.Equal(2, Play.Find<ButtomLine>().ps.startSize, 3);
        // After 23 s at score 90 the LifeLine label and MaxLine are gone, event 7 is logged, and
        // LifeLine has come down to y 4.5 labelled 140.
        Hero.nScore = 90;
        s.Wait(20);
        Assert.Null(GameObject.Find("LifeLineLabel"));
        s.Wait(3);
        Assert.Null(GameObject.Find("MaxLine"));
        Assert.Contains("event 7 0", log.ToString());
        Assert.Equal(4.5f, lifeLine.transform.position.y, 3);
        Assert.Equal("140", Play.Label(lifeLine.GetComponent<LifeLineLogic>().pLable));
    }

    [Fact]
    public void Bees()
    {
        Session s = Play.Round();
        UiBeeXp beeXp = Play.Find<UiBeeXp>();
        // Each pass adds 5 points so bees appear within 0.2 s, moves every bee onto the hero, then
        // adds a point; after three passes the bee gauge is full and its button enabled.
        for (int i = 0; i < 3; i++)
        {
            Hero.nScore += 5;
            s.Wait(0.2f);
            Assert.NotEmpty(Object.FindObjectsOfType<BeeProxy>());
            foreach (BeeProxy bee in Object.FindObjectsOfType<BeeProxy>()) bee.transform.position = Hero.pos;
            Hero.nScore += 1;
            s.Wait(3);
        }
        Assert.Equal(1, beeXp.pBackCD.fillAmount);
        Assert.True(beeXp.bButton.enabled);
        // Pressing the bee button with a bomb in play clears the bomb within half a second,
        // empties the gauge and disables the button.
        Play.Find<BossHited>().DoGen();
        s.Press("ButtonBeeXp");
        s.Wait(0.5f);
        Assert.Empty(Object.FindObjectsOfType<BombLogic>());
        Assert.Equal(0, beeXp.pBackCD.fillAmount);
        Assert.False(beeXp.bButton.enabled);
    }

    [Fact]
    public void XpGauge()
    {
        // One stored XP item starts the round with nXpCount 3 and a full gauge, and the item is
        // used up.
        Session s = Play.Round(null, () => { PlayerPrefs.SetInt("XpItemCount", 1); PlayerPrefs.SetInt("LifeCount", 1); });
        UISprite gauge = Play.Find<UiXpShow>().pSprite;
        Assert.Equal((3, 1f, 0), (Hero.nXpCount, gauge.fillAmount, PlayerPrefs.GetInt("XpItemCount")));
        // A miss empties the gauge; a strike at 2.5 spawns eff_star2, and after 1.5 s the gauge
        // holds one of three, 0.333.
        Play.Miss(s);
        Assert.Equal((0, 0f), (Hero.nXpCount, gauge.fillAmount));
        Play.Strike(2.5f);
        Assert.Single(Pool.Spawned("eff_star2"));
        s.Wait(1.5f);
        Assert.Equal(1 / 3f, gauge.fillAmount, 3);

        // Hidden through a miss, then shown again with no item left: the gauge is empty.
        gauge.transform.parent.gameObject.SetActive(false);
        Play.Miss(s);
        gauge.transform.parent.gameObject.SetActive(true);
        Assert.Equal((0, 0f), (Hero.nXpCount, gauge.fillAmount));
    }

    [Fact]
    public void Displays()
    {
        Session s = Play.Round(null, () => { PlayerPrefs.SetInt("Best", 20); PlayerPrefs.SetInt("FeatherCount", 7); });
        UiMaxScore best = Play.Find<UiMaxScore>();
        Assert.Equal("20", Play.Label(best.pLable));
        Assert.Equal("7", Play.Label(Play.Find<UiFeather>().pLable));
        // A strike adds four feathers, 7 to 11.
        Play.Strike(2.5f);
        Assert.Equal("11", Play.Label(Play.Find<UiFeather>().pLable));
        Assert.False(best.pBestBreak.isPlaying);
        // Passing the best of 20 with 25 starts the best-break effect, which was not playing
        // before.
        Hero.nScore = 25;
        Assert.Equal("25", Play.Label(Play.Find<UiScore>().pLable));
        Assert.True(best.pBestBreak.isPlaying);
    }

    [Fact]
    public void GameOverAndResult()
    {
        Session s = Play.Round(null, () => PlayerPrefs.SetInt("Best", 1));
        // With Best 1 stored, any hit makes a new best, so the result shows newsocer.
        Play.HitBird(s);
        int score = Hero.nScore;
        s.Wait(1);
        Play.EndRound(s);
        UiResult result = Play.Find<UiResult>();
        Assert.Equal((score.ToString(), score.ToString()), (Play.Label(result.pLable), Play.Label(result.pLableHit)));
        Assert.Equal("newsocer", result.pSprite.spriteName);
        // Best and CacheScore are stored as twice the hit score (a score of 4 gives 8); the labels
        // start at the score, and after 5 s the main label reaches 2 × score, the hit label 0, and
        // the banner is shown.
        Assert.Equal(2 * score, PlayerPrefs.GetInt("Best"));
        Assert.Equal(2 * score, PlayerPrefs.GetInt("CacheScore"));
        Assert.False(BannerView.current.shown);
        s.Wait(5);
        Assert.Equal(((2 * score).ToString(), "0"), (Play.Label(result.pLable), Play.Label(result.pLableHit)));
        Assert.True(BannerView.current.shown);
    }

    [Fact]
    public void Shop()
    {
        Session s = Play.Round(null, () => PlayerPrefs.SetInt("FeatherCount", 60));
        Play.EndRound(s);
        UiShop shop = Play.Find<UiShop>();
        Assert.Equal(new[] { "add", "add", "add" }, new[] { shop.pLifeSprite, shop.pBeeXpSprite, shop.pXpSprite }.Select(x => x.spriteName));
        s.Press("ShopLife");
        // Sixty feathers: a life costs 25, leaving 35 in both the shop and the feather display.
        Assert.Equal(("1", "35", 1), (Play.Label(shop.pLifeCount), Play.Label(shop.pGoldTotal), PlayerPrefs.GetInt("LifeCount")));
        Assert.Equal("35", Play.Label(Play.Find<UiFeather>().pLable));
        // The bee XP takes another 25, leaving 10: life and XP show nogold, bee XP shows max, and
        // ShopXp cannot be pressed.
        s.Press("ShopBeeXp");
        Assert.Equal(new[] { "nogold", "max", "nogold" }, new[] { shop.pLifeSprite, shop.pBeeXpSprite, shop.pXpSprite }.Select(x => x.spriteName));
        Assert.False(s.Press("ShopXp"));
        Assert.Equal(("0", 10), (Play.Label(shop.pXpCount), Hero.nFeatherCount));

        // The bought life and bee XP carry into the next round: nLife 1 and the bee button ready.
        s.Press("Restart");
        s.Wait(2);
        s.Tap(0, -4.5f);
        Assert.Equal(1, Hero.nLife);
        Assert.True(Play.Find<UiBeeXp>().bButton.enabled);
    }

    [Fact]
    public void Restart()
    {
        Session s = Play.Round();
        GameObject proxy = GameObject.Find("TheWorldProxy(Clone)");
        UiGamePlay old = Play.Find<UiGamePlay>();
        Play.EndRound(s);
        s.Press("Restart");
        // At 0.3 s the old scene's mask is mid-fade, alpha between 0.1 and 0.9.
        s.Wait(0.3f);
        Assert.InRange(old.pSceneMask.alpha, 0.1f, 0.9f);
        s.Wait(0.5f);
        // At 0.8 s the old UI compares equal to null because it is destroyed; missles are cleared,
        // the state is GameInit, playCount is 2 and the world proxy is the same object.
        Assert.True(old == null);
        Assert.Empty(Pool.Spawned("missle"));
        Assert.Equal(Hero.GamePlayStaus.GameInit, Hero.nStatus);
        Assert.Equal(2, PlayerPrefs.GetInt("playCount"));
        Assert.Same(proxy, GameObject.Find("TheWorldProxy(Clone)"));
        // The new scene's mask shows at first and is gone a second later.
        Assert.NotNull(GameObject.Find("SceneMask"));
        s.Wait(1);
        Assert.Null(GameObject.Find("SceneMask"));
    }

    [Fact]
    public void Win()
    {
        Session s = Play.Round();
        Assert.Null(GameObject.Find("Medal"));
        Material look = Play.Find<UiGamePlay>().pHurtInfo.pRend.sharedMaterial;
        // The bird's hurt texture changes at scores 16, 31 and 46.
        foreach ((int score, string texture) in new[] { (16, "bird_hurt1"), (31, "bird_hurt2"), (46, "bird_hurt3") })
        {
            Hero.nScore = score;
            Assert.Equal(texture, look.mainTexture.name);
        }
        // Score 101 wins: Win is stored at once, and the loop steps frames until GameWin.
        Hero.nScore = 101;
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        s.Wait(1.7f);
        while (Hero.nStatus != Hero.GamePlayStaus.GameWin) s.Wait(Session.Frame);
        // During the win the bird sinks.
        Vector3 birdAt = Play.Bird.transform.position;
        s.Wait(0.2f);
        Assert.True(Play.Bird.transform.position.y < birdAt.y);
        // WinClose cannot be pressed in the first 1.2 s; after that, closing returns to Normal,
        // removes UiWin, resets the texture to bird_init and puts the bird back within 0.1 of
        // where the win began.
        Assert.False(s.Press("WinClose"));
        s.Wait(1);
        Assert.Equal("bird_init", look.mainTexture.name);
        Assert.True(s.Press("WinClose"));
        Assert.Equal(Hero.GamePlayStaus.Normal, Hero.nStatus);
        Assert.Null(Play.Find<UiWin>());
        Assert.True((birdAt - Play.Bird.transform.position).magnitude < 0.1f);

        // A new session with Win stored shows the Medal.
        Play.New(null, () => PlayerPrefs.SetInt("Win", 1));
        Assert.NotNull(GameObject.Find("Medal"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Session s = Play.Round();
        bird b = Play.Find<bird>();
        s.Press("Pause");
        Assert.Equal(Hero.GamePlayStaus.GamePause, Hero.nStatus);
        // While paused the bird stays within 0.1, fly01 has speed 0 and the music stops; the
        // dialog is at y 4.78 at 2.2 s and 5.78 at 4.7 s.
        Vector3 birdAt = Play.Bird.transform.position;
        s.Wait(2.2f);
        DlgPause dialog = Play.Find<DlgPause>();
        Assert.Equal(4.78f, dialog.transform.position.y, 3);
        Assert.True((birdAt - Play.Bird.transform.position).magnitude < 0.1f);
        Assert.Equal(0, b.pSingAnim["fly01"].speed);
        Assert.False(TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());
        s.Wait(2.5f);
        Assert.Equal(5.78f, dialog.transform.position.y, 3);
        // After the tap and 1.2 s, Resume can be pressed, and within 0.6 s play, fly01 and the
        // music are back.
        s.Tap(0, -4.5f);
        s.Wait(1.2f);
        Assert.True(s.Press("Resume"));
        s.Wait(0.6f);
        Assert.Equal(Hero.GamePlayStaus.Normal, Hero.nStatus);
        Assert.NotEqual(0, b.pSingAnim["fly01"].speed);
        Assert.True(TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());
    }

    [Fact]
    public void SettingsScreen()
    {
        StringWriter log = new StringWriter();
        Session s = Play.New(log);
        // Config logs event 10 True, enters GameConfig and plays openConfig on TopBar; a tap keeps
        // GameConfig, and ConfigClose logs event 10 False and returns to GameInit within 0.6 s.
        s.Press("Config");
        Assert.Contains("event 10 True", log.ToString());
        Assert.Equal(Hero.GamePlayStaus.GameConfig, Hero.nStatus);
        Assert.True(GameObject.Find("TopBar").GetComponent<Animation>()["openConfig"].enabled);
        s.Tap(0, -4.5f);
        Assert.Equal(Hero.GamePlayStaus.GameConfig, Hero.nStatus);
        s.Press("ConfigClose");
        s.Wait(0.6f);
        Assert.Contains("event 10 False", log.ToString());
        Assert.Equal(Hero.GamePlayStaus.GameInit, Hero.nStatus);
    }

    [Fact]
    public void SoundSettings()
    {
        Session s = Play.New();
        s.Press("Config");
        Assert.Equal(("musicon", "sounon"), (GameObject.Find("Music").GetComponent<UISprite>().spriteName, GameObject.Find("Sound").GetComponent<UISprite>().spriteName));
        // Turning music and sound off stores 1 for both flags, stops the music and the bird's
        // voice, and makes PlayEffect give null; a second Music press starts the music again.
        s.Press("Music");
        s.Press("Sound");
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("BackgroundEnable"), PlayerPrefs.GetInt("EffectEnable")));
        Assert.False(TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());
        Assert.False(Play.Bird.GetComponent<AudioSource>().isPlaying);
        Assert.Null(TheWorld.GetInstance().soundMgr.PlayEffect(new AudioClip("any", 1), 1));
        s.Press("Music");
        Assert.True(TheWorld.GetInstance().soundMgr.IsBackGroundPlaying());
    }

    [Fact]
    public void Language()
    {
        Play.New();
        UiLanguage language = Play.Find<UiLanguage>();
        // With the default language (GetLanguage gives 1 in WorldStart) FaceBook shows with
        // noad_en, and an unknown key gives "str error"; userLanguage 0 shows WeiXin with noad_cn.
        Assert.Equal((false, true, "noad_en"), (language.pWeiXin.gameObject.activeSelf, language.pFaceBook.gameObject.activeSelf, language.pNoAdd.spriteName));
        Assert.Equal("str error", TheWorld.GetInstance().strMgr.getStr("nokey"));

        Play.New(null, () => PlayerPrefs.SetInt("userLanguage", 0));
        language = Play.Find<UiLanguage>();
        Assert.Equal((true, false, "noad_cn"), (language.pWeiXin.gameObject.activeSelf, language.pFaceBook.gameObject.activeSelf, language.pNoAdd.spriteName));
    }

    [Fact]
    public void Ads()
    {
        Session s = Play.Round(null, () => PlayerPrefs.SetInt("playCount", 4));
        // With playCount 4 stored the banner is loaded but not shown.
        Assert.True(BannerView.current.loaded && !BannerView.current.shown);
        // With fDisPlayPer at 1, pressing Resume shows one interstitial and the game stays in
        // GamePause.
        Play.Find<Admob>().fDisPlayPer = 1;
        s.Press("Pause");
        s.Wait(2.2f);
        s.Press("Resume");
        Assert.Equal(1, InterstitialAd.current.shown);
        Assert.Equal(Hero.GamePlayStaus.GamePause, Hero.nStatus);
    }

    [Fact]
    public void Leaderboard()
    {
        Session s = Play.New();
        // Not signed in, the leaderboard is not shown and a reported score waits in CacheScore.
        s.Press("Leaderboard");
        Assert.Equal(0, Social.shownLeaderboard);
        Play.Find<GameCenter>().ReportScore(42);
        Assert.Equal(42, PlayerPrefs.GetInt("CacheScore"));

        // Once signed in, reloading the game sends the cached 42 and clears CacheScore, and the
        // leaderboard opens.
        Social.localUser.authenticated = true;
        Application.LoadLevel("game");
        s.Wait(0.1f);
        Assert.Equal(new long[] { 42 }, Social.reported);
        Assert.Equal(0, PlayerPrefs.GetInt("CacheScore"));
        s.Press("Leaderboard");
        Assert.Equal(1, Social.shownLeaderboard);
    }

    [Fact]
    public void Background()
    {
        Session s = Play.Round();
        GenScenceItem first = Play.Find<GenScenceItem>();
        // Two scenery items exist at start; at score 30 a decoration appears within 0.1 s.
        Assert.Equal(2, Object.FindObjectsOfType<GenScenceItem>().Length);
        Material sky = GameObject.Find("Sky").GetComponent<Renderer>().sharedMaterial;
        Material tint = GameObject.Find("Tint").GetComponent<Renderer>().sharedMaterial;
        Vector2 offset = sky.GetTextureOffset("_MainTex");
        Color color = tint.GetColor("_Color");
        Hero.nScore = 30;
        s.Wait(0.1f);
        DecorationProxy decoration = Play.Find<DecorationProxy>();
        Assert.NotNull(decoration);
        Hero.nScore += 25;
        Vector3 from = decoration.transform.position;
        s.Wait(1);
        // It spins but drifts straight along its speed, toward the centre.
        Vector3 drift = (decoration.transform.position - from).normalized;
        // The unit direction (-0.447, -0.894) is (-1, -2) / √5, rounded to three places.
        Assert.Equal((-0.447f, -0.894f), ((float)System.Math.Round(drift.x, 3), (float)System.Math.Round(drift.y, 3)));
        // Ten seconds later the first item and the decoration are destroyed, at least two items
        // exist, and the sky offset and tint have changed; the colours are compared through
        // ToString, so to three decimals.
        s.Wait(10);
        Assert.True(first == null);
        Assert.True(decoration == null);
        Assert.True(Object.FindObjectsOfType<GenScenceItem>().Length >= 2);
        Assert.NotEqual(offset.y, sky.GetTextureOffset("_MainTex").y);
        Assert.NotEqual(color.ToString(), tint.GetColor("_Color").ToString());
    }

    [Fact]
    public void BirdVoiceAndLooks()
    {
        Session s = Play.Round();
        // Start pitch is 1 + 2.12 / 3 × 0.2, about 1.141.
        Assert.Equal(1 + 2.12f / 3 * 0.2f, TheWorld.GetInstance().soundMgr.GetBackPitch(), 3);
        AudioSource voice = Play.Bird.GetComponent<AudioSource>();
        Assert.StartsWith("note", voice.clip.name);
        bird b = Play.Find<bird>();
        // Firing away from the bird stops the eye-look animation and weights percents 4 or 6; the
        // animation runs again within a second.
        s.Tap(Play.Bird.transform.position.x > 0 ? -2.9f : 2.9f, -4.5f);
        Assert.False(b.eyeLookAnim.enabled);
        Assert.True(b.eyeLook.percents[4] + b.eyeLook.percents[6] > 0);
        s.Wait(1);
        Assert.True(b.eyeLookAnim.enabled);

        // At the last speed tier the take-off song reaches that tier's sing speed, with no error.
        s = Play.New();
        b = Play.Find<bird>();
        // Speed tier 3 gets move speed 10 and the scene gets 10 more speed, so take-off reaches
        // that tier; fly01 then plays at 1.6.
        b.pSpeedList[3].fMoveSpeed = 10;
        Play.Find<MoveInScene>().AddSpeed(10);
        s.Tap(0, -4.5f);
        s.Wait(2.5f);
        Assert.Equal(1.6f, b.pSingAnim["fly01"].speed, 3);
    }

    [Fact]
    public void PooledEffectsDespawn()
    {
        Session s = Play.Round();
        Play.HitBird(s);
        // A hit spawns one boom01, which despawns itself within a second.
        Assert.Single(Pool.Spawned("boom01"));
        s.Wait(1);
        Assert.Empty(Pool.Spawned("boom01"));

        // Despawned early and reused: the new one gets its own full time.
        Play.HitBird(s);
        s.Wait(0.5f);
        // The effect despawned at 0.5 s and respawned must still be there 0.6 s later, 1.1 s after
        // the hit, so its timer restarted on reuse.
        Pool.Despawn(Pool.Spawned("boom01")[0]);
        Pool.Spawn("boom01").gameObject.SetActive(true);
        s.Wait(0.6f);
        Assert.Single(Pool.Spawned("boom01"));
    }

    [Fact]
    public void SmallParts()
    {
        Session s = Play.New();
        // RightAnchor sits at x 2.5; a new LeftAnchor moves to -3 after one frame.
        Assert.Equal(2.5f, GameObject.Find("RightAnchor").transform.position.x, 3);
        MyAnchor left = new GameObject("LeftAnchor").AddComponent<MyAnchor>();
        s.Wait(Session.Frame);
        Assert.Equal(-3f, left.transform.position.x, 3);
        Assert.Null(GameObject.Find("AdRemove"));
        // Turning bHide off and on again over two frames removes Hideable.
        Play.Find<HideSomeThing>().bHide = false;
        s.Wait(Session.Frame);
        Play.Find<HideSomeThing>().bHide = true;
        s.Wait(Session.Frame);
        Assert.Null(GameObject.Find("Hideable"));
        // RateOpen opens the store page and closes DlgRate; Reset deletes stored settings;
        // LoadScence goes through the loading scene with game next.
        s.Press("RateOpen");
        Assert.Equal("market://details?id=game", Application.openedURL);
        Assert.Null(GameObject.Find("DlgRate"));
        s.Press("Reset");
        Assert.False(PlayerPrefs.HasKey("playCount"));
        TheWorld.GetInstance().uiMgr.LoadScence("game");
        s.Wait(Session.Frame);
        Assert.Equal(("loading", "game"), (Application.loadedLevelName, TheWorld.GetInstance().uiMgr.GetNextScenceName()));
    }
}
