/*
 * A pooled enemy that runs a short takeoff path and animation when enabled, and costs the hero a
 * hit when it touches a matching collider. OnTriggerEnter chooses the hit or game-over effects,
 * notifies HeroHit and calls Delete. Delete plays the death animation and despawns the object
 * after a delay.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class BombLogic : MonoBehaviour
{
    public ParticleSystem ps;

    public Animation pAnima;

    public SoundVolumeInfo pHitSound;

    /// <summary>
    /// Guards Delete, so a second hit or call during the death delay does nothing.
    /// </summary>
    private bool bDeleted = false;

    public SoundVolumeInfo pClipGameOver;

    void OnEnable()
    {
        bDeleted = false;
        // The coroutine is started by name, so StopCoroutine("GenAction") can stop it.
        StartCoroutine("GenAction");
    }

    IEnumerator GenAction()
    {
        pAnima.Play("zhanyu_gfly");
        transform.Translate(0.24f, 0.24f, 0);
        float dx = 0;
        // After the 0.24 jump, moves diagonally at 0.5 units per second until it has gone 0.35
        // units along x, which takes about 0.7 s.
        while (dx < 0.35f)
        {
            transform.Translate(0.5f * Time.deltaTime, 0.5f * Time.deltaTime, 0);
            dx += 0.5f * Time.deltaTime;
            yield return 0;
        }
        pAnima.Play("zhanyu_fly");
    }

    void  OnTriggerEnter(Collider other) 
    {
        // Only colliders whose name contains this text count as hits.
        if (!other.name.Contains("missle(Clone)0"))
        {
            return;
        }

        bool gameOver = false;
        // A hit while life is 0 ends the game.
        if (TheWorld.GetInstance().hero.nLife == 0)
        {
            var temp = PoolManager.globalSpawPool.SpawnParticle("gameover");
            temp.transform.position = transform.position;
            temp.gameObject.SetActive(true);
            temp.Play();
            if (pClipGameOver != null)
            {
                TheWorld.GetInstance().soundMgr.PlayEffect(pClipGameOver.pSound,pClipGameOver.fVoume);
            }
            gameOver = true;
            
        }
        else
        {
            TheWorld.GetInstance().soundMgr.PlayEffect(pHitSound.pSound,pHitSound.fVoume);
        }

        TheWorld.GetInstance().notifyCenter.Notify((int)HeroEvent.HeroHit, 0);

        Delete(gameOver);
       
    }
    
    public void Delete(bool bDie)
    {
        if (bDeleted)
        {
            return;
        }

        float throwDelta = 0.4f;
        
        // On game over the dying bomb stays 1.3 s instead of 0.4 s before it is despawned.
        if (bDie)
            throwDelta = 1.3f;

        pAnima.Play("zhanyu_die01");
        ps.Play();

        Invoke("DestoryMe", throwDelta);
        // Passes the same delay to any Stop method on this object's scripts.
        SendMessage("Stop",throwDelta);
        bDeleted = true;
    }

    private void DestoryMe()
    {
        PoolManager.globalSpawPool.Despawn(transform);
    }

  
}
