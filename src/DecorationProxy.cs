/*
 * Positions a decoration relative to the main camera when it starts, then detaches it so it no
 * longer follows the camera. It spins every unpaused frame. Free movers drift continuously. Other
 * decorations move only while a time budget from score notifications lasts.
 */
using UnityEngine;

// move and rotate
public class DecorationProxy : MonoBehaviour ,IObserver{
    public float fGenPosX;
    public float fGenPosY;
    public float fGenRandomX;
    public float fGenRandomY;

    public float fSpeedX;
    public float fSpeedY;

    public bool bFreeMove;

    public float fPinSpeed;

	// Use this for initialization
	void Start () {

        if ( !bFreeMove )
        {
            TheWorld.GetInstance().notifyCenter.RegistObserver(this);    
        }
        

        // The object is parented to the camera only long enough to set a camera-local position;
        // unparenting afterwards leaves it at that world position.
        GameObject obj = GameObject.Find("Main Camera");
        transform.parent = obj.transform;
        Vector3 vPos = Vector3.zero;
        vPos.x = this.fGenPosX + Random.Range(-fGenRandomX, fGenRandomX);
        vPos.y = this.fGenPosY + Random.Range(-fGenRandomY, fGenRandomY);
        // The horizontal speed is flipped to point toward x = 0, so decorations on the right move
        // left and those on the left move right.
        if( vPos.x > 0 )
        {
            fSpeedX = -1.0f* Mathf.Abs(fSpeedX);
        }
        else
        {
            fSpeedX = Mathf.Abs(fSpeedX);
        }

        transform.localPosition = vPos;
        transform.parent = null;
	}

    void OnDestroy()
    {
        if ( !bFreeMove )
        {
            TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
        }
    }

    float m_fCumulate;
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
                // Each notification adds points / fScorePerSec seconds of movement. For example,
                // 20 points at 10 per second give 2 seconds.
                m_fCumulate += (int)objValue / TheWorld.GetInstance().hero.fScorePerSec;
                break;
        }
    }


	// Update is called once per frame
	void Update () {
        if ( TheWorld.GetInstance().hero.Pause )
        {
            return;
        }
        transform.Rotate( 0,0,Time.deltaTime * fPinSpeed );
        if ( !bFreeMove)
        {
            
            if (m_fCumulate > 0)
            {
                transform.Translate( fSpeedX * Time.deltaTime,fSpeedY * Time.deltaTime,0,Space.World);
                m_fCumulate -= Time.deltaTime;
            }
        }
        else
        {
            transform.Translate( fSpeedX * Time.deltaTime,fSpeedY * Time.deltaTime,0,Space.World);
        }
	}
}
