/*
 * Handles key-frame events from the sing animations. Index 100 ends a half phrase. After the first
 * half it sets bSecond and restarts pSingAnim with fly02 if the owner's bSecond is false, or fly01
 * otherwise; after the second half it calls bird.PlayBack. Other indices play a clip from the list
 * at the bird's nSingleIndex, shifted by 18 in the second half, so index 2 becomes 20.
 */
using UnityEngine;

public class mouthsing : MonoBehaviour {
	public ClipList[] pClipSingList;
	public AudioSource pAudioSound;
	public Animation pMouthAnimation;
	public bird pOwner;
	public void OnKeyFrameSing(int nIndex){
		if(nIndex == 100){
			if(bSecond){
				bSecond = false;
				pOwner.PlayBack();
			}else{
				bSecond = true;
				if(!pOwner.pBackSoundInfo.bSecond){
					pOwner.pSingAnim.Stop();
					pOwner.strAnimSing = "fly02";
					pOwner.pSingAnim.Play("fly02");
				}else{
					pOwner.pSingAnim.Stop();
					pOwner.strAnimSing = "fly01";
					pOwner.pSingAnim.Play("fly01");
				}
				nIndex = 0;
			}
		}else{
			if(bSecond){
				nIndex += 18;
			}

			AudioClip[] pClipList = getSingList();
			if(nIndex < 0 || nIndex >= pClipList.Length){
				return;
			}

			// Nothing plays while pAudioSound is muted or the hero's nLife is below 0.
			if(pMouthAnimation != null && 
			   pAudioSound.volume > 0 && TheWorld.GetInstance().hero.nLife > -1){
				pMouthAnimation.Play(pOwner.getSingString());
				TheWorld.GetInstance().soundMgr.PlayEffect(pAudioSound, pClipList[nIndex]);
			}
		}
	}

	private AudioClip[] getSingList(){
		return pClipSingList[pOwner.nSingleIndex].pClipSingList;
	}

	private bool bSecond = false;
}
