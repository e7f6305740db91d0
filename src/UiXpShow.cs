/*
 * A three-step Xp gauge drawn as pSprite's fill, which registers as an observer while enabled. A
 * notification with a count of 0 empties the gauge and plays the delete effects. IReach starts
 * filling toward nXpCount / 3 with add or full effects. Update keeps the full loop effect playing
 * only while the count is 3 and the status is Normal, and advances the fill at fSpeed per second
 * until it reaches the target.
 */
using UnityEngine;

public class UiXpShow : MonoBehaviour , IObserver{

	public UISprite pSprite;

	private bool bProcess;


	private float fFillAmount;

	public float fSpeed = 1;

	public ParticleSystem psFull;
	public ParticleSystem psFullLoop;
	public ParticleSystem psAdd;
	public ParticleSystem psDel;
	public ParticleSystem psFullAdd;

	public SoundVolumeInfo pSoundAdd;
	public SoundVolumeInfo pSoundFull;
	public SoundVolumeInfo pSoundDel;

	void OnDisable()
	{
		TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
	}

	void OnEnable()
	{
		TheWorld.GetInstance().notifyCenter.RegistObserver(this);

		// Enabling uses up one bought item to start the gauge full at 3. Otherwise the count and
		// the fill reset to 0.
		if(TheWorld.GetInstance().hero.nXpItemCount > 0)
		{
			TheWorld.GetInstance().hero.nXpItemCount --;
			TheWorld.GetInstance().hero.nXpCount = 3;
			pSprite.fillAmount = TheWorld.GetInstance().hero.nXpCount / 3.0f;
			fFillAmount = pSprite.fillAmount;
		}
		else
		{
			TheWorld.GetInstance().hero.nXpCount = 0;
			pSprite.fillAmount = 0;
			fFillAmount = 0;
		}

	}

	public void OnNotify(Observable obj , int nEventType , object objValue)
	{
		if(nEventType == (int)HeroEvent.HeroXpCountChange){
			// Only a value of 0 is handled here, and objValue must unbox to an int.
			if((int)objValue == 0)
			{
				pSprite.fillAmount = 0;
				fFillAmount = 0;
				bProcess = false;
				animation.Play();

				psDel.Play();
				TheWorld.GetInstance().soundMgr.PlayEffect(pSoundDel.pSound , pSoundDel.fVoume);
			}
		}
		
	}

	void Update () {

		if(TheWorld.GetInstance().hero.nXpCount == 3 && 
		   !psFullLoop.isPlaying)
		{
			if(TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.Normal)
			{
				psFullLoop.Play();
			}
		}
		if(psFullLoop.isPlaying)
		{		
			if(TheWorld.GetInstance().hero.nXpCount != 3 || 
			   (TheWorld.GetInstance().hero.nStatus != Hero.GamePlayStaus.Normal))
			{
				psFullLoop.Stop();
			}
				
		}

		if(!bProcess)
		{
			return ;
		}

		float fTargetFill = TheWorld.GetInstance().hero.nXpCount / 3.0f;

		// The fill only ever grows; a target below the current fill is reached at once by the
		// clamp below.
		if(fFillAmount < fTargetFill)
		{
			fFillAmount += fSpeed * Time.deltaTime;
		}
		
		if(fFillAmount >= fTargetFill)
		{
			fFillAmount = fTargetFill;
			bProcess = false;
		}

		pSprite.fillAmount = fFillAmount;
	}

	void IReach()
	{
		// If the count is ahead of the fill, for example count 2 against a fill of 1/3, an
		// animated fill starts. Otherwise only the full effect plays, and only when the count is
		// 3.
		if(TheWorld.GetInstance().hero.nXpCount / 3.0f > fFillAmount)
		{
			bProcess = true;
			animation.Play();

			psAdd.Play();
			if(TheWorld.GetInstance().hero.nXpCount == 3)
			{
				psFull.Play();
				TheWorld.GetInstance().soundMgr.PlayEffect(pSoundFull.pSound , pSoundFull.fVoume);
			}
			else
			{
				TheWorld.GetInstance().soundMgr.PlayEffect(pSoundAdd.pSound , pSoundAdd.fVoume);
			}
		}
		else
		{
			if(TheWorld.GetInstance().hero.nXpCount == 3)
			{
				psFullAdd.Play();
				TheWorld.GetInstance().soundMgr.PlayEffect(pSoundFull.pSound , pSoundFull.fVoume);
			}

		}
	}
}
