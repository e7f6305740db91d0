/*
 * Shows the hero's lives. Start turns stored life items into this round's lives, or zero if there
 * are none. Each HeroLifeChange notification updates the head sprite and the count and plays gain
 * or loss effects. A loss that takes the count below zero lowers the background music pitch frame
 * by frame instead.
 */
using UnityEngine;
using System.Collections;

public class UiLife : MonoBehaviour,IObserver {

    public UISprite pSpriteLife;
    public ParticleSystem ps;
    public ParticleSystem ps1;
    public ParticleSystem psDelife;

    public SoundVolumeInfo pSoundAdd;

    public UILabel pLableLife;
    bool bProcess = false;

    public Animation pAnim;
    void Start () {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
        if (TheWorld.GetInstance().hero.nLifeItemCount > 0)
        {
            TheWorld.GetInstance().hero.nLife = TheWorld.GetInstance().hero.nLifeItemCount;
            TheWorld.GetInstance().hero.nLifeItemCount = 0;
            // head02 marks at least one spare life; head01 marks none.
            pSpriteLife.spriteName = "head02";
        }
        else
        {
            TheWorld.GetInstance().hero.nLife = 0;
            pSpriteLife.spriteName = "head01";
        }
        bProcess = true;

        // The number is shown only above 1; a single life is shown by the sprite alone.
        if (TheWorld.GetInstance().hero.nLife > 1)
            pLableLife.text = TheWorld.GetInstance().hero.nLife.ToString();
        else
            pLableLife.text = string.Empty;
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);    
    }

    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        // Ignores notifications until Start has set up the lives.
        if (!bProcess)
            return;
        if (nEventType == (int)HeroEvent.HeroLifeChange)
        {
            int nLife = TheWorld.GetInstance().hero.nLife;
            if (nLife > 0)
                pSpriteLife.spriteName = "head02";
            else
                pSpriteLife.spriteName = "head01";

            pAnim.Play();
            // true means a life was lost, false means one was gained.
            if ((bool)objValue)
            {
                // A count below zero is the final loss, so the music slows instead of the usual
                // effect playing.
                if (nLife >= 0)
                    psDelife.Play();
                else
                    StartCoroutine(PlayEndSound());
            }
            else
            {
                ps.Play();
                ps1.Play();
                TheWorld.GetInstance().soundMgr.PlayEffect(pSoundAdd.pSound, pSoundAdd.fVoume);
            }

            if (nLife > 1)
                pLableLife.text = TheWorld.GetInstance().hero.nLife.ToString();
            else
                pLableLife.text = string.Empty;
        }
    }

    IEnumerator PlayEndSound()
    {
        // Pitch drops 0.015 per frame: starting from 1.0 that takes about 66 frames, roughly 1.1 s
        // at 60 fps. The last value set is the smallest positive step, not zero.
        float fDelSpeed = 0.015f;
        float fPitch = TheWorld.GetInstance().soundMgr.GetBackPitch() - fDelSpeed;
        while (fPitch > 0.0f)
        {
            TheWorld.GetInstance().soundMgr.SetBackPitch(fPitch);
            fPitch -= fDelSpeed;
            yield return 0;
        }
    }
}
