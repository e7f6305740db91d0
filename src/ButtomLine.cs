/*
 * Grows the bottom line's particle size as the hero's score moves from a start score toward a
 * target. The target is either the next-life score or the best score. When the target is reached,
 * the next target is chosen and the size resets. Score changes arrive as notifications, and each
 * one also resizes the particles already alive.
 */
using UnityEngine;

// min line 's move and particle
public class ButtomLine : MonoBehaviour,IObserver
{
    public ParticleSystem ps;

    float m_fBeginSize;
    void Start()
    {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);

        m_fBeginSize = ps.startSize;

        m_fBeginScore = 0;

        // A best of 15 or less is ignored, so the first target is the next-life score. Above 15,
        // the first target is the nearer of best and next-life.
        m_fMaxScore = TheWorld.GetInstance().hero.nBest;
        if (m_fMaxScore <= 15)
        {
            m_fMaxScore = TheWorld.GetInstance().hero.nNextLifeScore;
        }
        else
        {
            m_fMaxScore = Mathf.Min(m_fMaxScore, TheWorld.GetInstance().hero.nNextLifeScore);
        }
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }

    float m_fBeginScore;

    public float fSizeTarget;

    float m_fMaxScore;
    
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
                if (TheWorld.GetInstance().hero.nScore >= m_fMaxScore)
                {
                    // A target that was already at or past the best moves on to the next-life
                    // score. Otherwise the next target is the nearer of the two thresholds.
                    if (m_fMaxScore >= TheWorld.GetInstance().hero.nBest )
                    {
                        m_fMaxScore = TheWorld.GetInstance().hero.nNextLifeScore;
                    }
                    else
                    {
                        m_fMaxScore = Mathf.Min(TheWorld.GetInstance().hero.nBest,
                            TheWorld.GetInstance().hero.nNextLifeScore);
                    }
                    
                    m_fBeginScore = TheWorld.GetInstance().hero.nScore;

                    ps.startSize = m_fBeginSize;
                }
                else
                {
                    // The size is interpolated by the progress fraction. For example, a begin
                    // score of 0, a target of 40 and a score of 10 give a size a quarter of the
                    // way from the start size to fSizeTarget.
                    ps.startSize = Mathf.Lerp(m_fBeginSize, fSizeTarget,
                    (TheWorld.GetInstance().hero.nScore - m_fBeginScore) / (m_fMaxScore - m_fBeginScore));    
                }       

                // Changing startSize affects only new particles, so live particles are read back,
                // resized and written again.
                ParticleSystem.Particle[] pParticle = new ParticleSystem.Particle[ps.maxParticles];
                int nCount = ps.GetParticles(pParticle);
                for (int i = 0; i < nCount; i++)
                {
                    pParticle[i].size = ps.startSize;
                }
                ps.SetParticles(pParticle, nCount);
                
                break;
        }
    }
}
