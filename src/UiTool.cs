/*
 * Tool that wipes all PlayerPrefs, either from ResetBuff or from an on-screen Reset button.
 */
using UnityEngine;

public class UiTool : MonoBehaviour {

	public void ResetBuff()
	{
		PlayerPrefs.DeleteAll();
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 70, 50, 30), "Reset")) {
			PlayerPrefs.DeleteAll();
		}
	}
}
