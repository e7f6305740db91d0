/*
 * Holds the player's game state and saved counters for the single Hero owned by TheWorld. The
 * score, life and XP setters post HeroEvent notifications through the shared notify center, which
 * observers such as BeeProxy react to. Several item counters write through to PlayerPrefs on every
 * set. Init loads saved values into the backing fields, and SceneReset clears per-round state.
 */
using UnityEngine;

/// <summary>
/// Event codes are passed as ints to the notify center, and observers compare against these values.
/// </summary>
public enum HeroEvent
{
    HeroScoreChange = 2,
    HeroXpCountChange = 3,
    HeroHit = 4,
    HeroLifeChange = 5
}

public class Hero
{
    private int m_nGuildStaue;

    public bool bImAFriend = false;
    public GameObject pBullet;

    /// <summary>
    /// BeeProxy reads pos to measure its distance to the hero.
    /// </summary>
    private Vector3 m_pPos = new Vector3(0f, 0f, 0f);

    public Vector3 pos
    {
        get
        {
            return m_pPos;
        }
        set
        {
            m_pPos = value;
        }
    }

    public int nDir;
    private int m_nFeatherCount;
    /// <summary>
    /// Live bee count: BeeProxy adds one on enable and removes one on collection, and SceneReset
    /// sets it to zero.
    /// </summary>
    public int nBeeCount;
    public float fScorePerSec;
  
    public float fScope = 0.5f;
    public int nBest;

    private int m_nScore = 0;

    /// <summary>
    /// Score threshold, raised by 70 each time the score passes it.
    /// </summary>
    public int nNextLifeScore = 70;

    private int m_nLife = 0;

    private int m_nXpCount = 0;

    private int m_nLifeItemCount = 0;

    private int m_nBeeXpCount = 0;

    private int m_nXpItemCount = 0;

    //碰撞数量
    public int nHitCount = 0;


    public int nColorIndex = -1;

    public int nLifeItemCount
    {
        get
        {
            return m_nLifeItemCount;
        }
        set
        {
            m_nLifeItemCount = value;
            // Every set writes the key at once, so the value persists without an explicit save.
            PlayerPrefs.SetInt("LifeCount", m_nLifeItemCount);
        }
    }

    public int nBeeXpCount
    {
        get
        {
            return m_nBeeXpCount;
        }
        set
        {
            m_nBeeXpCount = value;
            PlayerPrefs.SetInt("BeeXpCount", m_nBeeXpCount);
        }
    }

    public int nXpItemCount
    {
        get
        {
            return m_nXpItemCount;
        }
        set
        {
            m_nXpItemCount = value;
            PlayerPrefs.SetInt("XpItemCount", m_nXpItemCount);
        }
    }

    public int nXpCount
    {
        set
        {
            // Values are clamped to at most 3, and no event fires when the value is unchanged; for
            // example, setting 5 when the value is already 3 does nothing.
            int nXpMaxLevel = 3;
            if (value > nXpMaxLevel) { value = nXpMaxLevel; }
            if (value == m_nXpCount) return;
            
            m_nXpCount = value;

            TheWorld.GetInstance().notifyCenter.Notify((int)HeroEvent.HeroXpCountChange,m_nXpCount);
        }
        get
        {
            return m_nXpCount;
        }
    }

    public bool bFirstLoad = true;

    public void SceneReset()
    {
        nBeeCount = 0;
        pBullet = null;
        m_nScore = 0;
        nNextLifeScore = 70;
        m_nLife = 0;
        nColorIndex = -1;

        nStatus = GamePlayStaus.GameInit;
        nHitCount = 0;
        bLock = false;
        // Counts rounds since Init, which resets the count to 0.
        m_nTodayPlayCount++;
        // A new round restores the normal background music pitch.
        TheWorld.GetInstance().soundMgr.SetBackPitch(1);
    }

    public enum GamePlayStaus
    {
        GameInit = 0,
        GameConfig = 1,
        GameStartAnim = 2,
        BirdGoFlyIng = 3,
        Normal = 4,
        GamePause = 5,
        GameEnd = 6,
        GameWin = 7
    }

    public GamePlayStaus nStatus = GamePlayStaus.GameInit;

    public int nLife
    {
        get
        {
            return m_nLife;
        }
        set
        {
            // The event value is true only when life went down; setting the same or a higher value
            // notifies with false.
            bool bSub = false;
            if (value < m_nLife) bSub = true;
            m_nLife = value;
            TheWorld.GetInstance().notifyCenter.Notify((int)HeroEvent.HeroLifeChange,bSub);
        }
    }


    public int nScore
    {
        get
        {
            return m_nScore;
        }
        set
        {
            // The event value is the change, not the new total, so a drop reports a negative
            // number.
            int nAdd = value - m_nScore;

            m_nScore = value;

            // The threshold rises by only one step per set: going from 0 to 150 with a threshold
            // of 70 leaves it at 140, not 210.
            if (m_nScore > nNextLifeScore)
            {
                nNextLifeScore += 70;
            }
            TheWorld.GetInstance().notifyCenter.Notify((int)HeroEvent.HeroScoreChange,nAdd);
        }
    }

    public void Init()
    {
        // Values are read straight into the backing fields, so loading does not write the keys
        // back. PlayerPrefs.GetInt returns 0 for a missing key, so new players start with zero
        // counts and false flags.
        m_nGuildStaue = PlayerPrefs.GetInt("Guild");
        bImAFriend = PlayerPrefs.GetInt("ImAFriend") > 0;
        m_nFeatherCount = PlayerPrefs.GetInt("FeatherCount");
        m_nLifeItemCount = PlayerPrefs.GetInt("LifeCount");
        m_nBeeXpCount = PlayerPrefs.GetInt("BeeXpCount");
        m_nXpItemCount = PlayerPrefs.GetInt("XpItemCount");
        bMark = PlayerPrefs.GetInt("Mark") > 0;
        m_nTodayPlayCount = 0;
    }

    public int nFeatherCount
    {
        get
        {
            return m_nFeatherCount;
        }
        set
        {
            m_nFeatherCount = value;
            // Capped at 99999999 before saving.
            if (m_nFeatherCount > 99999999)
            {
                m_nFeatherCount = 99999999;
            }
            PlayerPrefs.SetInt("FeatherCount", m_nFeatherCount);
        }
    }

    public int GuildStatu
    {
        get
        {
            return m_nGuildStaue;
        }
        set
        {
            m_nGuildStaue = value;
            PlayerPrefs.SetInt("Guild", m_nGuildStaue);
        }
    }

    public bool Die
    {
        get
        {
            return nStatus == GamePlayStaus.GameEnd;
        }
    }

    public bool Pause
    {
        get
        {
        // Paused covers end and win as well as an explicit pause.
        return nStatus == GamePlayStaus.GameEnd || nStatus == GamePlayStaus.GamePause || nStatus == GamePlayStaus.GameWin;
        }
    }

    public bool bLock = false;

    public bool bMark = false;

    public int m_nTodayPlayCount = 0;
}
