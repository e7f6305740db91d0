/*
 * Awake increments the stored play count. Given a UI camera, it passes the camera's half-width
 * (aspect times orthographic size) and half-height, the ban size and both line heights to
 * gameCoordinate.
 */
using UnityEngine;

public class UiSceneInit : MonoBehaviour {


	public GameObject m_ButtomLine;
	public GameObject m_TopLine;

	public Camera pCamera;
	public Camera pCameraUI;

	
	public float m_fBanSize = 1.6f;
	void Awake()
	{
		int nPlayCount = PlayerPrefs.GetInt("playCount");
		nPlayCount++;
		PlayerPrefs.SetInt("playCount", nPlayCount);

		if (pCameraUI != null)
		{
			

			float y = pCameraUI.orthographicSize;
			
			float x = pCameraUI.aspect * y ;

			//determine size of the playfield
			TheWorld.GetInstance().gameCoordinate.SetInfo(-x, x, y,  - y , m_fBanSize , m_ButtomLine.transform.position.y , m_TopLine.transform.position.y);
		}
	}
}
