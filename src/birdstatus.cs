/*
 * Bird behaviour is split into states. Each birdstatus gets OnEnter when bird.SwitchStatus
 * installs it, Process each unpaused frame and OnEvent for bird events; the base versions do
 * nothing. Timed states store Time.time plus the played clip's length and move on once it passes.
 * Standby loops idle clips until gofly, and GoFly leads into Fly, which answers a hit or a miss.
 * The hit, laugh and angry reactions return to Fly.
 */
using UnityEngine;
using System;

[Serializable]
public class ClipList{
	public AudioClip[] pClipSingList;
}

[Serializable]
public class backsound{
	public AudioClip pWallpaper;
	public ClipList[] pClipSingList;

	[HideInInspector]
	public bool bSecond = false;
}

public class birdstatus {
	protected bird pOwner;
	public birdstatus(bird p){
		pOwner = p;
	}

	public virtual void OnEnter(){
	}

	public virtual void Process(){
	}

	public virtual void OnEvent(EM_birdEvent even){
	}
}

public class birdhited : birdstatus {
	private float fNextTime = 0f;
	
	public birdhited(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		// Random.Range(0, 3) gives 0–2, so hit01 to hit03 play. The first hit at a score of 6000
		// or more plays die01 instead and sets bWin, so that happens only once.
		string strName = "hit0" + (UnityEngine.Random.Range(0, 3) + 1);
		if(TheWorld.GetInstance().hero.nScore >= 6000 &&
		   pOwner.bWin == false){
			pOwner.bWin = true;
			strName = "die01";
		}
		fNextTime = Time.time + pOwner.PlayAnim(strName, false);
		pOwner.pWinAnim.Play("fly02");
		// Movement halts for the hit clip, pBirdSing is muted and hero.bLock is set; birdFly
		// restores the volume and clears the lock.
		pOwner.pBossHit.pMoveLogic.Stop(pOwner.pBodyAnim[strName].length);

		pOwner.pBirdSing.volume = 0f;
		SoundVolumeInfo soundVomueInfo = pOwner.pHitSound[UnityEngine.Random.Range(0, pOwner.pHitSound.Length)];
		TheWorld.GetInstance().soundMgr.PlayEffect(soundVomueInfo.pSound, soundVomueInfo.fVoume);
		TheWorld.GetInstance().hero.bLock = true;
	}
	
	public override void Process(){
		if(fNextTime >= Time.time){
			return;
		}
		
		// A hit count of 0 here leads to the angry state; otherwise the bird goes back to flying.
		if(TheWorld.GetInstance().hero.nHitCount == 0){
			pOwner.SwitchStatus(new birdangry(pOwner));
			
		}else{
			pOwner.SwitchStatus(new birdFly(pOwner));
		}
		return;
	}
}

public class birdhaha : birdstatus {
	private float fNextTime = 0f;
	
	public birdhaha(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		// With lives left, a short laugh plays while the bird keeps moving. Otherwise a long laugh
		// stops movement and locks the hero.
		if(TheWorld.GetInstance().hero.nLife >=0 ){
			int nRand = UnityEngine.Random.Range(0,3)+1;
			string strName = "ha0" + nRand;
			fNextTime = Time.time + pOwner.PlayAnim(strName, false);
			pOwner.pBirdSing.volume = 0f;
			pOwner.pWinAnim.Play("fly01");
			
			// nRand is 1–3, so both laugh sound arrays need at least three entries.
			SoundVolumeInfo soundVomueInfo = pOwner.pSmileShortSound[nRand - 1];
			TheWorld.GetInstance().soundMgr.PlayEffect(soundVomueInfo.pSound, soundVomueInfo.fVoume);
		}else{
			int nRand = UnityEngine.Random.Range(0,3)+1;
			string strName = "haha0" + nRand;
			fNextTime = Time.time + pOwner.PlayAnim(strName, false);
			pOwner.pBirdSing.volume = 0f;
			pOwner.pWinAnim.Play("fly01");
			pOwner.pBossHit.pMoveLogic.Stop(pOwner.pBodyAnim[strName].length);
			
			SoundVolumeInfo soundVomueInfo = pOwner.pSmileSound[nRand - 1];
			TheWorld.GetInstance().soundMgr.PlayEffect(soundVomueInfo.pSound, soundVomueInfo.fVoume);

			TheWorld.GetInstance().hero.bLock = true;
		}
	}
	
