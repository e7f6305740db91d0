/*
 * Moves a line downward in steps earned by score. Each HeroScoreChanged adds fSpeed × points of
 * travel, which is spent at fSpeed × fScorePerSec per second. The line sends LineHide and
 * LineRunEnd to sibling components on the same object. For example, fSpeed 0.05 and 10 points give
 * 0.5 units of travel.
 */
using UnityEngine;
// base Item of LifeLine and maxLine
public class LineFail : MonoBehaviour , IObserver {
    [HideInInspector]
    public float fSpeed;

	void OnDisable () {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }

    void OnEnable()
    {
        m_fCumulate = 0;
        // bSend starts true, so no hide is sent before the first score change.
        bSend = true;
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }

    bool bSend;
	// Update is called once per frame
	void Update () {
        if ( TheWorld.GetInstance().hero.Pause )
        {
            return;
        }

        if (m_fCumulate > 0)
        {
            transform.Translate(0, -fSpeed * Time.deltaTime * TheWorld.GetInstance().hero.fScorePerSec, 0);
            m_fCumulate -= fSpeed * Time.deltaTime * TheWorld.GetInstance().hero.fScorePerSec;
            // Hiding fires at most once per notification, when the line is 0.1 below the bottom.
            // The budget can finish slightly negative, overshooting by at most one frame's step.
            if( transform.position.y+0.1f < TheWorld.GetInstance().gameCoordinate.getButtom() && !bSend)
            {
                bSend = true;
                SendMessage("LineHide");
            }
            if (m_fCumulate <= 0)
            {
                SendMessage("LineRunEnd");
            }
        }
	}

    float m_fCumulate;
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
                m_fCumulate += fSpeed*(int)objValue;
                bSend = false;
                break;
        }
    }
}
