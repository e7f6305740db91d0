/*
 * A pooled bee that wanders inside a band of the playfield until the hero scores while close to
 * it, then flies to a UI target and goes back to the pool. OnEnable registers the bee with the
 * shared notify center, counts it on the hero and starts MoveRandom, which chains itself through
 * MoveAgain. A HeroScoreChange event in range schedules DeswapMe, which stops the wandering, plays
 * effects and runs MoveTarget. MoveTarget ends by despawning the bee, and OnDisable unregisters
 * it.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;



public class BeeProxy: MonoBehaviour,IObserver
{
    public SoundVolumeInfo pDieEffect;
    public SoundVolumeInfo pAddEffect;
    public float m_fMoveSpeed = 1f;

    public float m_fRotateSpeed = 1f;

    public float m_fRotateMoveSpeed = 1f;
    // 吃到蜜蜂的距离
    public float m_fBeeScope = 0.81f;

    /// <summary>
    /// m_fTop and m_fButtom bound the band used for spawning and wandering. With both defaults at 4
    /// every random y is 4, so the band only has height when these are set in the Inspector.
    /// </summary>
    public float m_fTop = 4f;

    public float m_fButtom = 4f;

    /// <summary>
    /// Seconds the flight to the target takes, whatever the distance.
    /// </summary>
    public  float fTimeFly = 2f;


    void OnEnable()
    {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
        // Each enabled bee adds one to nBeeCount, and DeswapMe takes it back off on collection.
        TheWorld.GetInstance().hero.nBeeCount++;
        GameCoordinate gameCoordinate = TheWorld.GetInstance().gameCoordinate;

     
        // Spawns at a random x across the full playfield width and a random y inside the band,
        // keeping the pooled object's z.
        transform.position = new Vector3(UnityEngine.Random.Range(gameCoordinate.getLeftLimit(), gameCoordinate.getRightLimit()),
        UnityEngine.Random.Range(m_fButtom,m_fTop), transform.position.z);
        StartCoroutine(MoveRandom());
    }

    #region IObserver 成员

    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        if(nEventType == (int)HeroEvent.HeroScoreChange)
        {
            // The squared distance is compared, so 0.81 means a radius of 0.9 units, and no square
            // root is taken.
            if((transform.position - TheWorld.GetInstance().hero.pos).sqrMagnitude < m_fBeeScope)
            {
                // Collection runs 0.1 s later through Invoke; until then the bee is still
                // registered and keeps receiving events.
                Invoke("DeswapMe",0.1f);
            }
        }
    }

    #endregion

    void OnDisable()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }

  

    private void DeswapMe()
    {
        // StopAllCoroutines ends MoveRandom and CancelInvoke drops any pending MoveAgain, so the
        // wander loop cannot restart during the flight to the target.
        StopAllCoroutines();
        CancelInvoke("MoveAgain");
        // Unregistering here, and not only in OnDisable, keeps further score events from
        // triggering collection again while the bee is still active and flying.
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
        TheWorld.GetInstance().hero.nBeeCount--;

        var effect=PoolManager.globalSpawPool.SpawnParticle("x_rbee01");
        effect.transform.position = transform.position;

        effect.gameObject.SetActive(true);
       
        effect.Play();
        StartCoroutine(MoveTarget());
       
        TheWorld.GetInstance().soundMgr.PlayEffect(pDieEffect.pSound,pDieEffect.fVoume);
    }

    IEnumerator MoveTarget()
    {
        GameObject objTarget = GameObject.Find("ButtonBeeXp");
        // vdir is a velocity: the displacement divided by the flight time, so moving by vdir *
        // deltaTime for fTimeFly seconds covers the distance. For example, a target 4 units away
        // with fTimeFly 2 gives 2 units per second.
        Vector3 vdir = (objTarget.transform.position - gameObject.transform.position)/fTimeFly;
        float fTime = 0f;
        // Vector3.Angle is unsigned (0 to 180); the cross product's z gives the side to turn to.
        float f = Vector3.Angle(transform.right, vdir) * Mathf.Sign(Vector3.Cross(transform.right, vdir).z);
        // Turns once so the bee's local right axis, which is the axis it moves along, points at
        // the target.
        transform.Rotate(Vector3.forward, f,Space.Self);
        while (fTime < fTimeFly)
        {
            transform.Translate(vdir * Time.deltaTime,Space.World);
            fTime += Time.deltaTime;
            yield return 0;
        }

        // "IReach" goes to every script on the object found by name; GameObject.Find only returns
        // an active object with that name.
        objTarget.SendMessage("IReach");

        TheWorld.GetInstance().soundMgr.PlayEffect(pAddEffect.pSound, pAddEffect.fVoume);

        PoolManager.globalSpawPool.Despawn(transform);
    }

    // 随意移动
    IEnumerator MoveRandom()
    {
        Vector3 vecPos = transform.position;
        Vector3 vecTarget = Vector3.zero;

        // The playfield splits at left/2, 0 and right/2 into four columns, and the target is drawn
        // from the other side. With limits -3 and 3, x = -2 aims into [0, 3], x = -1 into [1.5,
        // 3], x = 1 into [-3, -1.5] and x = 2 into [-3, 0].
        GameCoordinate gameCoordinate = TheWorld.GetInstance().gameCoordinate;
        // 左侧
        if(vecPos.x < gameCoordinate.getLeftLimit() / 2f)
        {
            vecTarget.x = UnityEngine.Random.Range( 0,gameCoordinate.getRightLimit());
        }
        else if(vecPos.x < 0)
        {
            vecTarget.x = UnityEngine.Random.Range(gameCoordinate.getRightLimit() / 2f, gameCoordinate.getRightLimit());
        }
        else if(vecPos.x < gameCoordinate.getRightLimit() / 2f)
        {
            vecTarget.x = UnityEngine.Random.Range(gameCoordinate.getLeftLimit(), gameCoordinate.getLeftLimit() / 2f);
        }
        else
        {
            vecTarget.x = UnityEngine.Random.Range(gameCoordinate.getLeftLimit(), 0);
        }
        // 高低
        if(vecPos.y < (m_fTop - m_fButtom) * 0.25f + m_fButtom)
        {
            // The band is cut into quarters of height (top - bottom), and the target lies in a
            // different quarter. With bottom 0 and top 4, y = 0.5 picks from [2, 4], y = 1.5 from
            // [3, 4], y = 2.5 from [0, 1] and y = 3.5 from [0, 2].
            vecTarget.y = UnityEngine.Random.Range((m_fTop - m_fButtom) * 0.5f + m_fButtom,m_fTop);
        }
        else if(vecPos.y < (m_fTop - m_fButtom) * 0.5f + m_fButtom)
        {
            vecTarget.y = UnityEngine.Random.Range((m_fTop - m_fButtom) * 0.75f + m_fButtom, m_fTop);
        }
        else if(vecPos.y < (m_fTop - m_fButtom) * 0.75f + m_fButtom)
        {
            vecTarget.y = UnityEngine.Random.Range(m_fButtom, (m_fTop - m_fButtom) * 0.25f + m_fButtom);
        }
        else
        {
            vecTarget.y = UnityEngine.Random.Range(m_fButtom, (m_fTop - m_fButtom) * 0.5f + m_fButtom);
        }

        // The target keeps the bee's z, so the movement stays in its plane.
        vecTarget.z = vecPos.z;
        Vector3 v = vecTarget - transform.position;
        // f is the signed angle in degrees from the heading to the target, positive when turning
        // counter-clockwise about z.
        float f = Vector3.Angle(transform.right, v) * Mathf.Sign(Vector3.Cross(transform.right, v).z);
        // Turns by m_fRotateSpeed degrees per frame while drifting forward at m_fRotateMoveSpeed,
        // so the bee arcs toward the target. The drift moves the bee, so the angle is recomputed
        // each frame, and the loop ends once the remaining angle is no bigger than one step.
        while(Mathf.Abs(f) > m_fRotateSpeed)
        {
            if(f > 0)
            {
                transform.Rotate(Vector3.forward, m_fRotateSpeed,Space.Self);
                transform.Translate(transform.right * m_fRotateMoveSpeed * Time.deltaTime, Space.World);
                yield return 0;
            }
            else
            {
                transform.Rotate(Vector3.forward, -m_fRotateSpeed,Space.Self);
                transform.Translate(transform.right * m_fRotateMoveSpeed * Time.deltaTime, Space.World);
                yield return 0;
            }

            v = vecTarget - transform.position;
            f = Vector3.Angle(transform.right, v) * Mathf.Sign(Vector3.Cross(transform.right, v).z);
        }

        // Applies the remaining angle so the heading points straight at the target.
        transform.Rotate(Vector3.forward, f,Space.Self);

        Vector3 vecDir = v.normalized;
    
        // Unity's Vector3 equality is approximate, so the bee keeps moving while the direction to
        // the target is unchanged. Once it passes the target, the direction flips and the loop
        // ends.
        while ((vecTarget - transform.position).normalized == vecDir)
        {
            transform.Translate(transform.right * m_fMoveSpeed * Time.deltaTime, Space.World);
            yield return 0;
        }

        // Waits 0.8 s before picking the next target.
        Invoke("MoveAgain", 0.8f);
    }

    private void MoveAgain()
    {
        // The bee may have been despawned during the wait, and Unity cannot start a coroutine on
        // an inactive object.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(MoveRandom());
        }
    }

}
