/*
 * Handles the messages LineFail sends to the life line on the same object. Running out of movement
 * below the real bottom notifies LifeLineRunEnd. LineHide hides the particles and label, and
 * LineSetPos shows them again with the next-life score.
 */
using UnityEngine;

// bomb line's logic
public class LifeLineLogic : MonoBehaviour {
    public UiShowIconNum pLable;
    
    public ParticleSystem ps;
    
    void LineRunEnd()
    {
        if( transform.position.y < TheWorld.GetInstance().gameCoordinate.getButtomReal() )
        {
            TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.LifeLineRunEnd, 0);
        }
    }

    bool bHide;
    void LineHide()
    {
        ps.gameObject.SetActive(false);
        pLable.gameObject.SetActive(false);
        bHide = true;
    }
    void LineSetPos()
    {
        ps.gameObject.SetActive(true);
        pLable.gameObject.SetActive(true);
        bHide = false;
        pLable.SetNum(TheWorld.GetInstance().hero.nNextLifeScore);
    }
	// Use this for initialization
	void Start () {
        Vector3 vPos = transform.position;
        // Only x is changed, which pins the line to the right limit.
        vPos.x = TheWorld.GetInstance().gameCoordinate.getRightLimit();
        
	    transform.position = vPos;
	}

    void Update()
    {
        // The label is hidden while paused. Afterwards it is shown again unless the line has been
        // hidden by LineHide.
        if ( TheWorld.GetInstance().hero.Pause )
        {
            pLable.gameObject.SetActive(false);
            return;
        }

        if (!bHide)
        {
            pLable.gameObject.SetActive(true);
        }
    }

}
