/*
 * Observer that redraws its label with the hero's score on each score-change notification. It
 * registers in Start and unregisters in OnDestroy.
 */
using UnityEngine;

public class UiScore : MonoBehaviour , IObserver{

	

	public UiShowIconNum pLable;

	void Start () {

		TheWorld.GetInstance().notifyCenter.RegistObserver(this);
		
	}

	void OnDestroy()
	{
		TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
	}

	public void OnNotify(Observable obj , int nEventType , object objValue)
	{
		if(nEventType == (int)HeroEvent.HeroScoreChange){
			{
				pLable.SetNum(TheWorld.GetInstance().hero.nScore);
			}
		}
	}

}
