/*
 * Runs the gameplay screen as a state machine keyed on hero.nStatus. Update sends touches to the
 * start, firing or pause handlers, and animation clips played forward or backward drive the
 * config, pause and result transitions, with Invoke continuing once they finish. OnNotify reacts
 * to lost lives, score changes, life-line resets and the fly signal. Restarting preloads the
 * current level asynchronously with activation held, fades a mask in, then activates it; the new
 * scene fades the mask out unless hero.bFirstLoad is set.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Bee spawning tuning: bees may spawn once the score exceeds nScore, each scored point adds
/// fBeePerScore to the spawn chance, and nMaxBee caps how many bees are live.
/// </summary>
[System.Serializable]
public class BeeInfo
{
    public int nScore;
    public float fBeePerScore = 0.1f;

    public int nMaxBee;
}

[System.Serializable]
public class GameBeginAnimInfo
{
    public Animation[] pListAnimation;
    public GameObject[] objDestory;

    public GameObject objHitDestory;

    public UIButton objPause;
    public DlgPause pPauseDlg;
    public UiSetting pSeting;
    public UiSetting pSetingPause;
}

[System.Serializable]
public class SoundVolumeInfo
{
    public AudioClip pSound;
    public float fVoume;
}

/// <summary>
/// Win distance plus three score thresholds at which pRend's texture changes; nNextScore tracks the
/// next threshold to cross.
/// </summary>
[System.Serializable]
public class BirdHurtInfo
{
    public int nEndDistance;
    public GameObject pDlgWin;
    [HideInInspector]
    public bool bWin = false;
    public GameObject pObjMedal;

    public int nHurtScore1;
    public Texture pTexture1;
    public int nHurtScore2;
    public Texture pTexture2;
    public int nHurtScore3;
    public Texture pTexture3;
    public Renderer pRend;
    public Texture pTextureInit;

    [HideInInspector]
    public int nNextScore = 0;

    public ParticleSystem pChangePs;
    public SoundVolumeInfo pSound;
}

public class UiGamePlay : MonoBehaviour, IObserver {
    public float fScorePerSec = 4;

    public SoundVolumeInfo pClickPlaySound;

    /// <summary>
    /// World units per score point, computed in Start.
    /// </summary>
    float fLineSpeed = 1.0f;

    public float fSceneSwitchSpeed = 1.5f;


    bool m_bKeyPress;
    public Camera pCamera;

    public GameObject objResult;
    /// <summary>
    /// Counts score events; DieEffect divides the score by this count.
    /// </summary>
    int m_nHitCount;

    public BeeInfo m_BeeInfo;

    public GameObject objMaxLine;
    public GameObject objLifeLine;

    public float fLaunchPos;

    public GameBeginAnimInfo pAnimInfo;

    public UISprite pSceneMask;

    /// <summary>
    /// Pending asynchronous load of this same level, held before activation.
    /// </summary>
    AsyncOperation op;

    public GameObject pDlgMask;

    public GameObject pTouchToFire;
    public BirdHurtInfo pHurtInfo;

    void Awake()
    {
        // Resets hero state in Awake so that Start methods reading it see fresh values.
        TheWorld.GetInstance().hero.SceneReset();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartSwitchSceneBegin());
        TheWorld.GetInstance().hero.fScorePerSec = fScorePerSec;
        // Time.timeScale persists across scene loads, so it is set back to normal here.
        Time.timeScale = 1.0f;
        // Makes 40 points span from the bottom to the max-score top: with top 8 and bottom -4,
        // fLineSpeed is 0.3 units per point.
        fLineSpeed = (TheWorld.GetInstance().gameCoordinate.getMaxScoreTop() - TheWorld.GetInstance().gameCoordinate.getButtom()) / 40.0f;

        Vector3 position = objLifeLine.transform.position;
        // Places the life line nNextLifeScore points above the bottom.
        position.y = fLineSpeed * TheWorld.GetInstance().hero.nNextLifeScore + TheWorld.GetInstance().gameCoordinate.getButtom();
        objLifeLine.transform.position = position;

        LineFail lineFail = objLifeLine.GetComponent<LineFail>();

        objLifeLine.SendMessage("LineSetPos");

        lineFail.fSpeed = fLineSpeed;

        TheWorld.GetInstance().admob.HideBanner();
        TheWorld.GetInstance().admob.CreateInterstitial();

        // The medal reflects a win stored in any earlier round.
        if (PlayerPrefs.GetInt("Win") > 0)
        {
            pHurtInfo.pObjMedal.SetActive(true);
        }
        else
        {
            pHurtInfo.pObjMedal.SetActive(false);
        }
        // sharedMaterial is the shared asset, so a texture swapped in during a previous round
        // would otherwise stay.
        pHurtInfo.pRend.sharedMaterial.mainTexture = pHurtInfo.pTextureInit;
        pHurtInfo.nNextScore = pHurtInfo.nHurtScore1;
    }

    // Update is called once per frame
    void Update()
    {
        // States not listed here (start animation, config, end, win) take no touch input.
        if (TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.GameInit)
        {
            CheckInputStart();
        }
        else if (TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.BirdGoFlyIng)
        {
            CheckAnimaEnd();
        }
        else if (TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.Normal)
        {
            CheckInput();
        }
        else if (TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.GamePause)
        {
            CheckPauseInput();
        }
    }

    /// <summary>
    /// Triggered by a tap; the bird-fly phase starts later, when INFO_GLFLY arrives in OnNotify.
    /// </summary>
    void OnStartGameAnim()
    {
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GameStartAnim;
        TheWorld.GetInstance().notifyCenter.Notify((int)NOTIFY_EVENT.GAME_START, 0);
        Destroy(pAnimInfo.objHitDestory);
        TheWorld.GetInstance().soundMgr.PlayEffect(pClickPlaySound.pSound, pClickPlaySound.fVoume);
    }

    void OnBirdFly()
    {
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry.Play();
        }
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.BirdGoFlyIng;
    }

    /// <summary>
    /// Plays openConfig forward from the start, makes the bird flap and fills the settings panel
    /// before entering GameConfig.
    /// </summary>
    public void OnOpenConfig()
    {
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry["openConfig"].time = 0.0f;
            entry["openConfig"].speed = 1f;
            entry.Play("openConfig");
        }
        TheWorld.GetInstance().notifyCenter.Notify((int)NOTIFY_EVENT.BIRD_FLAP, true);
        pAnimInfo.pSeting.SetContent();
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GameConfig;
    }

    /// <summary>
    /// Does nothing unless the local user is signed in.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
            Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Plays openConfig backward from its end; StopBirdAnim runs after the longest clip, when all
    /// clips have returned.
    /// </summary>
    public void OnCloseConfig()
    {
        float fMaxAnim = 0;
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry["openConfig"].time = entry["openConfig"].clip.length;
            if (fMaxAnim < entry["openConfig"].clip.length)
                fMaxAnim = entry["openConfig"].clip.length;
            entry["openConfig"].speed = -1f;
            entry.Play("openConfig");
        }
        Invoke("StopBirdAnim", fMaxAnim);
    }

    public void StopBirdAnim()
    {
        TheWorld.GetInstance().notifyCenter.Notify((int)NOTIFY_EVENT.BIRD_FLAP, false);
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GameInit;
    }

    void CheckAnimaEnd()
    {
        // Play begins only once no intro animation is still playing.
        bool bEnd = true;
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            if (entry.isPlaying)
            {
                bEnd = false;
                break;
            }
        }
        if (bEnd)
        {
            TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.Normal;
            foreach (GameObject entry in pAnimInfo.objDestory)
            {
                Destroy(entry);
            }
            // The fire hint keeps appearing until three shots have been fired while it was
            // visible.
            if (PlayerPrefs.GetInt("TouchCount") < 3)
            {
                pTouchToFire.SetActive(true);
            }

            // The best-score line shows only for bests above 15, placed nBest points above the
            // bottom.
            if (TheWorld.GetInstance().hero.nBest > 15)
            {
                Vector3 position = objMaxLine.transform.position;
                position.y = fLineSpeed * TheWorld.GetInstance().hero.nBest + TheWorld.GetInstance().gameCoordinate.getButtom();
                objMaxLine.transform.position = position;

                LineFail lineFail = objMaxLine.GetComponent<LineFail>();

                lineFail.fSpeed = fLineSpeed;

                objMaxLine.SetActive(true);
            }
            else
            {
                objMaxLine.SetActive(false);
            }
        }
    }

    void CheckPauseInput()
    {
        int nNumTouch = Input.touchCount;

        for (int i = 0; i < nNumTouch; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                // Touches that hit any collider are skipped; the first began touch that hits
                // nothing brings the pause dialog back.
                Ray posRay = pCamera.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(posRay, out hit))
                {
                    continue;
                }
                ShowPauseDlg();
                break;
            }
        }
    }

    void CheckInputStart()
    {
        int nNumTouch = Input.touchCount;

        for (int i = 0; i < nNumTouch; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                // Same filtering as in pause; the first tap that hits no collider starts the
                // intro.
                Ray posRay = pCamera.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(posRay, out hit))
                {
                    continue;
                }
                OnStartGameAnim();
                break;
            }
        }
    }

    void CheckInput()
    {
        int nNumTouch = Input.touchCount;

        for (int i = 0; i < nNumTouch; ++i)
        {
            Touch touch = Input.GetTouch(i);
            // Each began touch fires only while no bullet is out and the hero is not locked.
            if (touch.phase == TouchPhase.Began && TheWorld.GetInstance().hero.pBullet == null && !TheWorld.GetInstance().hero.bLock)
            {
                Vector3 pos = pCamera.ScreenToWorldPoint(touch.position);

                Ray posRay = pCamera.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(posRay, out hit))
                {
                    continue;
                }

                // Only the touch X is used; shots leave from the fixed launch height at z 0.
                pos.y = fLaunchPos;

                pos.z = 0.0f;
                Transform Instance = PoolManager.globalSpawPool.Spawn("missle");
                Instance.position = pos;
                Instance.gameObject.SetActive(true);

                ParticleSystem pArt = PoolManager.globalSpawPool.SpawnParticle("gun_smokestar");
                pArt.transform.position = pos;
                pArt.gameObject.SetActive(true);
                pArt.Play();

                if (pTouchToFire.activeInHierarchy)
                {
                    PlayerPrefs.SetInt("TouchCount", PlayerPrefs.GetInt("TouchCount") + 1);
                    pTouchToFire.SetActive(false);
                }
            }
        }
    }

    void OnDisable()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }

    /// <summary>
    /// Registration follows the enabled state, so no notifications arrive while the component is
    /// disabled.
    /// </summary>
    void OnEnable()
    {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }

    /// <summary>
    /// Invoked 1.8 s after the score passes nEndDistance.
    /// </summary>
    void EnterWin()
    {
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GameWin;
        Instantiate(pHurtInfo.pDlgWin);
    }

    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        // A miss and a bomb hit both cost a life and reset the XP; a miss also removes one bomb.
        // Dropping below zero ends the round after a 1.8 s delay.
        if (nEventType == (int)NotifyCenter.EventDefine.HeroFail || nEventType == (int)HeroEvent.HeroHit)
        {
            // A life count of 0 still plays on; death comes only when the count drops below zero.
            TheWorld.GetInstance().hero.nLife = TheWorld.GetInstance().hero.nLife - 1;
            TheWorld.GetInstance().hero.nXpCount = 0;

            if (nEventType == (int)NotifyCenter.EventDefine.HeroFail)
            {
                BombLogic entry = FindObjectOfType<BombLogic>();
                if (entry != null)
                    entry.Delete(false);
            }

            if (TheWorld.GetInstance().hero.nLife < 0)
            {
                // Disables the pause button so the round cannot be paused during the delay before
                // DieEffect.
                pAnimInfo.objPause.enabled = false;
                BombLogic[] pBombs = FindObjectsOfType<BombLogic>();
                foreach (BombLogic entry in pBombs)
                {
                    if (entry != null)
                        entry.Delete(false);
                }
                Invoke("DieEffect", 1.8f);
            }
        }
        else if (nEventType == (int)HeroEvent.HeroScoreChange)
        {
            m_nHitCount++;
            int score = TheWorld.GetInstance().hero.nScore;
            // objValue carries the points just gained, which GenBee uses as its weight.
            if (score > m_BeeInfo.nScore)
            {
                GenBee((int)objValue);
            }

            //胜利
            if (!pHurtInfo.bWin && score > pHurtInfo.nEndDistance)
            {
                // bWin makes this fire once per round; the stored "Win" flag lights the medal in
                // later rounds.
                pHurtInfo.bWin = true;
                PlayerPrefs.SetInt("Win", 1);
                Invoke("EnterWin", 1.8f);
            }

            // Advances one stage per event even if the score passed several thresholds at once.
            // After the third stage nNextScore is nHurtScore3 + 1, which matches no branch, so the
            // texture stops changing.
            if (score > pHurtInfo.nNextScore)
            {
                if (pHurtInfo.nNextScore == pHurtInfo.nHurtScore1)
                {
                    pHurtInfo.pRend.sharedMaterial.mainTexture = pHurtInfo.pTexture1;
                    pHurtInfo.nNextScore = pHurtInfo.nHurtScore2;
                    pHurtInfo.pChangePs.Play();
                    TheWorld.GetInstance().soundMgr.PlayEffect(pHurtInfo.pSound.pSound, pHurtInfo.pSound.fVoume);
                }
                else if (pHurtInfo.nNextScore == pHurtInfo.nHurtScore2)
                {
                    pHurtInfo.pRend.sharedMaterial.mainTexture = pHurtInfo.pTexture2;
                    pHurtInfo.nNextScore = pHurtInfo.nHurtScore3;
                    pHurtInfo.pChangePs.Play();
                    TheWorld.GetInstance().soundMgr.PlayEffect(pHurtInfo.pSound.pSound, pHurtInfo.pSound.fVoume);
                }
                else if (pHurtInfo.nNextScore == pHurtInfo.nHurtScore3)
                {
                    pHurtInfo.pRend.sharedMaterial.mainTexture = pHurtInfo.pTexture3;
                    pHurtInfo.nNextScore = pHurtInfo.nHurtScore3 + 1;
                    pHurtInfo.pChangePs.Play();
                    TheWorld.GetInstance().soundMgr.PlayEffect(pHurtInfo.pSound.pSound, pHurtInfo.pSound.fVoume);
                }
            }
        }
        else if (nEventType == (int)NotifyCenter.EventDefine.LifeLineRunEnd)
        {
            Vector3 position = objLifeLine.transform.position;
            // Places the life line by the remaining gap: with nNextLifeScore 30, score 20 and
            // fLineSpeed 0.3, it sits 3 units above the bottom.
            position.y = fLineSpeed * (TheWorld.GetInstance().hero.nNextLifeScore - TheWorld.GetInstance().hero.nScore) + TheWorld.GetInstance().gameCoordinate.getButtom();
            objLifeLine.transform.position = position;

            objLifeLine.SendMessage("LineSetPos");
        }
        else if (nEventType == (int)NOTIFY_EVENT.INFO_GLFLY)
        {
            OnBirdFly();
        }
    }

    IEnumerator StartLoading()
    {
        // Loads in the background; the scene switches only when StartSwitchScene sets
        // allowSceneActivation.
        op = Application.LoadLevelAsync(Application.loadedLevel);
        op.allowSceneActivation = false;
        yield return 0;
    }

    /// <summary>
    /// Enters GamePause at once, so Update stops firing shots and only watches for taps that bring
    /// the dialog back.
    /// </summary>
    public void PauseClick()
    {
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GamePause;
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry["Pause"].time = 0.0f;
            entry["Pause"].speed = 1f;
            entry.Play("Pause");
        }
        // The dialog drops after 1 s, giving the Pause clip time to play.
        Invoke("ShowPauseDlg", 1.0f);
    }

    public void ResumeClick()
    {
        // When an interstitial shows, the game stays paused and the player must press resume
        // again.
        if (TheWorld.GetInstance().admob.ShowInterstitial())
            return;

        float fMaxAnim = 0;
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry["Pause"].time = entry["Pause"].clip.length;
            if (fMaxAnim < entry["Pause"].clip.length)
                fMaxAnim = entry["Pause"].clip.length;
            entry["Pause"].speed = -1f;
            entry.Play("Pause");
        }
        Invoke("ResumeGame", fMaxAnim);
        // Keeps the pause dialog from restoring the banner when it retracts.
        pAnimInfo.pPauseDlg.bShowAd = false;
        TheWorld.GetInstance().admob.HideBanner();
    }

    void ResumeGame()
    {
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.Normal;
    }

    void ShowPauseDlg()
    {
        pAnimInfo.pPauseDlg.ShowDlg();
        pAnimInfo.pSetingPause.SetContent();
        // Set after ShowDlg so that the banner returns when this dialog retracts.
        pAnimInfo.pPauseDlg.bShowAd = true;
    }

    /// <summary>
    /// Reached by Invoke 1.8 s after the count of lives drops below zero.
    /// </summary>
    void DieEffect()
    {
        TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.GameEnd;
        foreach (Animation entry in pAnimInfo.pListAnimation)
        {
            entry["openResult"].time = 0.0f;
            entry["openResult"].speed = 1f;
            entry.Play("openResult");
        }
        // Starts preloading here, so Restart usually finds op already set.
        StartCoroutine(StartLoading());
        UiResult pResult = objResult.GetComponent<UiResult>();
        // Shows the score per scoring event, truncated: a score of 25 over 4 events shows 6, and
        // with no events it shows 0.
        if (m_nHitCount > 0)
            pResult.showScore((int)(TheWorld.GetInstance().hero.nScore / (float)m_nHitCount));
        else
            pResult.showScore(0);
    }

    public void Restart()
    {
        // If an interstitial appears, the restart is dropped and needs another press.
        if (TheWorld.GetInstance().admob.ShowInterstitial())
            return;

        TheWorld.GetInstance().admob.HideBanner();

        // StartCoroutine runs StartLoading up to its first yield at once, so op is set before
        // StartSwitchScene needs it.
        if (op == null)
            StartCoroutine(StartLoading());
        StartCoroutine(StartSwitchScene());
    }

    IEnumerator StartSwitchScene()
    {
        // Tells the next scene to fade the mask back out.
        TheWorld.GetInstance().hero.bFirstLoad = false;
        pSceneMask.gameObject.SetActive(true);
        pSceneMask.alpha = 0.0f;
        // Fades in over about 1/fSceneSwitchSpeed seconds, roughly 0.67 s at 1.5.
        while (pSceneMask.alpha < 1.0f)
        {
            pSceneMask.alpha = pSceneMask.alpha + Time.deltaTime * fSceneSwitchSpeed;
            yield return 0;
        }
        // Returns pooled objects before the new scene activates.
        PoolManager.globalSpawPool.DespawnAll();
        op.allowSceneActivation = true;

        yield return 0;
    }

    IEnumerator StartSwitchSceneBegin()
    {
        // On the first load the scene starts with no mask.
        if (TheWorld.GetInstance().hero.bFirstLoad)
        { }
        else
        {
            pSceneMask.gameObject.SetActive(true);
            pSceneMask.alpha = 1.0f;
            while (pSceneMask.alpha > 0.0f)
            {
                pSceneMask.alpha = pSceneMask.alpha - Time.deltaTime * fSceneSwitchSpeed;
                yield return 0;
            }
            pSceneMask.gameObject.SetActive(false);
        }
        yield return 0;
    }

    void GenBee(int nBee)
    {
        // Compares with >, so one more bee can still spawn when the count equals nMaxBee.
        if (TheWorld.GetInstance().hero.nBeeCount > m_BeeInfo.nMaxBee)
            return;
        float fInit = Random.Range(0.0f, 1.0f);
        // The chance is nBee times fBeePerScore: 3 points at 0.1 give 30 percent, and 10 or more
        // points make it certain.
        if (fInit < nBee * m_BeeInfo.fBeePerScore)
        {
            Invoke("GenBeeInstance", 0.1f);
        }
    }

    /// <summary>
    /// Runs 0.1 s after GenBee decides to spawn.
    /// </summary>
    void GenBeeInstance()
    {
        Transform Instance = PoolManager.globalSpawPool.Spawn("Bee");
        Instance.gameObject.SetActive(true);
    }
}