	public override void Process(){
		if(fNextTime >= Time.time){
			return;
		}
		
		pOwner.SwitchStatus(new birdFly(pOwner));
	}
}

public class birdangry : birdstatus {
	private float fNextTime = 0f;
	
	public birdangry(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		fNextTime = Time.time + pOwner.PlayAnim("angry01", false);
		pOwner.pBirdSing.volume = 0f;
		pOwner.pWinAnim.Play("fly01");
		pOwner.pBossHit.pMoveLogic.Stop(pOwner.pBodyAnim["angry01"].length);
		pOwner.pBossHit.DoGen();

		SoundVolumeInfo soundVomueInfo = pOwner.pAngrySound[UnityEngine.Random.Range(0, pOwner.pAngrySound.Length)];
		TheWorld.GetInstance().soundMgr.PlayEffect(soundVomueInfo.pSound, soundVomueInfo.fVoume);
	}
	
	public override void Process(){
		if(fNextTime >= Time.time){
			return;
		}
		
		pOwner.SwitchStatus(new birdFly(pOwner));
	}
}

public class birdFly : birdstatus {
	private float fNextTime = 0f;
	
	public birdFly(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		pOwner.pWinAnim.Play("fly01");
		// Continuing puts body and eyes back at the current point of the sing phrase.
		pOwner.PlayAnim("fly01", true);
		pOwner.pBirdSing.volume = pOwner.fSingVolume;

		TheWorld.GetInstance().hero.bLock = false;
		// Passing false reuses the tier range from the last PlayBack, so pitch and sing speed
		// follow the boss's current speed.
		pOwner.adjustSound(false);
	}
	
	public override void Process(){
	}
	
	public override void OnEvent(EM_birdEvent even){
		if(even == EM_birdEvent.behit){
			pOwner.SwitchStatus(new birdhited(pOwner));
		}else if(even == EM_birdEvent.bemiss){
			pOwner.SwitchStatus(new birdhaha(pOwner));
		}
		return;
	}
}

public class birdGoFly : birdstatus {
	private float fEndTime = 0f;
	private float fUITime = 1f;
	
	public birdGoFly(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		fEndTime = Time.time + pOwner.PlayAnim("glfly01", false);
		// fUITime starts as a 1-second delay and becomes an absolute time here; Process fires
		// StartUIAnim once, then zeroes it.
		fUITime = Time.time + fUITime;
		
		SoundVolumeInfo soundVomueInfo = pOwner.pGFlySound[UnityEngine.Random.Range(0, pOwner.pGFlySound.Length)];
		TheWorld.GetInstance().soundMgr.PlayEffect(soundVomueInfo.pSound, soundVomueInfo.fVoume);
	}
	
	public override void Process(){
		if(fUITime > 0 && fUITime < Time.time){
			fUITime = 0f;
			StartUIAnim();
		}
		
		if(fEndTime >= Time.time){
			return;
		}		
		pOwner.SwitchStatus(new birdFly(pOwner));
		// PlayBack after the switch starts the first phrase, which mouthsing's key frames then
		// carry on.
		pOwner.PlayBack();
	}
	
	private void StartUIAnim(){
		pOwner.pWinAnim.Play("fly01");
		TheWorld.GetInstance().notifyCenter.Notify((int)NOTIFY_EVENT.INFO_GLFLY, 3);
	}
}

public class birdStandby : birdstatus {
	private float fNextTime = 0f;
	private bool bMainAnim = true;
	public birdStandby(bird p):
		base(p){
	}
	
	public override void OnEnter(){
		fNextTime = Time.time + pOwner.PlayAnim("stande01", false);
		pOwner.pWinAnim.Play("fly02");
		bMainAnim = true;
	}
	
	public override void Process(){
		if(fNextTime >= Time.time){
			return;
		}

		float fRand = UnityEngine.Random.Range(0f, 1f);
		// After the main clip, a variant plays 30% of the time: stande03 below 0.15, else
		// stande02. A variant is always followed by stande01.
		if(bMainAnim && fRand < 0.3f){
			string strAnim = fRand > 0.15f ? "stande02" : "stande03";
			fNextTime = Time.time + pOwner.PlayAnim(strAnim, false);
			bMainAnim = false;
		}else{
			fNextTime = Time.time + pOwner.PlayAnim("stande01", false);
			bMainAnim = true;
		}
	}
	
	public override void OnEvent(EM_birdEvent even){
		if(even == EM_birdEvent.gofly){
			pOwner.SwitchStatus(new birdGoFly(pOwner));
		}
		return;
	}
}
