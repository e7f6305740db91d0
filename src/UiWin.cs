/*
 * Win panel. Start finds the bird and records its position, then starts a coroutine that fades the
 * panel in while moving the bird down. When the fade ends, the coroutine plays a sound, enables
 * the button and restores the bird texture. OnWinClose sets the status back to Normal and puts the
 * bird back.
 */
using UnityEngine;
using System.Collections;

public class UiWin : MonoBehaviour {

	public UIPanel pPanel;
	public UIButton pButton;

	public SoundVolumeInfo	pWinSound;

	private Renderer pBird;
	public Texture pInitTexture;
	private Transform tf;

	private Vector3 vecPos;

	public float fAlphaSpeed = 1.0f;
	public float fMoveTime = 1.0f;
	private float fMoveSpeed;


	public void OnWinClose()
	{
		TheWorld.GetInstance().hero.nStatus = Hero.GamePlayStaus.Normal;
		Destroy(gameObject);
		tf.transform.position = vecPos;
	}
	
	void Start () {
		tf = GameObject.Find("bird001").transform;

		pBird = tf.Find("body_0").GetComponent<SkinnedMeshRenderer>();

		vecPos = tf.transform.position;

		// This speed would carry the bird to one unit below the bottom within fMoveTime; for
		// example, y 3 and bottom -5 give 9 units, so -9 per second over 1 s.
		fMoveSpeed = -(vecPos.y - TheWorld.GetInstance().gameCoordinate.getButtomReal() + 1) / fMoveTime;

		StartCoroutine(begin());
	}

	IEnumerator begin()
	{
		pButton.enabled = false;

		// The bird moves only while the fade runs, so with alpha starting at 0 and fAlphaSpeed 1
		// it moves for about 0.8 s, whatever fMoveTime is.
		while(pPanel.alpha <= 0.8)
		{
			pPanel.alpha += fAlphaSpeed * Time.deltaTime;

			tf.transform.Translate(0 , fMoveSpeed * Time.deltaTime , 0);
			yield return 0;
		}
		TheWorld.GetInstance().soundMgr.PlayEffect(pWinSound.pSound , pWinSound.fVoume);

		pButton.enabled = true;
		pBird.sharedMaterial.mainTexture = pInitTexture;
	}
}
