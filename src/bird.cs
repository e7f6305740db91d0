/*
 * Drives the boss bird. A birdstatus state object gets Process each unpaused frame and OnEvent
 * calls, which OnNotify maps from notifyCenter events. PlayBack starts each sung phrase: it picks
 * the clip-list index that mouthsing reads, plays a background clip chosen by adjustSound, and
 * restarts the sing, wing and eye animations at a speed tied to the boss's move speed through the
 * pSpeedList tiers. pBackSoundInfo.bSecond flips every phrase and selects the 1 or 2 variant of
 * clips and animation names.
 */
using UnityEngine;

/// <summary>
/// One speed tier: the boss move speed that reaches it, the sing speed it sets, and the index of
/// the pBackSoundInfo clip list it uses.
/// </summary>
[System.Serializable]
public class Move_SingSpeedInfo{
	public float fMoveSpeed;
	public float fSingSpeed;
	public int nBackIndex;
}

public class bird : MonoBehaviour, IObserver {
	public Animation pBodyAnim;
	public Animation pEyeAnim;
	public Animation pMouthAnim;
	public Animation pWinAnim;
	public BossHited pBossHit;
	public SoundVolumeInfo[] pHitSound;
	public SoundVolumeInfo[] pSmileSound;
	public SoundVolumeInfo[] pSmileShortSound;
	public SoundVolumeInfo[] pAngrySound;
	public SoundVolumeInfo[] pGFlySound;
	private string strAnimName = string.Empty;
	private birdstatus m_bs;
	public MegaMorph eyeLook;
	public MegaMorphAnim eyeLookAnim;
	public backsound pBackSoundInfo;
	public Move_SingSpeedInfo[] pSpeedList;

	public Animation pSingAnim;

	[HideInInspector]
	public bool bWin = false;

	[HideInInspector]
	public int nSingleIndex = 0;

	[HideInInspector]
	public float fSingVolume = 1f;

	private int m_nHitCount = 0;
	private int m_nTopSpeedIndex = 1;

	void Start(){
		// fSingVolume keeps the configured volume so that states can mute pBirdSing and later
		// restore it.
		TheWorld.GetInstance().soundMgr.m_pBirdSing = pBirdSing;
		fSingVolume = pBirdSing.volume;
		TheWorld.GetInstance().soundMgr.PlayBackGround(pBackSoundInfo.pWallpaper, true);
	}
	
	public float PlayAnim(string strName,bool bContinue){
		// Continuing resumes body and eyes at the sing animation's current time and returns the
		// remaining phrase time times m_fSingSpeed. Otherwise the clip starts on body, eyes and
		// mouth, and the body clip's length is returned; states add that length to Time.time as
		// their end time.
		if(bContinue){
			pBodyAnim[strName].time = pSingAnim[strAnimSing].time;
			string strAnim = getSingString();
			pEyeAnim[strAnim].time = pSingAnim[strAnimSing].time;
			pEyeAnim[strAnim].speed = m_fSingSpeed;
			pEyeAnim.Play(strAnim);

			pBodyAnim.Play(strName);
			strAnimName = strName;
			return (pSingAnim[strAnimSing].length - pSingAnim[strAnimSing].time) * m_fSingSpeed;
		}else{
			pBodyAnim.Play(strName);
			pEyeAnim.Play(strName);
			pMouthAnim.Play(strName);
			strAnimName = strName;
			return pBodyAnim[strName].length;
		}
	}

	public void SwitchStatus(birdstatus bs){
		m_bs = bs;
		m_bs.OnEnter();
	}
	
	void OnDisable(){
		TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
	}
	
	void OnEnable(){
		TheWorld.GetInstance().notifyCenter.RegistObserver(this);
		SwitchStatus(new birdStandby(this));
	}

	public string getSingString(){
		// A hit count of 4 selects unhappy, 2 or more selects sing, and anything else selects fly.
		// The suffix is 1 when bSecond is set, so 3 hits with bSecond false gives sing02.
		if(m_nHitCount == 4){
			return "unhappy0" + (pBackSoundInfo.bSecond ? "1" : "2");
		}else if(m_nHitCount >= 2){
			return "sing0" + (pBackSoundInfo.bSecond ? "1" : "2");
		}else{
			return "fly0" + (pBackSoundInfo.bSecond ? "1" : "2");
		}
	}

	public float fAngrySpeed = 5f;
	public float fAngryPitch = 1.1f;

