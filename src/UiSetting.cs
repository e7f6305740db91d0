/*
 * Music and sound toggles. SetContent sets each sprite from the sound manager's enable flags. Each
 * click handler reads its sprite's name as the current state, flips the sprite and sets the
 * matching flag on the manager.
 */
using UnityEngine;

public class UiSetting : MonoBehaviour {

	public UISprite pSpriteMusic;
	public UISprite pSpriteSound;

	private string strMusicOn = "musicon";
	private string strMusicOff = "musicoff";

	private string strSoundOn = "sounon";
	private string strSoundOff = "soundoff";


	void Start () {
	
	}

	public void SetContent()
	{
		bool bEnable = TheWorld.GetInstance().soundMgr.IsBackgroundEnable();
		if(bEnable){
			pSpriteMusic.spriteName = strMusicOn;
		}
		else
		{
			pSpriteMusic.spriteName = strMusicOff;
		}

		bEnable = TheWorld.GetInstance().soundMgr.IsEffectEnable();
		if(bEnable){
			pSpriteSound.spriteName = strSoundOn;
		}
		else
		{
			pSpriteSound.spriteName = strSoundOff;
		}
	}

	/// <summary>
	/// Any sprite name other than strSoundOn counts as off, so a click before SetContent has run
	/// always enables effects.
	/// </summary>
	public void OnSoundClick()
	{
		if(pSpriteSound.spriteName == strSoundOn){
			pSpriteSound.spriteName = strSoundOff;
			TheWorld.GetInstance().soundMgr.SetEffectEnable(false);
		}
		else
		{
			pSpriteSound.spriteName = strSoundOn;
			TheWorld.GetInstance().soundMgr.SetEffectEnable(true);
		}
	}

	/// <summary>
	/// Follows the same rule as OnSoundClick, using the music sprite and the background flag.
	/// </summary>
	public void OnMusicClick()
	{
		if(pSpriteMusic.spriteName == strMusicOn){
			pSpriteMusic.spriteName = strMusicOff;
			TheWorld.GetInstance().soundMgr.SetBackgroundEnable(false);
		}
		else
		{
			pSpriteMusic.spriteName = strMusicOn;
			TheWorld.GetInstance().soundMgr.SetBackgroundEnable(true);
		}
	}
}
