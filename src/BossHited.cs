/*
 * Turns a missile hit into score, lives, feathers and a short knock-back. Start caches vertical
 * bounds from the shared world. Each trigger from an object whose name contains "missle" maps the
 * current height to a score of 1 to 10. The score is then scaled by the hero's streak (nXpCount)
 * and by crossings of the next-life and best-score thresholds, and written into the shared hero
 * state. Labels, effects and a speed change follow, then the HitBack coroutine pushes the object
 * upward. A true HeroBomb notification lowers the speed by one step through AddSpeed.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class BossHited : MonoBehaviour ,IObserver
{
    float fBackCurrent;
    public float fHitBackDistance = 1;
    public float fSpeed = 4;
    public UiShowIconNum pLable;
    public Animation pAnimator;

    public UiShowIconNum pLableFeather;
    public Animation pAnimatorFeather;

    public ParticleSystem pXpEffect;

    public MoveInScene pMoveLogic;

    public bird pBird;

    public float fGenStopTime = 2;

    public float fGenSlowArgu = 3;

    public float fMoveSpeedCumulate = 0.1f;

    /// <summary>
    /// Maps the base score to feathers: 10 gives 4, 8–9 give 3, 6–7 give 2, 4–5 give 1, and
    /// anything lower gives 0. The count is then multiplied by the integer ratio nScoreAdd /
    /// nScore, so feathers grow with the same multiplier as the awarded points. For example, score
    /// 10 with 20 awarded gives 4 × 2 = 8 feathers.
    /// </summary>
    void GenFeathers(int nScore, int nScoreAdd )
    {
        int nFeather = 0;
        if( nScore == 10)
            nFeather = 4;
        else if( nScore > 7)
            nFeather = 3;
        else if( nScore > 5)
            nFeather = 2;
        else if( nScore > 3)
            nFeather = 1;

        nFeather *= (nScoreAdd / nScore);
        if (nFeather > 0)
        {
            TheWorld.GetInstance().hero.nFeatherCount += nFeather;
            TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.HeroFeatherChanged, nFeather);
            pLableFeather.SetNum( nFeather );
            pAnimatorFeather.Play();
            // nXpCount has already been updated for this hit, so the smaller "_s" smoke plays only
            // when this hit made the streak exactly 3.
            if (TheWorld.GetInstance().hero.nXpCount == 3)
            {
                ParticleSystem ps =
                    PoolManager.globalSpawPool.SpawnParticle("gun_smokeMAO_s");
                        
                ps.transform.position = transform.position;
                ps.gameObject.SetActive(true);
                ps.Play();
            }
            else
            {
                ParticleSystem ps =
                    PoolManager.globalSpawPool.SpawnParticle("gun_smokeMAO");
                        
                ps.transform.position = transform.position;
                ps.gameObject.SetActive(true);
                ps.Play();
            }
            
        }
    }
    void Start()
    {
        GameCoordinate gameCoordinate = TheWorld.GetInstance().gameCoordinate;
        // The scoring band is inset by the hero's fScope at both ends. fMoveTop can lie above
        // fScoreTop, which is why the score is capped at 10 later.
        fScoreButtom = gameCoordinate.getButtom()+ TheWorld.GetInstance().hero.fScope;
        fScoreTop = gameCoordinate.getMaxScoreTop() - TheWorld.GetInstance().hero.fScope;
        fMoveTop  = gameCoordinate.getTop() - TheWorld.GetInstance().hero.fScope;
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }
    float fScoreButtom;
    float fScoreTop;
    float fMoveTop;
    void OnTriggerEnter(Collider other)
    {
        if( other.name.Contains("missle") == false )
            return;
        float fY = transform.position.y;
        if (fY < fScoreButtom)
            fY = fScoreButtom;

        if (fY > fMoveTop )
            fY = fMoveTop;

        // The clamped height is mapped linearly to a score that is at least 1 and truncated to an
        // int. For example, with a bottom of 0, a top of 5 and a height of 2.5, the result is 0.5
        // × 10 + 1 = 6.
        float fScore = (fY-fScoreButtom) / ( fScoreTop - fScoreButtom) * 10f + 1;

        int nScore = (int)fScore;

        // The streak is read before this hit updates it, so the doubling bonus applies on the hit
        // after three consecutive 10s.
        bool bMax = (TheWorld.GetInstance().hero.nXpCount >= 3);

        // A top score extends the streak; any other score resets it to zero.
        if (nScore >= 10)
        {
            nScore = 10;
            TheWorld.GetInstance().hero.nXpCount++;
            pXpEffect.Play();
            
            Transform effect =
                PoolManager.globalSpawPool.Spawn("eff_star2");
                        
            effect.position = transform.position;
            effect.gameObject.SetActive(true);
        }
        else
        {
            TheWorld.GetInstance().hero.nXpCount = 0;
        }
        int nOldScore = TheWorld.GetInstance().hero.nScore;
        int nInc = nScore;
        // At a full streak the points are doubled.
        if (bMax)
        {
            nInc += nScore;
        }
        int nNewScore = nOldScore + nInc;

        // This branch is taken when the next-life threshold lies below the best score. Crossing it
        // replaces the increment with 4× (full streak) or 1× the score. The crossing removes an
        // existing BombLogic if one is found; otherwise it grants a life.
        if (TheWorld.GetInstance().hero.nNextLifeScore < TheWorld.GetInstance().hero.nBest)
        {
            if (nNewScore > TheWorld.GetInstance().hero.nNextLifeScore)
            {
                if (bMax)
                {
                    nInc = nScore * 4;
                }
                else
                {
                    nInc = nScore;
                }
                nNewScore = nOldScore + nInc;

                BombLogic bomb = (BombLogic)FindObjectOfType(typeof(BombLogic));
                if (bomb != null)
                {
                    bomb.Delete(false);
                }
                else
                {
                    TheWorld.GetInstance().hero.nLife += 1;
                }

                // Also crossing the best score in the same hit adds a further 4× or 2×. For
                // example, a non-streak score of 6 yields 6 + 12 = 18.
                if (nOldScore <= TheWorld.GetInstance().hero.nBest &&
                    nNewScore > TheWorld.GetInstance().hero.nBest )
                {
                    BombLogic bomb1 = (BombLogic)FindObjectOfType(typeof(BombLogic));
                    if (bomb1 != null)
                    {
                        bomb1.Delete(false);
                    }

                    if (bMax)
                    {
                        nInc += 4 * nScore;
                    }
                    else
                    {
                        nInc += 2 * nScore;
                    }
                    
                    
                }
            }
        }
        else
        {
            // Here the next-life threshold is at or above the best. A best above 15 that is
            // crossed sets the increment to 4× or 2× and marks bSpecLine.
            bool bSpecLine = false;
            if ( TheWorld.GetInstance().hero.nBest > 15 &&
                nOldScore <= TheWorld.GetInstance().hero.nBest &&
                nNewScore > TheWorld.GetInstance().hero.nBest)
            {
                BombLogic bomb2 = (BombLogic)FindObjectOfType(typeof(BombLogic));
                if (bomb2 != null)
                {
                    bomb2.Delete(false);
                }

                if (bMax)
                {
                    nInc = 4 * nScore;
                }
                else
                {
                    nInc = 2 * nScore;
                }

                bSpecLine = true;
                nNewScore = nOldScore + nInc;
            }

            // When the next-life threshold is also crossed after a best crossing, a full streak
            // adds another 4×, for 8× in total, and the non-streak 2× is kept. Without a best
            // crossing the increment becomes 4× or 1×.
            if (nNewScore > TheWorld.GetInstance().hero.nNextLifeScore)
            {
                if ( bSpecLine == true )
                {
                    if (bMax)
                    {
                        nInc += 4 * nScore;
                    }
                }
                else if (bMax)
                {
                    nInc = 4 * nScore;
                }
                else
                    nInc = nScore;

                BombLogic bomb = (BombLogic)FindObjectOfType(typeof(BombLogic));
                if (bomb != null)
                {
                    bomb.Delete(false);
                }
                else
                {
                    TheWorld.GetInstance().hero.nLife += 1;
                }

                 
            }
        }
        // Feathers and the label use the final increment, after every bonus.
        GenFeathers(nScore, nInc);
        pLable.SetNum(nInc);
        pAnimator.Play();

        TheWorld.GetInstance().hero.nScore += nInc;

        pMoveLogic.AddSpeed(fMoveSpeedCumulate);

        
        // Every fifth hit resets the counter and takes back fGenSlowArgu steps of speed. With the
        // defaults, five hits add 0.5 and remove 0.3.
        TheWorld.GetInstance().hero.nHitCount++;
        if (TheWorld.GetInstance().hero.nHitCount == 5)
        {
            TheWorld.GetInstance().hero.nHitCount = 0;

            pMoveLogic.AddSpeed(-fMoveSpeedCumulate*fGenSlowArgu );
            
        }
        
        pBird.bHit();

        // Stopping the running knock-back first makes a new hit restart the travel from zero
        // instead of stacking two coroutines.
        StopAllCoroutines();
        StartCoroutine(HitBack());
    }

    public void DoGen()
    {
        Transform obHit = PoolManager.globalSpawPool.Spawn("Bomb");
        // The spawned Bomb sits 0.15 nearer on z than this object. It is then told to stop for
        // fGenStopTime.
        obHit.position = transform.position - new Vector3(0,0,0.15f);
        obHit.gameObject.SetActive(true);
        obHit.SendMessage("Stop", fGenStopTime);
    }

    IEnumerator HitBack()
    {
        fBackCurrent = 0;
        // Moves upward at fSpeed units per second until fHitBackDistance has been covered or the
        // top of the play area is reached, yielding once per frame.
        while (fBackCurrent < fHitBackDistance && transform.position.y < TheWorld.GetInstance().gameCoordinate.getTop())
        {
            float fValue = fSpeed * Time.deltaTime;
            transform.Translate(0, fValue, 0);
            fBackCurrent += fValue;
            yield return false ;
        }
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroRevive:
                break;
            case (int)NotifyCenter.EventDefine.HeroFail:
                break;
            case (int)NotifyCenter.EventDefine.HeroBomb:
                // The cast requires a bool payload for HeroBomb. AddSpeed reaches whichever
                // components on this GameObject define it.
                if ((bool) objValue == true)
                {
                    SendMessage("AddSpeed", -fMoveSpeedCumulate );
                }

                break;
        }
    }
}
