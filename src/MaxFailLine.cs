/*
 * Keeps the best-score line pinned to the right limit with a label showing the best score. The
 * line reacts to LineFail's messages: LineHide hides it, and LineRunEnd destroys it once it is
 * below the real bottom.
 */
using UnityEngine;
// max-fail line ,when above fail ,run ,over buttom ,delete self
public class MaxFailLine : MonoBehaviour {
    public ParticleSystem ps;
    public UiShowIconNum pLable;

    void LineRunEnd()
    {
        if( transform.position.y < TheWorld.GetInstance().gameCoordinate.getButtomReal() )
        {
            Destroy(gameObject);
        }
    }

    bool bHide;
    void LineHide()
    {
        ps.gameObject.SetActive(false);
        pLable.gameObject.SetActive(false);
        bHide = true;
    }

	// Update is called once per frame
	void Update () {
        // The label hides while paused and reappears unless LineHide has run.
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

    void Start()
    {
        Vector3 vPos = transform.position;
        vPos.x = TheWorld.GetInstance().gameCoordinate.getRightLimit();

        transform.position = vPos;
        pLable.SetNum(TheWorld.GetInstance().hero.nBest);

        

    }
}