	public AudioClip[] adjustSound(bool bBreakTop){
		AudioClip[] pClipList = pBackSoundInfo.pClipSingList[0].pClipSingList;
		float fSpeed = pBossHit.pMoveLogic.getSpeed();
		float fBeginSpeed = 1f;
		float fEndSpeed = fBeginSpeed;
		float fSingDis = 0;

		if(bBreakTop){
			Move_SingSpeedInfo speedInfo;
			// Takes each reached tier that has a next one and stops at the first tier that fails,
			// remembering its index for later calls without bBreakTop.
			for(int i = 0; i < pSpeedList.Length; i ++){
				speedInfo = pSpeedList[i];
				// The last tier only bounds the one below it: a speed past it keeps rising from that one.
				if(fSpeed >= speedInfo.fMoveSpeed && i + 1 < pSpeedList.Length){
					m_fSingSpeed = speedInfo.fSingSpeed;
					pClipList = pBackSoundInfo.pClipSingList[speedInfo.nBackIndex].pClipSingList;
					fBeginSpeed = speedInfo.fMoveSpeed;
					fEndSpeed = pSpeedList[i + 1].fMoveSpeed;
					fSingDis = pSpeedList[i + 1].fSingSpeed - m_fSingSpeed;
				}else{
					m_nTopSpeedIndex = i;
					break;
				}
			}
		}else{
			Move_SingSpeedInfo toSpeedInfo = pSpeedList[m_nTopSpeedIndex - 1];
			m_fSingSpeed = toSpeedInfo.fSingSpeed;
			pClipList = pBackSoundInfo.pClipSingList[toSpeedInfo.nBackIndex].pClipSingList;
			fBeginSpeed = toSpeedInfo.fMoveSpeed;
			fEndSpeed = pSpeedList[m_nTopSpeedIndex].fMoveSpeed;
			fSingDis = pSpeedList[m_nTopSpeedIndex].fSingSpeed - m_fSingSpeed;
		}
		
		// Interpolates within the tier. With tiers at speeds 2 and 4 and sing speeds 1.0 and 1.2,
		// a speed of 3 gives an offset of 0.1, a sing speed of 1.1 and a pitch rate of 1.1.
		float fOffsetPitch = ((fSpeed - fBeginSpeed)/(fEndSpeed - fBeginSpeed)) * fSingDis;
		float fPitchRate = (m_fSingSpeed + fOffsetPitch) / m_fSingSpeed;
		m_fSingSpeed = m_fSingSpeed + fOffsetPitch;
		if(TheWorld.GetInstance().hero.nLife >= 0){
			TheWorld.GetInstance().soundMgr.SetBackPitch(fPitchRate);
		}

		pSingAnim["fly01"].speed = m_fSingSpeed;
		pSingAnim["fly02"].speed = m_fSingSpeed;

		// Indices from (nMouseSingLeng - 1) * 2 upward are the angry phrase, which PlayBack picks
		// at fAngrySpeed or faster; its pitch stays fixed.
		if(nSingleIndex >= ((nMouseSingLeng - 1) * 2)){
			audio.pitch = fAngryPitch;
		}else{
			audio.pitch = m_fSingSpeed;
		}
	
		return pClipList;
	}

	[HideInInspector]
	public string strAnimSing = "fly01";

	public int nMouseSingLeng = 3;
	public void PlayBack(){
		float fSpeed = pBossHit.pMoveLogic.getSpeed();
		// A phrase's first half takes an even index: the angry one, or else a random lower even
		// one (0 or 2 with the default of 3). Its second half takes the odd index after it.
		if(fSpeed >= fAngrySpeed){
			if(pBackSoundInfo.bSecond){
				nSingleIndex ++;
			}else{
				nSingleIndex = (nMouseSingLeng - 1) * 2;
			}
		}else{
			if(pBackSoundInfo.bSecond){
				nSingleIndex ++;
			}else{
				nSingleIndex = Random.Range(0, nMouseSingLeng - 1) * 2;
			}
		}

		// The clip is chosen by bSecond before it flips, while the animation names below use the
		// flipped value.
		TheWorld.GetInstance().soundMgr.PlayBackGround(adjustSound(true)[pBackSoundInfo.bSecond ? 1 : 0], false);

		pBackSoundInfo.bSecond = !pBackSoundInfo.bSecond;
		m_nHitCount = TheWorld.GetInstance().hero.nHitCount;
		pBodyAnim["fly01"].speed = m_fSingSpeed;
		pWinAnim["fly01"].speed = m_fSingSpeed;
		pWinAnim["fly02"].speed = m_fSingSpeed;
		pSingAnim.Stop();
		pSingAnim.Play("fly01");
		strAnimSing = "fly01";
		string strAnim = getSingString();

		pMouthAnim[strAnim].speed = m_fSingSpeed;

		pMouthAnim[strAnim].time = 0f;
		pEyeAnim[strAnim].speed = m_fSingSpeed;
		pEyeAnim[strAnim].time = 0f;
		pEyeAnim.Play(strAnim);
	}
	
