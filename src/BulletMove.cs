/*
 * Moves a pooled bullet upward every unpaused frame. A bullet that passes the top by m_fDiePos is
 * returned to the pool and reports HeroFail. A bullet that has hit something is returned on the
 * next Update. While enabled, the bullet is published as hero.pBullet. The streak decides which
 * trail and launch sound are used.
 */
using UnityEngine;
using PathologicalGames;
// hero bullet ball  

public class BulletMove : MonoBehaviour
{
    public float fMoveSpeed = 0.8f;

    public float m_fDiePos = 0.2f;

    bool m_bHited;
    float m_fTimeLeft;

    public GameObject ps;

    public GameObject psXp;

    public SoundVolumeInfo pBeginSound;

    public SoundVolumeInfo pBeginSoundXp;

    public SoundVolumeInfo pHitSound;

    

    void Update()
    {
        if ( TheWorld.GetInstance().hero.Pause )
        {
            return;
        }
        
        transform.Translate(0, fMoveSpeed * Time.deltaTime, 0);
        // The top check runs first, so a bullet already past the limit reports failure even if it
        // has hit something.
        if(transform.position.y > TheWorld.GetInstance().gameCoordinate.getTop() + m_fDiePos)
        {
            PoolManager.globalSpawPool.Despawn(gameObject.transform);

            TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.HeroFail, 0);
        }
         
        else if (m_fTimeLeft > 0)
        {
            PoolManager.globalSpawPool.Despawn(gameObject.transform);
        }
    }

    /// <summary>
    /// State is reset here because pooled instances are reused without running Start again.
    /// </summary>
    void OnEnable()
    {
        m_bHited = false;
        m_fTimeLeft = 0;

        TheWorld.GetInstance().hero.pBullet = gameObject;


        // A streak of 3 or more uses the xp trail and sound; otherwise the normal ones play.
        if (TheWorld.GetInstance().hero.nXpCount >= 3)
        {
            psXp.SetActive( true );
            ps.SetActive( false );

            TheWorld.GetInstance().soundMgr.PlayEffect(pBeginSoundXp.pSound, pBeginSoundXp.fVoume);
        }
        else
        {
            psXp.SetActive( false );
            ps.SetActive(true);

            TheWorld.GetInstance().soundMgr.PlayEffect(pBeginSound.pSound, pBeginSound.fVoume);
        }

       

    }
    void OnDisable()
    {
        TheWorld.GetInstance().hero.pBullet = null;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the first trigger plays the hit sound and spawns the explosion. Setting m_fTimeLeft
        // to the current time marks the bullet for despawn in Update.
        if (m_bHited)
        {
            return;
        }
        TheWorld.GetInstance().soundMgr.PlayEffect(pHitSound.pSound, pHitSound.fVoume);
        m_bHited = true;
        m_fTimeLeft = Time.time;

        Transform effect =
            PoolManager.globalSpawPool.Spawn("boom01");
        effect.position = transform.position;
        effect.gameObject.SetActive(true);
    }
}
