/*
 * Holds the best score. Awake loads it from the PlayerPrefs key "Best" into the hero and the
 * label. Start registers this object as an observer, reports any positive cached score and shifts
 * pBest by the label's offset. After that, each score-change notification raises the in-memory
 * best.
 */
using UnityEngine;

public class UiMaxScore : MonoBehaviour , IObserver{

	public UiShowIconNum pLable;

	public Transform pBest;

	private Vector3 vecLocalPos;

	private int m_nMaxCount;
	private bool m_bNewBest;

	public ParticleSystem pBestBreak;

	public SoundVolumeInfo pSoundAdd;

	void Awake()
	{
		m_nMaxCount = PlayerPrefs.GetInt("Best");
		TheWorld.GetInstance().hero.nBest = m_nMaxCount;
		pLable.SetNum(m_nMaxCount);
	}

	void Start ()
	{
		TheWorld.GetInstance().notifyCenter.RegistObserver(this);

		int nCacheScore = PlayerPrefs.GetInt("CacheScore");
		if(nCacheScore > 0){
			TheWorld.GetInstance().gameCenter.ReportScore(nCacheScore);
		}

		vecLocalPos = pBest.localPosition;
		pBest.localPosition = vecLocalPos + new Vector3(pLable.getOffset(), 0, 0);
	}

	void Update ()
	{

	}

	public void OnNotify(Observable obj , int nEventType , object objValue)
	{
		if(nEventType == (int)HeroEvent.HeroScoreChange){
			{
				if(TheWorld.GetInstance().hero.nScore > m_nMaxCount)
				{
					// This check passes only the first time the score beats the best, and the
					// effects play only if that best was above 15; beating a best of 10 plays
					// nothing and also blocks the effects for later records.
					if(!m_bNewBest && m_nMaxCount > 15)
					{
						pBestBreak.Play();

						TheWorld.GetInstance().soundMgr.PlayEffect(pSoundAdd.pSound , pSoundAdd.fVoume);
					}
					m_nMaxCount = TheWorld.GetInstance().hero.nScore;
					m_bNewBest = true;
				}
			}
		}
	}

	void OnDestroy()
	{
		TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
	}
}
