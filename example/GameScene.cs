/*
 * Builds the game's objects in code. Register keys the world proxy as a resource, adds the pooled
 * prefabs (missile, bomb, bee, star, short effects and a pooled sound source) to the global spawn
 * pool under string keys, and registers the "game" and "loading" scene builders. The helpers at
 * the top create named objects, components, sounds, animations, digit labels and buttons; the
 * prefab methods and Build wire these into the scripts' fields. Several wirings rest only on
 * names, such as "body_0", "PauseMusic", "XpShow" and the MainCamera tag, so a renamed object must
 * be renamed everywhere it is looked up, including Session, which reads these objects back by name
 * or type.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The engine's part that is not code: the game scene and the prefabs, built with blank art.
/// Inspector values are the scripts' defaults except where one had to be chosen.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Clip names for the bird's body, eye and mouth animations in BuildBird; each name becomes its
    /// own clip of the same length, and BuildBird later lengthens only glfly01.
    /// </summary>
    static readonly string[] BirdClips = { "stande01", "stande02", "stande03", "glfly01", "fly01", "fly02", "hit01", "hit02", "hit03",
        "die01", "ha01", "ha02", "ha03", "haha01", "haha02", "haha03", "angry01", "sing01", "sing02", "unhappy01", "unhappy02" };

    public static void Register()
    {
        // The world proxy is registered as a named resource rather than added to the pool; the
        // path string is the key it is stored under.
        Engine.RegisterResource("Prefab/TheWorldProxy", Engine.Asset(WorldProxy));
        // Every prefab below goes to the one global pool, which Session also reads when it counts
        // the spawned sound sources that are playing.
        SpawnPool pool = PoolManager.globalSpawPool;
        pool.Add("missle", Engine.Asset(Missile));
        pool.Add("Bomb", Engine.Asset(Bomb));
        pool.Add("Bee", Engine.Asset(Bee));
        pool.Add("eff_star2", Engine.Asset(Star));
        // A foreach loop variable is fresh on each pass, so each lambda builds its effect with its
        // own name; six effects are added, and each is a particle object that despawns itself
        // after fTime 1 (see Effect).
        foreach (string name in new[] { "x_rbee01", "gameover", "gun_smokeMAO", "gun_smokeMAO_s", "gun_smokestar", "boom01" })
            pool.Add(name, Engine.Asset(() => Effect(name)));
        // The pooled sound prefab is a bare object holding only an AudioSource; Panels counts how
        // many spawned copies of it are playing.
        pool.Add(PoolNameConst.PoolSound, Engine.Asset(() => Add<AudioSource>(Go(PoolNameConst.PoolSound)).gameObject));
        // Scene builders are only registered here; Session.Start calls Register before
        // Engine.LoadScene, so they exist by the time a scene loads.
        Engine.RegisterScene("game", Build);
        Engine.RegisterScene("loading", () => Go("loading"));
    }

    // ---- building blocks

    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        // Parenting happens before the position is set, so x and y are local to the parent, or
        // world coordinates when there is none. Objects built with active false are missed by
        // GameObject.Find and FindObjectOfType, which is why Session reports them as absent until
        // the game activates them.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// Each call builds a new clip and sets fVoume to 1, so two calls with the same name share
    /// nothing.
    /// </summary>
    static SoundVolumeInfo Sound(string name) { return new SoundVolumeInfo { pSound = new AudioClip(name, 0.5f), fVoume = 1 }; }

    static SoundVolumeInfo[] Sounds(string name, int count)
    {
        SoundVolumeInfo[] list = new SoundVolumeInfo[count];
        // Numbering starts at 1: Sounds("birdHit", 3) gives birdHit1, birdHit2 and birdHit3, and a
        // count of 0 gives an empty array.
        for (int i = 0; i < count; i++) list[i] = Sound(name + (i + 1));
        return list;
    }

    /// <summary>
    /// The particle system always goes on a new child named name, never on parent itself.
    /// </summary>
    static ParticleSystem Ps(GameObject parent, string name) { return Add<ParticleSystem>(Go(name, parent)); }

    /// <summary>An Animation with a default clip and, with the same length, the named ones.</summary>
    static Animation Anim(GameObject go, float length, params string[] names)
    {
        Animation anim = Add<Animation>(go);
        // The default clip is both anim.clip and the clip registered under "default". Each named
        // clip is a separate AnimationClip, so changing one clip's length, as BuildBird does for
        // glfly01, leaves the others alone. With no names, only the default clip exists.
        anim.clip = new AnimationClip("default", length);
        anim.AddClip(anim.clip, "default");
        foreach (string name in names) anim.AddClip(new AnimationClip(name, length), name);
        return anim;
    }

    static UiShowIconNum Num(GameObject parent, string name, UiShowIconNum.EmPivate pivot = UiShowIconNum.EmPivate.Left, float x = 0, float y = 0)
    {
        GameObject go = Go(name, parent, x, y);
        List<UISprite> digits = new List<UISprite>();
        // Eight digit sprites, digit0 to digit7, are made children of the label and handed to
        // UiShowIconNum in that order. A label can therefore show at most eight digits, and
        // Session.Read joins the enabled ones in the same order.
        for (int i = 0; i < 8; i++) digits.Add(Add<UISprite>(Go("digit" + i, go)));
        UiShowIconNum num = Add<UiShowIconNum>(go);
        num.listSprite = digits.ToArray();
        num.pPivate = pivot;
        return num;
    }

    static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, bool enabled = true)
    {
        UIButton button = Add<UIButton>(Go(name, parent));
        // The click is bound by method name on target, so the string must match a method of that
        // script. A button may start disabled; Session.Press still calls OnClick on it and only
        // reports the enabled flag.
        button.onClick.Add(new EventDelegate(target, method));
        button.enabled = enabled;
        return button;
    }

    /// <summary>
    /// Sky and Tint use these materials, and Panels reads back their texture offset and colour.
    /// </summary>
    static Material Material(string texture) { return new Material { mainTexture = new Texture(texture) }; }

    // ---- prefabs

    static GameObject WorldProxy()
    {
        GameObject go = Go("TheWorldProxy");
        Add<AudioSource>(go);
        // ExitInfo starts inactive and carries the proxy's Animator, so Session's exit hint reads
        // false until something activates it.
        GameObject exit = Go("ExitInfo", go, active: false);
        TheWorldProxy proxy = Add<TheWorldProxy>(go);
        proxy.pExitInfo = exit;
        proxy.pAnimater = Add<Animator>(exit);
        // Only DefaultLanguage is set to a chosen value; the proxy's other fields keep their
        // script defaults.
        proxy.DefaultLanguage = 1;
        Add<Admob>(go);
        Add<GameCenter>(go);
        return go;
    }

    static GameObject Missile()
    {
        GameObject go = Go("missle");
        // The missile's collider radius is 0.1 on both axes, against 0.3 for the bomb.
        Add<Collider>(go).radius = new Vector2(0.1f, 0.1f);
        BulletMove move = Add<BulletMove>(go);
        move.fMoveSpeed = 10;
        // trail and trailXp are plain child objects, not particle systems, and are assigned as
        // objects.
        move.ps = Go("trail", go);
        move.psXp = Go("trailXp", go);
        move.pBeginSound = Sound("fire");
        move.pBeginSoundXp = Sound("fireXp");
        move.pHitSound = Sound("hit");
        return go;
    }

    static GameObject Bomb()
    {
        GameObject go = Go("Bomb");
        Add<Collider>(go).radius = new Vector2(0.3f, 0.3f);
        BombLogic bomb = Add<BombLogic>(go);
        bomb.ps = Ps(go, "boom");
        // The default clip and all three named bomb clips are 0.7 long.
        bomb.pAnima = Anim(go, 0.7f, "zhanyu_gfly", "zhanyu_fly", "zhanyu_die01");
        bomb.pHitSound = Sound("bombHit");
        bomb.pClipGameOver = Sound("gameOver");
        // The bomb drifts with MoveInScene at speed 1; the bird's MoveInScene is the one marked
        // bBoss.
        Add<MoveInScene>(go).fMoveSpeed = 1;
        return go;
    }

    static GameObject Bee()
    {
        BeeProxy bee = Add<BeeProxy>(Go("Bee"));
        bee.pDieEffect = Sound("beeEaten");
        bee.pAddEffect = Sound("beeAdd");
        // The bee's vertical range runs from -2 up to 2.5.
        bee.m_fButtom = -2;
        bee.m_fTop = 2.5f;
        return bee.gameObject;
    }

    static GameObject Star()
    {
        GameObject go = Go("eff_star2");
        FlyToTarget fly = Add<FlyToTarget>(go);
        // TargetName is the same string as the name of the XP display object built in
        // BuildDisplays, so the two must change together.
        fly.TargetName = "XpShow";
        fly.fTimeFly = 1;
        fly.ps = Ps(go, "sparkle");
        return go;
    }

    static GameObject Effect(string name)
    {
        GameObject go = Go(name);
        Add<ParticleSystem>(go);
        // Each pooled effect is despawned by DespawnMe after fTime 1.
        Add<DespawnMe>(go).fTime = 1;
        return go;
    }

    static GameObject Tile()
    {
        GameObject tile = Go("tile");
        // The two marker children sit 5 below and 5 above the tile's centre, 10 apart.
        Go("bip_obj01", tile, 0, -5);
        Go("bip_obj02", tile, 0, 5);
        GameObject item = Go("item", tile);
        // The item child carries extents (3, 0.5) and a GenScenceItem with speed 2;
        // BuildBackground finds this generator with GetComponentInChildren.
        Add<Renderer>(item).extents = new Vector2(3, 0.5f);
        GenScenceItem gen = Add<GenScenceItem>(item);
        gen.fSpeed = 2;
        return tile;
    }

    static GameObject Decoration()
    {
        GameObject go = Go("decoration");
        DecorationProxy proxy = Add<DecorationProxy>(go);
        // New decorations start around (2, 4) with up to 0.5 of random spread on each axis. They
        // then move with speeds 1 across and -2 down, and spin at 10.
        proxy.fGenPosX = 2; proxy.fGenPosY = 4; proxy.fGenRandomX = 0.5f; proxy.fGenRandomY = 0.5f;
        proxy.fSpeedX = 1; proxy.fSpeedY = -2; proxy.fPinSpeed = 10;
        // The visible part is a child with its own Renderer and DecorationViewProxy.
        GameObject view = Go("view", go);
        Add<Renderer>(view);
        Add<DecorationViewProxy>(view);
        return go;
    }

    static GameObject WinDialog(Texture birdLook)
    {
        GameObject go = Go("DlgWin");
        UIPanel panel = Add<UIPanel>(go);
        // The panel starts fully transparent; Panels prints its alpha.
        panel.alpha = 0;
        UiWin win = Add<UiWin>(go);
        win.pPanel = panel;
        win.pButton = Button(go, "WinClose", win, "OnWinClose");
        win.pWinSound = Sound("win");
        // birdLook is the same Texture object used for the bird's skin and the hurt info's
        // starting texture.
        win.pInitTexture = birdLook;
        return go;
    }

    // ---- the scene

    static void Build()
    {
        Add<TheWorldCreaterProxy>(Go("TheWorldCreaterProxy"));

        Camera game = Add<Camera>(Go("Main Camera", null, 0, 0));
        // The MainCamera tag makes this the camera that Camera.main returns, which Session.Tap
        // uses to turn world points into screen points; UiSceneInit and UiGamePlay get it
        // directly.
        game.gameObject.tag = "MainCamera";
        Camera ui = Add<Camera>(Go("UICamera"));
        UiSceneInit init = Add<UiSceneInit>(Go("SceneInit"));
        // The bottom and top lines sit at y -3 and 3; the ButtomLine display in BuildDisplays is
        // also at -3.
        init.m_ButtomLine = Go("ButtomLinePos", null, 0, -3);
        init.m_TopLine = Go("TopLinePos", null, 0, 3);
        init.pCamera = game;
        init.pCameraUI = ui;

        // One texture object serves three roles: the bird's skin, the hurt info's starting texture
        // and the win dialog's picture.
        Texture birdLook = new Texture("bird_init");
        GameObject bird = BuildBird(birdLook);
        GameObject uiRoot = Go("UI");
        BuildDisplays(uiRoot);
        // The background is built at the scene root, outside the UI object.
        BuildBackground();

        GameObject playObj = Go("GamePlay", uiRoot);
        UiGamePlay play = playObj.AddComponent<UiGamePlay>();
        play.pCamera = game;
        play.fLaunchPos = -4;
        play.pClickPlaySound = Sound("clickPlay");
        // The bee info starts at score 0, with 0.2 per score and at most 3 bees.
        play.m_BeeInfo = new BeeInfo { nScore = 0, fBeePerScore = 0.2f, nMaxBee = 3 };
        // The life line gets LifeLineLogic and the max line gets MaxFailLine; see BuildLine.
        play.objLifeLine = BuildLine(uiRoot, "LifeLine", true);
        play.objMaxLine = BuildLine(uiRoot, "MaxLine", false);
        // TouchToFire and SceneMask both start inactive.
        play.pTouchToFire = Go("TouchToFire", uiRoot, active: false);
        play.pSceneMask = Add<UISprite>(Go("SceneMask", uiRoot, active: false));
        play.objResult = BuildResult(uiRoot, play);

        GameBeginAnimInfo info = play.pAnimInfo;
        // TopBar and BottomBar each get 0.5-long openConfig, Pause and openResult clips.
        info.pListAnimation = new[] { Anim(Go("TopBar", uiRoot), 0.5f, "openConfig", "Pause", "openResult"),
            Anim(Go("BottomBar", uiRoot), 0.5f, "openConfig", "Pause", "openResult") };
        GameObject title = Go("Title", uiRoot);
        // Title is listed in objDestory and TapToStart is objHitDestory. The Config, ConfigClose
        // and Leaderboard buttons are children of Title.
        info.objDestory = new[] { title };
        info.objHitDestory = Go("TapToStart", uiRoot);
        info.objPause = Button(uiRoot, "Pause", play, "PauseClick");
        Button(title, "Config", play, "OnOpenConfig");
        Button(title, "ConfigClose", play, "OnCloseConfig");
        Button(title, "Leaderboard", play, "ShowLeaderboard");
        // With no prefix, the title's settings are named Settings, Music and Sound. The pause
        // dialog's "Pause" prefix gives PauseSettings, PauseMusic and PauseSound, so
        // GameObject.Find tells the two pairs apart.
        info.pSeting = Settings(title, "");
        // The pause dialog sits at y 5.78 under the UI root; Panels prints its y.
        GameObject dialog = Go("DlgPause", uiRoot, 0, 5.78f);
        info.pSetingPause = Settings(dialog, "Pause");
        DlgPause pause = Add<DlgPause>(dialog);
        // Resume and Home both start disabled.
        pause.pReturn = Button(dialog, "Resume", play, "ResumeClick", false);
        // These lookups depend on the "Pause" prefix passed to Settings just above. A wrong name
        // makes Transform.Find return null, and the GetComponent call then throws.
        pause.pMusic = info.pSetingPause.transform.Find("PauseMusic").GetComponent<UIButton>();
        pause.pSound = info.pSetingPause.transform.Find("PauseSound").GetComponent<UIButton>();
        pause.pHome = Button(dialog, "Home", play, "Restart", false);
        // The two pause settings buttons start disabled, unlike the title's, which Button creates
        // enabled.
        pause.pMusic.enabled = pause.pSound.enabled = false;
        info.pPauseDlg = pause;

        BirdHurtInfo hurt = play.pHurtInfo;
        hurt.nEndDistance = 100;
        // The win dialog is built as an asset from the shared look, not placed in the scene.
        hurt.pDlgWin = Engine.Asset(() => WinDialog(birdLook));
        hurt.pObjMedal = Go("Medal", uiRoot);
        // Hurt thresholds rise by 15: scores 15, 30 and 45 each pair with their own texture.
        hurt.nHurtScore1 = 15; hurt.pTexture1 = new Texture("bird_hurt1");
        hurt.nHurtScore2 = 30; hurt.pTexture2 = new Texture("bird_hurt2");
        hurt.nHurtScore3 = 45; hurt.pTexture3 = new Texture("bird_hurt3");
        // This finds the renderer on the body_0 child that BuildBird creates, so renaming it there
        // breaks this lookup.
        hurt.pRend = bird.transform.Find("body_0").GetComponent<SkinnedMeshRenderer>();
        hurt.pTextureInit = birdLook;
        hurt.pChangePs = Ps(uiRoot, "HurtChange");
        hurt.pSound = Sound("hurt");

        UiLanguage language = Add<UiLanguage>(Go("Language", uiRoot));
        language.pFaceBook = Add<UIButton>(Go("FaceBook", language.gameObject));
        language.pWeiXin = Add<UIButton>(Go("WeiXin", language.gameObject));
        language.pNoAdd = Add<UISprite>(Go("NoAd", language.gameObject));
        // AdRemove is a separate object under the UI root, listed as the only entry of StoreKit's
        // objAdRemove.
        Add<StoreKit>(Go("StoreKit", uiRoot)).objAdRemove = new[] { Go("AdRemove", uiRoot) };
        DlgRate rate = Add<DlgRate>(Go("DlgRate", uiRoot));
        rate.URL = "market://details?id=game";
        // RateOpen and RateClose call OnOpenURL and OnClose on DlgRate; Panels prints
        // Application.openedURL.
        Button(rate.gameObject, "RateOpen", rate, "OnOpenURL");
        Button(rate.gameObject, "RateClose", rate, "OnClose");
        Add<UiTool>(Go("Tool", uiRoot));
        Add<HideSomeThing>(Go("HideSomeThing", uiRoot)).pObjList = new[] { Go("Hideable", uiRoot) };
        MyAnchor anchor = Add<MyAnchor>(Go("RightAnchor", uiRoot));
        // This anchor holds the right side with an x offset of 0.5.
        anchor.m_emSide = MyAnchor.Side.Right;
        anchor.fXoffset = 0.5f;
    }

    static UiSetting Settings(GameObject parent, string prefix)
    {
        // Object and button names come from the prefix: "" gives Settings, Music and Sound, and
        // "Pause" gives PauseSettings, PauseMusic and PauseSound.
        GameObject go = Go(prefix + "Settings", parent);
        UiSetting setting = Add<UiSetting>(go);
        // Each UISprite is added to its button's own object, so ButtonState prints on or off
        // together with the sprite name.
        setting.pSpriteMusic = Add<UISprite>(Button(go, prefix + "Music", setting, "OnMusicClick").gameObject);
        setting.pSpriteSound = Add<UISprite>(Button(go, prefix + "Sound", setting, "OnSoundClick").gameObject);
        return setting;
    }

    static GameObject BuildBird(Texture look)
    {
        // The root is named bird001, which Session looks up by name to print the bird's position.
        GameObject go = Go("bird001");
        Add<Collider>(go);
        // One AudioSource is shared: both the bird's pBirdSing and mouthsing's pAudioSound point
        // to it.
        AudioSource voice = Add<AudioSource>(go);
        GameObject body = Go("body_0", go);
        // The body's material gets the shared look texture, and the hurt info's pRend points at
        // this renderer.
        Add<SkinnedMeshRenderer>(body).sharedMaterial = new Material { mainTexture = look };
        Animation bodyAnim = Anim(body, 0.6f, BirdClips);
        // All body clips are 0.6 long except glfly01, which is lengthened to 1.5 after creation.
        bodyAnim["glfly01"].clip.length = 1.5f;
        Animation eye = Anim(Go("eye", go), 0.6f, BirdClips);
        Animation mouth = Anim(Go("mouth", go), 0.6f, BirdClips);
        // The wing only gets fly01 and fly02.
        Animation wing = Anim(Go("wing", go), 0.6f, "fly01", "fly02");
        GameObject singObj = Go("sing", go);
        // The sing animation's clips are 1.2 long, twice the 0.6 of the others.
        Animation sing = Anim(singObj, 1.2f, "fly01", "fly02");
        foreach (string name in new[] { "fly01", "fly02" })
        {
            AnimationClip clip = sing[name].clip;
            // Each fly clip fires OnKeyFrameSing three times per pass: at 0.3 with 0, at 0.6 with
            // 1, and at 1.2 (the clip's end) with 100. Animation events go to scripts on the
            // animated object, which is singObj, and mouthsing is added there below.
            clip.AddEvent(new AnimationEvent { time = 0.3f, functionName = "OnKeyFrameSing", intParameter = 0 });
            clip.AddEvent(new AnimationEvent { time = 0.6f, functionName = "OnKeyFrameSing", intParameter = 1 });
            clip.AddEvent(new AnimationEvent { time = 1.2f, functionName = "OnKeyFrameSing", intParameter = 100 });
        }

        // Six song lists of 20 notes each, named note0_0 through note5_19, are built here and
        // handed to mouthsing.
        ClipList[] songs = new ClipList[6];
        for (int i = 0; i < songs.Length; i++)
        {
            songs[i] = new ClipList { pClipSingList = new AudioClip[20] };
            for (int j = 0; j < 20; j++) songs[i].pClipSingList[j] = new AudioClip("note" + i + "_" + j, 0.3f);
        }

        // The hit and feather labels are eight-digit labels on the bird, and each later gets its
        // own 0.5-long default animation.
        UiShowIconNum hitLabel = Num(go, "HitLabel");
        UiShowIconNum featherLabel = Num(go, "FeatherLabel");
        MoveInScene move = Add<MoveInScene>(go);
        move.bBoss = true;
        BossHited hited = Add<BossHited>(go);
        hited.pLable = hitLabel;
        hited.pAnimator = Anim(hitLabel.gameObject, 0.5f);
        hited.pLableFeather = featherLabel;
        hited.pAnimatorFeather = Anim(featherLabel.gameObject, 0.5f);
        hited.pXpEffect = Ps(go, "XpEffect");
        // This MoveInScene, the one marked bBoss, is the one BossHited receives.
        hited.pMoveLogic = move;

        bird b = Add<bird>(go);
        // bird and BossHited reference each other, through hited.pBird and b.pBossHit.
        hited.pBird = b;
        b.pBodyAnim = bodyAnim; b.pEyeAnim = eye; b.pMouthAnim = mouth; b.pWinAnim = wing; b.pSingAnim = sing;
        b.pBossHit = hited;
        // Counts: three hit, three laugh and three giggle sounds, plus two angry and two take-off
        // sounds, each numbered from 1.
        b.pHitSound = Sounds("birdHit", 3); b.pSmileSound = Sounds("laugh", 3); b.pSmileShortSound = Sounds("giggle", 3);
        b.pAngrySound = Sounds("angry", 2); b.pGFlySound = Sounds("takeOff", 2);
        b.eyeLook = Add<MegaMorph>(go);
        b.eyeLookAnim = Add<MegaMorphAnim>(go);
        b.pBirdSing = voice;
        // The background sound info holds one wallpaper clip and two song lists of two clips each.
        b.pBackSoundInfo = new backsound { pWallpaper = new AudioClip("wallpaper", 30), pClipSingList = new[] {
            new ClipList { pClipSingList = new[] { new AudioClip("song0a", 4), new AudioClip("song0b", 4) } },
            new ClipList { pClipSingList = new[] { new AudioClip("song1a", 4), new AudioClip("song1b", 4) } } } };
        // Four speed steps pair move speeds 0, 3, 6 and 11 with sing speeds 1, 1.2, 1.4 and 1.6.
        // The first two use nBackIndex 0 and the last two use 1, matching the two song lists of
        // pBackSoundInfo built just above.
        b.pSpeedList = new[] {
            new Move_SingSpeedInfo { fMoveSpeed = 0, fSingSpeed = 1, nBackIndex = 0 },
            new Move_SingSpeedInfo { fMoveSpeed = 3, fSingSpeed = 1.2f, nBackIndex = 0 },
            new Move_SingSpeedInfo { fMoveSpeed = 6, fSingSpeed = 1.4f, nBackIndex = 1 },
            new Move_SingSpeedInfo { fMoveSpeed = 11, fSingSpeed = 1.6f, nBackIndex = 1 } };

        // mouthsing sits on singObj, the object whose clips carry the OnKeyFrameSing events; it
        // gets the song lists, the shared voice and the mouth animation.
        mouthsing mouthSing = Add<mouthsing>(singObj);
        mouthSing.pClipSingList = songs;
        mouthSing.pAudioSound = voice;
        mouthSing.pMouthAnimation = mouth;
        mouthSing.pOwner = b;
        return go;
    }

    static void BuildDisplays(GameObject ui)
    {
        UiShowIconNum score = Num(ui, "ScoreLabel", UiShowIconNum.EmPivate.Center, 0, 4);
        // The score label is centred at (0, 4), and UiScore is added to its parent, which is the
        // UI root itself.
        Add<UiScore>(score.transform.parent.gameObject).pLable = score;

        GameObject bestObj = Go("Best", ui);
        // The best label pivots right at (2.8, 4.5), the same point as BestIcon; the feather label
        // mirrors it at x -2.8, pivoting left.
        UiShowIconNum best = Num(bestObj, "BestLabel", UiShowIconNum.EmPivate.Right, 2.8f, 4.5f);
        UiMaxScore maxScore = Add<UiMaxScore>(bestObj);
        maxScore.pLable = best;
        maxScore.pBest = Go("BestIcon", bestObj, 2.8f, 4.5f).transform;
        maxScore.pBestBreak = Ps(bestObj, "BestBreak");
        maxScore.pSoundAdd = Sound("newBest");

        GameObject featherObj = Go("Feather", ui);
        UiShowIconNum feather = Num(featherObj, "FeatherCount", UiShowIconNum.EmPivate.Left, -2.8f, 4.5f);
        UiFeather uiFeather = Add<UiFeather>(featherObj);
        uiFeather.pLable = feather;
        uiFeather.pClipSound = Sound("feather");

        GameObject lifeObj = Go("Life", ui);
        UiLife life = Add<UiLife>(lifeObj);
        life.pSpriteLife = Add<UISprite>(Go("LifeHead", lifeObj));
        // Session prints the life head's sprite name, followed by x and the count whenever this
        // label has text.
        life.pLableLife = Add<UILabel>(Go("LifeCount", lifeObj));
        life.ps = Ps(lifeObj, "LifeAdd"); life.ps1 = Ps(lifeObj, "LifeAdd1"); life.psDelife = Ps(lifeObj, "LifeLost");
        life.pSoundAdd = Sound("lifeAdd");
        life.pAnim = Anim(lifeObj, 0.3f);

        // XpShow is the name the star effect's FlyToTarget targets. Its gauge sprite starts empty,
        // with fillAmount 0.
        GameObject xpObj = Go("XpShow", ui, -2.5f, 3.8f);
        GameObject gauge = Go("XpGauge", xpObj);
        UISprite gaugeSprite = Add<UISprite>(gauge);
        gaugeSprite.fillAmount = 0;
        Anim(xpObj, 0.3f);
        UiXpShow xp = Add<UiXpShow>(xpObj);
        xp.pSprite = gaugeSprite;
        xp.psFull = Ps(xpObj, "XpFull"); xp.psFullLoop = Ps(xpObj, "XpFullLoop"); xp.psAdd = Ps(xpObj, "XpAdd");
        xp.psDel = Ps(xpObj, "XpDel"); xp.psFullAdd = Ps(xpObj, "XpFullAdd");
        xp.pSoundAdd = Sound("xpAdd"); xp.pSoundFull = Sound("xpFull"); xp.pSoundDel = Sound("xpDel");

        GameObject beeObj = Go("ButtonBeeXp", ui, 2.5f, -4.5f);
        UiBeeXp beeXp = Add<UiBeeXp>(beeObj);
        beeXp.pBackCD = Add<UISprite>(Go("BeeCD", beeObj));
        beeXp.pBackNormal = Add<UISprite>(Go("BeeNormal", beeObj));
        // The bee button is on the same object as UiBeeXp. Session prints bButton.enabled as
        // "(ready)" and pBackCD's fill as beexp.
        UIButton beeButton = Add<UIButton>(beeObj);
        beeButton.onClick.Add(new EventDelegate(beeXp, "OnUseBeeXp"));
        beeXp.bButton = beeButton;
        beeXp.pUseXp = Ps(beeObj, "BeeUse"); beeXp.pBeeReach = Ps(beeObj, "BeeReach"); beeXp.pBeeFull = Ps(beeObj, "BeeFull");
        beeXp.pUseXpSound = Sound("beeUse");

        // The bottom line sits at y -3, the same height as SceneInit's ButtomLinePos.
        ButtomLine bottom = Add<ButtomLine>(Go("ButtomLine", ui, 0, -3));
        bottom.ps = Ps(bottom.gameObject, "ButtomParticles");
        bottom.fSizeTarget = 3;
        // MaxScoreLine's animation sits on a separate MaxScoreAnim object.
        Add<MaxScoreLine>(Go("MaxScoreLine", ui)).pAnimation = Anim(Go("MaxScoreAnim", ui), 0.5f);
    }

    static GameObject BuildLine(GameObject ui, string name, bool life)
    {
        GameObject go = Go(name, ui);
        // Both kinds of line get LineFail, a particle child and an eight-digit label. life picks
        // LifeLineLogic, otherwise MaxFailLine, and either is given the same two parts.
        Add<LineFail>(go);
        ParticleSystem ps = Ps(go, name + "Particles");
        UiShowIconNum label = Num(go, name + "Label");
        if (life)
        {
            LifeLineLogic logic = Add<LifeLineLogic>(go);
            logic.ps = ps;
            logic.pLable = label;
        }
        else
        {
            MaxFailLine logic = Add<MaxFailLine>(go);
            logic.ps = ps;
            logic.pLable = label;
        }
        return go;
    }

    static GameObject BuildResult(GameObject ui, UiGamePlay play)
    {
        GameObject go = Go("Result", ui);
        // The result panel gets a 0.5-long default animation.
        Anim(go, 0.5f);
        UiShowIconNum total = Num(go, "ResultTotal");
        UiShowIconNum hit = Num(go, "ResultHit");
        GameObject shopObj = Go("Shop", go);
        UiShop shop = Add<UiShop>(shopObj);
        shop.pGoldTotal = Num(shopObj, "ShopGold");
        shop.pLifePrice = Num(shopObj, "LifePrice"); shop.pBeeXpPrice = Num(shopObj, "BeeXpPrice"); shop.pXpPrice = Num(shopObj, "XpPrice");
        shop.pLifeCount = Num(shopObj, "LifeItems"); shop.pBeeXpCount = Num(shopObj, "BeeXpItems"); shop.pXpCount = Num(shopObj, "XpItems");
        // All three shop buttons start disabled. Their UISprites are added to the button objects
        // below, so ButtonState prints each as off with its sprite name until the shop enables it.
        shop.pLifeButton = Button(shopObj, "ShopLife", shop, "OnLifeButton", false);
        shop.pBeeXpButton = Button(shopObj, "ShopBeeXp", shop, "OnBeeXpButton", false);
        shop.pXpButton = Button(shopObj, "ShopXp", shop, "OnXpButton", false);
        shop.pLifeSprite = Add<UISprite>(shop.pLifeButton.gameObject);
        shop.pBeeXpSprite = Add<UISprite>(shop.pBeeXpButton.gameObject);
        shop.pXpSprite = Add<UISprite>(shop.pXpButton.gameObject);
        // Restart calls UiGamePlay.Restart, as the pause dialog's Home button does.
        Button(go, "Restart", play, "Restart");
        UiResult result = Add<UiResult>(go);
        result.pLable = total;
        result.pLableHit = hit;
        result.pShop = shop;
        result.pShowSound = Sound("resultShow");
        result.pShowSoundEx = Sound("resultRoll");
        result.ps = Ps(go, "ResultEffect");
        result.pSprite = Add<UISprite>(Go("ResultTitle", go));
        return go;
    }

    static void BuildBackground()
    {
        GameObject background = Go("Background");
        // Two tiles are built: tilePrefab as an asset to spawn copies from, and first as the live
        // tile under Background.
        GameObject tilePrefab = Engine.Asset(Tile);
        GameObject first = Tile();
        first.transform.parent = background.transform;
        GenScenceItem item = first.GetComponentInChildren<GenScenceItem>();
        // Only the live tile has m_bGen set, and it spawns from tilePrefab.
        item.m_bGen = true;
        item.listPrefab = new Object[] { tilePrefab };
        // The prefab's own generator lists the prefab itself, so every copy carries the same list
        // and can spawn the next tile.
        tilePrefab.GetComponentInChildren<GenScenceItem>().listPrefab = new Object[] { tilePrefab };
        Add<GenScenceMgr>(Go("GenScenceMgr"));

        GameObject sky = Go("Sky", null, 0, 0);
        Add<Renderer>(sky).sharedMaterial = Material("sky");
        // UVAnimation works on the Sky material, and Panels prints that material's texture offset
        // y.
        Add<UVAnimation>(sky);
        GameObject tint = Go("Tint", null, 0, 0);
        Add<Renderer>(tint).sharedMaterial = Material("tint");
        // The tint cycles through three colours: white, a warm tone and a cool tone.
        Add<ColorAnimatiion>(tint).listColor = new[] { new Color(1, 1, 1), new Color(1, 0.8f, 0.6f), new Color(0.6f, 0.8f, 1) };
        // There is one kind of decoration: it starts at score 5, with probability 0.1 and score
        // distance 20.
        Add<DecorationMgr>(Go("DecorationMgr")).pDecorationList = new[] {
            new DecorationInfo { objPrefab = Engine.Asset(Decoration), nBeginScore = 5, fProbability = 0.1f, nScoreDistance = 20 } };
    }
}
