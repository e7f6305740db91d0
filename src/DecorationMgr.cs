/*
 * Spawns decorative prefabs as the score rises. For each entry past its start score, the chance
 * grows with the distance beyond that score. Each success pushes the start score forward by
 * nScoreDistance, and the prefab is instantiated one frame later.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DecorationInfo
{
    public GameObject objPrefab;

    public int nBeginScore;

    public float fProbability;

    public int nScoreDistance;
}

public class DecorationMgr : MonoBehaviour,IObserver
{
    public DecorationInfo[] pDecorationList;

    void Start()
    {
        TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }
	
    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
                int nCurrentScore = TheWorld.GetInstance().hero.nScore;
                foreach( DecorationInfo pInfo in pDecorationList)
                {
                    if(nCurrentScore > pInfo.nBeginScore)
                    {
                        // The chance is linear in the overshoot. For example, a start of 100, a
                        // probability of 0.01 and a score of 130 give a 0.3 chance. At 200 points
                        // past the start, any probability of 0.01 or more always fires.
                        float fMaxProbability = (nCurrentScore - pInfo.nBeginScore)* pInfo.fProbability;
                        if (fMaxProbability > Random.Range(0.0f,1.0f))
                        {
                            // The array entry itself is updated, so later notifications measure
                            // from the new start score.
                            pInfo.nBeginScore = nCurrentScore + pInfo.nScoreDistance;
                            StartCoroutine(Gen(pInfo.objPrefab));
                        }
                    }
                }
                
                break;
        }
    }

    IEnumerator Gen( GameObject obj)
    {
        // Waits one frame before creating the instance.
        yield return 0;

        Instantiate(obj);
    }
}
