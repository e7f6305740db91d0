/*
 * Drives a three-charge meter that, when full, clears every BombLogic in the scene. Start either
 * spends one stored charge item from the hero to begin full, or starts empty with the meter
 * hidden. IReach adds a charge and raises the target fill, Update eases the visible fill toward
 * that target and plays a burst on reaching full, and OnUseBeeXp empties everything.
 */
using UnityEngine;

public class UiBeeXp : MonoBehaviour {

    /// <summary>
    /// Charges from 0 to 3; the fill shown is this value over 3.
    /// </summary>
    int m_nBeeXpCount;

    public UISprite pBackCD;
    public UISprite pBackNormal;
    public UIButton bButton;

    public ParticleSystem pUseXp;
    public ParticleSystem pBeeReach;
    public ParticleSystem pBeeFull;

    public SoundVolumeInfo pUseXpSound;

    /// <summary>
    /// Target fill that Update animates toward; pBackCD.fillAmount is the value currently
    /// displayed.
    /// </summary>
    float fFillAmount;
	// Use this for initialization
	void Start () {
        if (TheWorld.GetInstance().hero.nBeeXpCount > 0)
        {
            // One stored item buys a full meter for this round.
            TheWorld.GetInstance().hero.nBeeXpCount--;
            bButton.enabled = true;
            pBackNormal.gameObject.SetActive(true);
            pBackCD.gameObject.SetActive(true);
            m_nBeeXpCount = 3;
        }
        else
        {
            bButton.enabled = false;
            pBackNormal.gameObject.SetActive(false);
            pBackCD.gameObject.SetActive(false);
            m_nBeeXpCount = 0;
        }
        // Set directly, so a full meter appears without animation; fFillAmount stays 0, so Update
        // does nothing and pBeeFull does not play here.
        pBackCD.fillAmount = m_nBeeXpCount / 3.0f;
	}
	
	// Update is called once per frame
	void Update () {
        if (fFillAmount > pBackCD.fillAmount)
        {
            // Rises 0.5 per second, so one charge (1/3) takes about 0.67 s; the fill only
            // increases here, and decreases are set directly elsewhere.
            pBackCD.fillAmount = pBackCD.fillAmount + 0.5f * Time.deltaTime;
            if (pBackCD.fillAmount >= fFillAmount)
            {
                pBackCD.fillAmount = fFillAmount;
                if (fFillAmount >= 1.0f)
                {
                    pBeeFull.Play();
                }
            }
        }
	}

    public void OnUseBeeXp()
    {
        m_nBeeXpCount = 0;
        pBackCD.fillAmount = 0;
        fFillAmount = 0;
        bButton.enabled = false;
        // Calls Delete(false) on every bomb found; the null check skips entries already gone.
        BombLogic[] pBombs = FindObjectsOfType<BombLogic>();
        foreach (BombLogic entry in pBombs)
        {
            if (entry != null)
                entry.Delete(false); 
        }
        pUseXp.Play();
        TheWorld.GetInstance().soundMgr.PlayEffect(pUseXpSound.pSound, pUseXpSound.fVoume);
        pBeeFull.Stop();
    }

    void IReach()
    {
        pBackNormal.gameObject.SetActive(true);
        pBackCD.gameObject.SetActive(true);
        m_nBeeXpCount++;
        // Caps the count at 3, so further calls only replay pBeeReach.
        if (m_nBeeXpCount >= 3)
            m_nBeeXpCount = 3;
        if (m_nBeeXpCount == 3)
        {
            bButton.enabled = true;
        }
        // Two charges, for example, give a target of 0.667.
        fFillAmount = m_nBeeXpCount / 3.0f;
        pBeeReach.Play();
    }
}
