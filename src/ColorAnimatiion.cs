/*
 * Cycles the shared material colour through listColor, but only while a time budget fed by score
 * notifications lasts. The starting colour index is kept on the hero. A random index is chosen
 * only when the stored one is negative, so later instances reuse it. The object registers for
 * notifications while enabled.
 */
using UnityEngine;
// for item bg
public class ColorAnimatiion : MonoBehaviour,IObserver {

    int nCurrentIndex;


    public Color[] listColor;
    float fCurrent;
	// Use this for initialization
	void Start () {
        if ( listColor.Length < 1 )
        {
            return;
        }

        // sharedMaterial is changed, so every renderer using this material changes colour too.
        renderer.sharedMaterial.SetColor("_Color" ,listColor[0]);

        nCurrentIndex = 0;
        fCurrent = 0;
        
        if( TheWorld.GetInstance().hero.nColorIndex < 0 )
            TheWorld.GetInstance().hero.nColorIndex = Random.Range(0,listColor.Length);

        nCurrentIndex = TheWorld.GetInstance().hero.nColorIndex;
        
        renderer.sharedMaterial.SetColor("_Color", listColor[nCurrentIndex]);
        
        fCumulate = 0;
    }

    public float fSpeed = 0.1f;
	// Update is called once per frame
	void Update () {

        if(fCumulate > 0 && listColor.Length > 1)
        {
            fCurrent += Time.deltaTime*fSpeed;
            // When the blend passes 1, one step is subtracted and the pair advances, wrapping to
            // index 0 after the last colour.
            if (fCurrent > 1)
            {
                fCurrent --;
                nCurrentIndex = ( nCurrentIndex+1)% listColor.Length;
            }

            int nextIndex = ( nCurrentIndex+1) % listColor.Length;
            renderer.sharedMaterial.SetColor("_Color", Color.Lerp(listColor[nCurrentIndex], listColor[nextIndex], fCurrent));
            fCumulate -= Time.deltaTime * fSpeed;
        }
	}

    void OnDisable()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }
    void OnEnable()
    {
        fCumulate = 0;
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }

    float fCumulate;
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.BaseScoreChanged:
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
                // The budget gains fSpeed × points / fScorePerSec and drains at fSpeed per second,
                // so it runs for points / fScorePerSec seconds. For example, 30 points at 10 per
                // second give 3 seconds of cycling.
                fCumulate += fSpeed * (int)objValue / TheWorld.GetInstance().hero.fScorePerSec;
                break;
        }
    }
}
