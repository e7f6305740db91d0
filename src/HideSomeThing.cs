using UnityEngine;

[ExecuteInEditMode]
public class HideSomeThing : MonoBehaviour {
	public GameObject[] pObjList;
	public bool bHide = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	private bool bPreHide = true;
	/// <summary>
	/// Acts only when bHide changes; both start true, so startup changes nothing.
	/// </summary>
	void Update () {
		if(bPreHide != bHide){
			bPreHide = bHide;
			foreach(GameObject obj in pObjList){
				obj.SetActive(!bPreHide);
			}
		}
	}
}
