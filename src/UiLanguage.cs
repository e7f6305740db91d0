/*
 * Shows the WeiXin button when the language index is 0 and the FaceBook button otherwise, and
 * takes the no-ads sprite name from the string table.
 */
using UnityEngine;

public class UiLanguage : MonoBehaviour {

    public UIButton pFaceBook;
    public UIButton pWeiXin;
    public UISprite pNoAdd;

	// Use this for initialization
	void Start () {
        SetContent();
	}
	
	void SetContent(){
        bool bWeinxin = TheWorld.GetInstance().strMgr.GetLanguage() == 0;
        pWeiXin.gameObject.SetActive(bWeinxin);
        pFaceBook.gameObject.SetActive(!bWeinxin);
        pNoAdd.spriteName = TheWorld.GetInstance().strMgr.getStr(StrKeyConst.NoADSpriteName);
    }
}
