/*
 * Controls sound effects and background music, keeping their on/off settings in PlayerPrefs. Each
 * effect call spawns a source from the PoolSound pool. Background music plays through one
 * AudioSource, and the background methods have no effect until SetBackground hands it over. Init
 * restores both settings from saved values.
 */
using UnityEngine;

public class SoundMgr
{
	public SoundMgr()
	{
	}
	
	public void SetVolume(float fVolume)
	{
		AudioListener.volume = fVolume;
	}
	
	public void Pause(bool bPause)
	{
		AudioListener.pause = bPause;
	}

    public void Init()
    {
        // Saved values are inverted, with 0 meaning enabled, so a missing key (GetInt gives 0)
        // turns sound on.
        SetEffectEnable(PlayerPrefs.GetInt("EffectEnable") == 0);
        SetBackgroundEnable(PlayerPrefs.GetInt("BackgroundEnable") == 0);
    }
	
	// 效果声音
	private bool m_bEffectEnable = true;
	public void SetEffectEnable(bool bEnable)
	{
        m_bEffectEnable = bEnable;
        // Writes the inverted flag and also sets NGUI's global UI sound volume.
        PlayerPrefs.SetInt("EffectEnable", bEnable?0:1);
        NGUITools.soundVolume = bEnable ? 1 : 0;
	}
	
	public bool IsEffectEnable()
	{
		return m_bEffectEnable;
	}
	
	public void PlayEffect(AudioClip audioClip)
	{
        if (audioClip != null && m_bEffectEnable)
        {
            var temp = PathologicalGames.PoolManager.globalSpawPool.Spawn(PoolNameConst.PoolSound, audioClip);
            temp.volume = 1;
        }
	}

    /// <summary>
    /// Returns the pooled AudioSource so callers can adjust it. It returns null when effects are
    /// off or the clip is null, so callers must check.
    /// </summary>
    public AudioSource PlayEffect(AudioClip audioClip,float fValume)
    {
        if (audioClip != null && m_bEffectEnable)
        {
            var temp = PathologicalGames.PoolManager.globalSpawPool.Spawn(PoolNameConst.PoolSound, audioClip);
            temp.volume = fValume;

            return temp;
        }

        return null;
    }
	
	public void PlayEffect(AudioSource audioSource)
	{
		if(audioSource != null && m_bEffectEnable)
		{
			audioSource.Play();
		}
	}
	
	public void PlayEffect(AudioSource audioSource, AudioClip audioClip)
	{
		if(audioSource != null && m_bEffectEnable && audioClip != null)
		{
			audioSource.clip = audioClip;
			audioSource.Play();
		}
	}
	
	// 背景音乐
	private bool m_bBackgroundEnalbe = true;
	public void SetBackgroundEnable(bool bEnable)
	{
		// Only a real change acts, so Init with the default true does nothing and writes nothing.
		if(m_bBackgroundEnalbe != bEnable)
		{
			m_bBackgroundEnalbe = bEnable;
            if (m_pBGAudioSource != null)
			{
				if(m_bBackgroundEnalbe)
				{
					// Re-enabling does not resume music that was explicitly paused.
					if(!m_bBackPause)
					{
                        m_pBGAudioSource.Play();
					}
				}
				else
				{
                    m_pBGAudioSource.Pause();


                    if (m_pBirdSing != null)
                    {
                        m_pBirdSing.Stop();
                    }

				}
			}
            PlayerPrefs.SetInt("BackgroundEnable", bEnable?0:1);
		}
	}
	
	/// <summary>
	/// PauseBackGround sets this flag, and PlayBackGround and ResumeBackGround clear it. It
	/// separates an explicit pause from one caused by disabling background sound.
	/// </summary>
	private bool m_bBackPause = false;
	
	public bool IsBackgroundEnable()
	{
		return m_bBackgroundEnalbe;
	}

    private AudioSource m_pBGAudioSource = null;

    public void SetBackground(AudioSource audioSource)
    {
        m_pBGAudioSource = audioSource;
    }
	
	public bool IsBackGroundPlaying()
	{
		// Unity object truthiness also treats a destroyed AudioSource as absent.
		return m_pBGAudioSource && m_pBGAudioSource.isPlaying;
	}
	
	public void SetBackPitch(float fPitch)
	{
		if(m_pBGAudioSource != null)
		{
			m_pBGAudioSource.pitch = fPitch;
		}
	}
	
	public float GetBackPitch()
	{
		if(m_pBGAudioSource != null)
		{
			return m_pBGAudioSource.pitch;
		}
		
		// 0 means there is no background source.
		return 0f;
	}
	
	public void PlayBackGround(AudioClip audioClip, bool bLoop)
	{
		if(m_pBGAudioSource != null)
		{
			m_bBackPause = false;
			// The clip and loop settings are stored even when music is off, so turning music on
			// later plays this clip.
			m_pBGAudioSource.clip = audioClip;
			m_pBGAudioSource.loop = bLoop;
			if(m_bBackgroundEnalbe && audioClip != null)
			{
				m_pBGAudioSource.Play();
			}
		}
	}
	
	public void PauseBackGround()
	{
		if(m_pBGAudioSource != null)
		{
		    m_bBackPause = true;
		    m_pBGAudioSource.Pause();
		}
	}
	
	public void ResumeBackGround()
	{
		m_bBackPause = false;
		
		if(m_pBGAudioSource != null && m_bBackgroundEnalbe)
		{
		    m_pBGAudioSource.Play();
		}
	}

    public AudioSource m_pBirdSing;
}