	private void ProcessEyeLogic(){
		// Without a bullet the eye-look animation plays again. With a bullet, the animation is
		// turned off and every morph channel is zeroed once before the bullet's direction takes
		// over.
		if(eyeLookAnim.enabled == false &&
		   TheWorld.GetInstance().hero.pBullet == null){
			eyeLookAnim.enabled = true;
		}
		
		if(TheWorld.GetInstance().hero.pBullet != null){
			if(eyeLookAnim.enabled){
				eyeLookAnim.enabled = false;
				for(int i = 0; i < eyeLook.NumChannels(); i ++){
					eyeLook.SetPercent(i, 0);
				}
			}

			Vector3 vecDir = TheWorld.GetInstance().hero.pBullet.transform.position - transform.position;
			vecDir.z = 0f;
			vecDir = vecDir.normalized;
			// Scaled to 0–100 percent per axis: a bullet up and to the right at 45 degrees puts
			// about 71 on channels 5 and 4 and zero on 7 and 6.
			vecDir *= 100f;
			if(vecDir.x > 0){
				eyeLook.SetPercent(5, vecDir.x);
				eyeLook.SetPercent(7, 0);
			}else{
				eyeLook.SetPercent(5, 0);
				eyeLook.SetPercent(7, -vecDir.x);
			}
			
			if(vecDir.y > 0){
				eyeLook.SetPercent(4, vecDir.y);
				eyeLook.SetPercent(6, 0);
			}else{
				eyeLook.SetPercent(4, 0);
				eyeLook.SetPercent(6, -vecDir.y);
			}
		}
	}

	public  AudioSource pBirdSing;

	private float m_fSingSpeed = 1.05f;

	// Update is called once per frame
	private bool bPause = false;
	private bool bDie = false;
	void Update () {
		// Stops the sing animation once when the game ends; the state and eyes keep updating.
		if(TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.GameEnd){
			if(bDie == false){
				bDie = true;
				pSingAnim.Stop();
			}
		}else{
			// On the first paused frame every animation speed is set to 0 and the background sound
			// is paused. During the sing phrase (fly01), mouth and eyes use the getSingString
			// clip. Returning here skips the state and eye updates while paused.
			if(TheWorld.GetInstance().hero.Pause){
				if(bPause == false){
					string strAnim = getSingString();
					if(strAnimName == "fly01"){
						pMouthAnim[strAnim].speed = 0f;
						pEyeAnim[strAnim].speed = 0f;
					}else{
						pMouthAnim[strAnimName].speed = 0f;
						pEyeAnim[strAnimName].speed = 0f;
					}
					pBodyAnim[strAnimName].speed = 0f;
					pWinAnim["fly01"].speed = 0f;
					pWinAnim["fly02"].speed = 0f;
					pSingAnim["fly01"].speed = 0f;
					pSingAnim["fly02"].speed = 0f;
					TheWorld.GetInstance().soundMgr.PauseBackGround();
				}
				bPause = true;
				return;
			}else{
				if(bPause){
					float fSpeed = 1f;
					string strAnim = getSingString();
					if(strAnimName == "fly01"){
						fSpeed = m_fSingSpeed;
						pEyeAnim[strAnim].speed = fSpeed;
						pMouthAnim[strAnim].speed = fSpeed;
					}else{
						pEyeAnim[strAnimName].speed = fSpeed;
						pMouthAnim[strAnimName].speed = fSpeed;
					}
					pBodyAnim[strAnimName].speed = fSpeed;
					pWinAnim["fly01"].speed = fSpeed;
					pWinAnim["fly02"].speed = fSpeed;
					pSingAnim["fly01"].speed = fSpeed;
					pSingAnim["fly02"].speed = fSpeed;
					TheWorld.GetInstance().soundMgr.ResumeBackGround();
				}
				bPause = false;
			}
		}
		m_bs.Process();
		ProcessEyeLogic();
	}
	
	public void bHit(){
		m_bs.OnEvent(EM_birdEvent.behit);
	}
	
	public void OnNotify(Observable obj, int nEventType, object objValue){
		if(nEventType == (int)NOTIFY_EVENT.GAME_START){
			m_bs.OnEvent(EM_birdEvent.gofly);
			return;
		}
		if(nEventType == (int)NOTIFY_EVENT.BULLET_ESCAPE){
			m_bs.OnEvent(EM_birdEvent.bemiss);
			return;
		}
		
		if(nEventType == (int)NOTIFY_EVENT.HERO_DIE){
			// Only a true HERO_DIE value with lives left counts as a miss.
			if((bool)objValue){
				if(TheWorld.GetInstance().hero.nLife >= 0){
					m_bs.OnEvent(EM_birdEvent.bemiss);
				}
			}
			return;
		}

		if(nEventType == (int)NOTIFY_EVENT.BIRD_FLAP){
			if((bool)objValue){
				pWinAnim.Play("fly01");
			}else{
				pWinAnim.Play("fly02");
			}
		}
		return;
	}
}
