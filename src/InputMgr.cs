/*
 * Turns the left-button state, sampled once per call to DetectMouse, into click and hold events
 * for observers, each carrying the pointer's world x. TheWorld.Process calls DetectMouse every
 * frame.
 */
using UnityEngine;

public class InputMgr:Observable
{
    /// <summary>
    /// Start time of the current press; 0 means no press is in progress.
    /// </summary>
    private float m_fPrePush = 0f;
    /// <summary>
    /// Hold threshold in seconds; SetClickTime replaces it.
    /// </summary>
    private float m_fHoldTime = 0.3f;
    /// <summary>
    /// Becomes true once HoldBegin has been sent for the current press, which makes the release
    /// report HoldEnd instead of Click.
    /// </summary>
    private bool m_bHasSend = false;

    public enum EM_INPUT
    {
        EM_Click = 0,
        EM_HoldBegin = 1,
        EM_HoldEnd = 2,
    }
    // 开启加速度速度
    private bool m_bAcceleration = false;
    
    
    
    public InputMgr()
    {
    }

    public void setUseAcceleration(bool bUseAcceleration)
    {
        m_bAcceleration = bUseAcceleration;
    }

    public bool getUseAcceleration()
    {
        return m_bAcceleration;
    }

    public void DetectMouse()
    {
        bool bPress = Input.GetMouseButton(0);
        if (bPress)
        {
            if (m_fPrePush <= 0f)
            {
                m_fPrePush = Time.time;
                m_bHasSend = false;
            }
            else
            {
                // 判断长按
                if (!m_bHasSend)
                {
                // With 0.3 s, a 0.2 s tap sends only Click on release. A 0.5 s press sends
                // HoldBegin once past 0.3 s and HoldEnd on release.
                if (Time.time - m_fPrePush > m_fHoldTime)
                {
                    float fPos = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                    m_bHasSend = true;
                    Notify((int)EM_INPUT.EM_HoldBegin, fPos);
                    return;
                }
            }
        }
        }
        else
        {
            if (m_fPrePush > 0f)
            {
                float fPos = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                if (!m_bHasSend)
                {
                    Notify((int)EM_INPUT.EM_Click, fPos);
                }
                else
                {
                    Notify((int)EM_INPUT.EM_HoldEnd, fPos);
                }
                // Clearing the start time readies the next press.
                m_fPrePush = 0f;
            }
        }
    }

    public void SetClickTime(float fClickTime)
    {
        m_fHoldTime = fClickTime;
    }
}
