/*
 * When the component starts, every GameObject listed in objAdRemove is deactivated, whether or not
 * the hero's bImAFriend flag is set.
 */
using UnityEngine;

public class StoreKit : MonoBehaviour {
	public GameObject[] objAdRemove;
	// Use this for initialization
	void Start () {
		if(TheWorld.GetInstance().hero.bImAFriend){
			foreach(GameObject obj in objAdRemove){
				obj.SetActive(false);
			}
		}

		foreach(GameObject obj in objAdRemove){
			obj.SetActive(false);
		}
	}
	
	public void OnBuy () {

	}
}
