/*
 * Scrolls the shared material's main texture while a scroll budget remains. Each HERO_HIT or
 * INFO_GLFLY event adds scrollSpeed × value ÷ hero.fScorePerSec, and Update spends scrollSpeed per
 * second, so a value of 3 at 1.5 per second scrolls for 2 seconds.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour, IObserver {
	private float offsetY = 1f;
	public float scrollSpeed = 0.5f;
	private float m_fCumulate = 0;

	void Update(){
		if(m_fCumulate > 0){
			offsetY -= Time.deltaTime * scrollSpeed;
			if(offsetY < 0f){
				offsetY += 1f;
			}
			renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, offsetY));
			m_fCumulate -= Time.deltaTime * scrollSpeed;
		}
	}

	void OnDisable(){
		TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
	}
	
	void OnEnable(){
		m_fCumulate = 0;
		TheWorld.GetInstance().notifyCenter.RegistObserver(this);
	}

	public void OnNotify(Observable obj, int nEventType, object objValue){
		if(nEventType == (int)NOTIFY_EVENT.HERO_HIT || 
		   nEventType == (int)NOTIFY_EVENT.INFO_GLFLY){
			m_fCumulate += scrollSpeed * (int)objValue / TheWorld.GetInstance().hero.fScorePerSec;
		}
	}
}
