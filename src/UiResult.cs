/*
 * Shows the end-of-round result. showScore fills the hit and total labels, schedules the roll, a
 * sound and a particle effect with Invoke, and saves any new best. After fStartRollTime,
 * showScoreX shows the banner and rolls the hit label down to 0. It also rolls the total up to the
 * hero score plus the hit score and starts a sound, which Update stops once the total label
 * finishes.
 */
using UnityEngine;

public class UiResult : MonoBehaviour {

	public UiShowIconNum pLable;
	public UiShowIconNum pLableHit;

	private int nScoreDiff;

	public UiShop pShop;

	public SoundVolumeInfo pShowSound;
	public SoundVolumeInfo pShowSoundEx;

	private AudioSource pSoundEx;

	public float fTime = 2.0f;

	public float fShowSoundTime = 1.0f;

	public ParticleSystem ps;

	public float fMinSpeed = 4;

	public float fStartRollTime = 2.2f;

	public float fPlayEffectTime = 1.0f;

	public UISprite pSprite;

	void Update()
	{
		if (pSoundEx != null && pSoundEx.isPlaying && pLable.IsFinish())
		{
			pSoundEx.Stop();
		}
	}

	void Start () {

	
	}

	public void showScore(int nScore)
	{
		nScoreDiff = nScore;

		pLableHit.SetNum(nScore);
		pLable.SetNum(TheWorld.GetInstance().hero.nScore);

		// The roll speed is nScore / fTime, but never below fMinSpeed: 20 points over 2 s gives 10
		// per second, while 6 points gives 4.
		float fSpeed = fMinSpeed;
		if(fSpeed < nScore / fTime)
		{
			fSpeed = nScore / fTime;
		}
		pLableHit.fSpeed = fSpeed;
		pLable.fSpeed = fSpeed;
		pShop.showScore();
		Invoke("showScoreX", fStartRollTime);
		Invoke("playSound", fShowSoundTime);
		animation.Play();
		Invoke("playEffect" , fPlayEffectTime);

		{
			int nBest = PlayerPrefs.GetInt("Best");
			// The best is compared against the hero score plus the hit score, the same sum that
			// showScoreX later rolls the total label to.
			if (TheWorld.GetInstance().hero.nScore + nScore > nBest)
			{
				PlayerPrefs.SetInt("Best", TheWorld.GetInstance().hero.nScore + nScore);

				TheWorld.GetInstance().gameCenter.ReportScore(TheWorld.GetInstance().hero.nScore + nScore);

				pSprite.spriteName = "newsocer";
			}
			else
			{
				pSprite.spriteName = "socer";
			}
		}
	}

	void playEffect()
	{
		ps.Play();
	}

	void playSound()
	{
		TheWorld.GetInstance().soundMgr.PlayEffect(pShowSound.pSound, pShowSound.fVoume);
	}

	void showScoreX()
	{
		TheWorld.GetInstance().admob.ShowBanner();

		pLableHit.SetNumEx(0);
		pLable.SetNumEx(TheWorld.GetInstance().hero.nScore + nScoreDiff);
		nScoreDiff = 0;


		pSoundEx = TheWorld.GetInstance().soundMgr.PlayEffect(pShowSoundEx.pSound, pShowSoundEx.fVoume);
	}
}
