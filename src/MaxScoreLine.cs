/*
 * Plays an animation when a HeroRevive notification carries a positive int. It registers in Start
 * and unregisters in OnDestroy, and the cast requires an int payload.
 */
using UnityEngine;

// fail-min bounty line 
public class MaxScoreLine : MonoBehaviour,IObserver {
    public Animation pAnimation;
	void Start () {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);  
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
                if ((int) objValue > 0)
                    pAnimation.Play();
                break;
        }
    }
}
