/*
 * Shows the feather count. Start seeds a local total from the hero, and each HeroFeatherChanged
 * notification adds its int delta to that total and redraws it, playing a sound only for gains.
 * OnDestroy undoes the registration made in Start.
 */
using UnityEngine;

public class UiFeather : MonoBehaviour, IObserver {
    public UiShowIconNum pLable;
    public SoundVolumeInfo pClipSound;
    int m_nFeather;
    // Use this for initialization
	void Start () {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
        m_nFeather = TheWorld.GetInstance().hero.nFeatherCount;
        pLable.SetNum(TheWorld.GetInstance().hero.nFeatherCount);
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }

    public void OnNotify(Observable obj, int nEventType, object objValue) { 
        if (nEventType == (int)NotifyCenter.EventDefine.HeroFeatherChanged) {
            // objValue is a delta, not the new total; the hero value is not read again.
            m_nFeather = m_nFeather + (int)objValue;
            pLable.SetNum(m_nFeather);

            if ((int)objValue > 0)
                TheWorld.GetInstance().soundMgr.PlayEffect(pClipSound.pSound, pClipSound.fVoume);
        }
    }
}
