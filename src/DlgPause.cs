/*
 * Animates a pause panel that slides down to fTargetPos, holds there for fStayTime, then slides
 * back to the Y it had at Start and, if bShowAd is set, brings the banner ad back. The sign of
 * m_fCurrentSpeed is the phase: positive while descending, zero while holding, negative while
 * rising. bProcess gates all of it. The four buttons are enabled only while the panel rests at the
 * target, and Start spaces them across the playfield width. ShowDlg must follow Start, because the
 * return position is captured there.
 */
using UnityEngine;

public class DlgPause : MonoBehaviour {

    /// <summary>
    /// Units per second in both directions; ShowDlg copies it into m_fCurrentSpeed.
    /// </summary>
    public float fSpeed = 1.0f;
    public float fStayTime = 1.0f;

    public float fTargetPos = 4.78f;

    /// <summary>
    /// World Y recorded in Start; the rise ends by snapping back to this value.
    /// </summary>
    float m_fBeginPos;

    float m_fCurrentSpeed;
    [HideInInspector]
    public bool bShowAd = true;

    public UIButton pReturn;
    public UIButton pMusic;
    public UIButton pSound;
    public UIButton pHome;

    float m_fStayTimeCu;

    bool bProcess = false;

    /// <summary>
    /// Restarts the descent from wherever the panel is now, and hides the banner while the dialog
    /// is up.
    /// </summary>
    public void ShowDlg()
    {
        m_fCurrentSpeed = fSpeed;
        m_fStayTimeCu = 0;
        bProcess = true;
        TheWorld.GetInstance().admob.HideBanner();
    }

	// Update is called once per frame
	void Update () {
        if (!bProcess)
            return;
	    if (m_fCurrentSpeed > 0)
        {
            Vector3 pos = transform.position;
            // Predicts the next Y so that a step which would pass the target becomes an exact
            // snap, avoiding overshoot.
            float fT = pos.y - m_fCurrentSpeed * Time.deltaTime;
            if (fT < fTargetPos)
            {
                pos.y = fTargetPos;
                transform.position = pos;
                m_fCurrentSpeed = 0;
                pReturn.enabled = true;
                pMusic.enabled = true;
                pSound.enabled = true;
                pHome.enabled = true;
            }
            else
            {
                transform.Translate(0, -m_fCurrentSpeed * Time.deltaTime, 0);
            }
        }
        else if (m_fCurrentSpeed == 0)
        {
            // Hold timer, reset only by ShowDlg, so the panel retracts on its own after fStayTime
            // seconds.
            m_fStayTimeCu = m_fStayTimeCu + Time.deltaTime;
            if (m_fStayTimeCu >= fStayTime)
            {
                // A negative speed selects the rising branch; the buttons are disabled first so
                // they cannot be pressed while the panel moves.
                m_fCurrentSpeed = -fSpeed;
                pReturn.enabled = false;
                pMusic.enabled = false;
                pSound.enabled = false;
                pHome.enabled = false;
            }
        }
        else
        {
            Vector3 pos = transform.position;
            // With a negative speed this adds to Y: speed -1 at dt 0.02 moves the panel from 4.78
            // to 4.80.
            float fT = pos.y - m_fCurrentSpeed * Time.deltaTime;
            if (fT > m_fBeginPos)
            {
                pos.y = m_fBeginPos;
                transform.position = pos;
                bProcess = false;
                // ShowPauseDlg sets bShowAd true and ResumeClick in UiGamePlay sets it false,
                // choosing whether the banner returns.
                if (bShowAd)
                    TheWorld.GetInstance().admob.ShowBanner();
            }
            else
            {
                transform.Translate(0, -m_fCurrentSpeed * Time.deltaTime, 0);
            }
        }
	}

    void Start()
    {
        m_fCurrentSpeed = 0;
        m_fStayTimeCu = 0;
        m_fBeginPos = transform.position.y;
        // Splits the horizontal range into four equal columns and centres one button in each: with
        // limits -2 and 2, fWidth is 1 and the buttons land at x = -1.5, -0.5, 0.5 and 1.5.
        float leftpos = TheWorld.GetInstance().gameCoordinate.getLeftLimit();
        float fWidth = (TheWorld.GetInstance().gameCoordinate.getRightLimit() - leftpos) / 4.0f;
        leftpos = leftpos + 0.5f * fWidth;
        Vector3 temppos = pReturn.transform.position;
        temppos.x = leftpos;
        pReturn.transform.position = temppos;
        leftpos = leftpos + fWidth;
        temppos = pMusic.transform.position;
        temppos.x = leftpos;
        pMusic.transform.position = temppos;

        leftpos = leftpos + fWidth;
        temppos = pSound.transform.position;
        temppos.x = leftpos;
        pSound.transform.position = temppos;

        leftpos = leftpos + fWidth;
        temppos = pHome.transform.position;
        temppos.x = leftpos;
        pHome.transform.position = temppos;
    }
}
