/*
 * Flies a pooled effect toward the object named TargetName over fTimeFly seconds, starting after
 * fDelay, with a sideways drift that decays. Near the end it stops its particles, sends IReach to
 * the target, and returns to the pool one second later.
 */
using UnityEngine;
using PathologicalGames;

// for feather up
public class FlyToTarget : MonoBehaviour {
    GameObject objTarget;
    public string TargetName;
    public float fTimeFly = 2.0f;

    public float fxOff = 0.1f;
    float fxOffSet;
    float fxDel;
    Vector3 vdir;
    float fTime;


    public float fDelay = 0.2f;
    bool bStart;
    void Awake()
    {
        // The set offset, for each reuse from the pool; fxOff decays during a flight.
        fxOffSet = fxOff;
    }

	void OnEnable () {
        fxOff = fxOffSet;
        objTarget = GameObject.Find(TargetName);
        // The per-second velocity covers the whole distance in fTimeFly.
        vdir = (objTarget.transform.position - gameObject.transform.position) / fTimeFly;
        fTime = 0;
        // The drift is signed toward x = 0, like the starting side.
        if (transform.position.x > 0 && fxOff > 0)
        {
            fxOff *= -1;
        }
        if( transform.position.x < 0 && fxOff < 0)
        {
            fxOff *= -1;
        }
        // The drift falls by fxDel per second, so it crosses zero at mid-flight and then reverses.
        // For example, 0.1 over a flight of 2 falls at 0.1 per second, reaching 0 at 1 s and −0.1
        // at 2 s.
        fxDel = fxOff / ( fTimeFly / 2);
        bStart = false;
        Invoke("begin", fDelay);
    }

    public ParticleSystem ps;
    void begin()
    {
        bStart = true;
        if (ps != null)
        {
            ps.Play();
        }
    }

    void end()
    {
        PoolManager.globalSpawPool.Despawn(transform);
    }

    void Update()
    {
        if(!bStart)
        {
            return;
        }
        // The flight ends 0.2 s early. The one-second wait lets the trail fade before despawning.
        if(fTime > fTimeFly - 0.2f ) 
        {
            if (ps != null)
            {
                ps.Stop();
            }
            objTarget.SendMessage("IReach");
            bStart = false;
            Invoke("end", 1);
        } 
        else
        {
            transform.Translate(vdir * Time.deltaTime + new Vector3(fxOff, 0, 0));
            fTime += Time.deltaTime;
            fxOff -= fxDel * Time.deltaTime;
        }
    }
}
