/*
 * Scrolls every background chunk downward while a time budget from score notifications lasts. The
 * manager handles chunks flagged to spawn or to leave, gathers all chunks present at Start, and
 * publishes itself on the shared world. Additions and deletions wait in temp lists and are applied
 * after the loop, since GenNext adds items mid-iteration. Changing glist inside foreach would
 * throw.
 */
using UnityEngine;
using System.Collections.Generic;


 // manager all GenScenceItem ,in scence bg
public class GenScenceMgr : MonoBehaviour ,IObserver
{
    float m_fCumulate ;

    List<GenScenceItem> glist = new List<GenScenceItem>();
    List<GenScenceItem> gAddTemp = new List<GenScenceItem>();
    List<GenScenceItem> gDelTemp = new List<GenScenceItem>();

    public void AddItem(GenScenceItem pItem)
    {
        gAddTemp.Add(pItem);
    }
    public void DelItem(GenScenceItem pItem)
    {
        gDelTemp.Add(pItem);
    }
    void Start () {
        var listItem = FindObjectsOfType(typeof (GenScenceItem));
        foreach( GenScenceItem pItem in listItem )
        {
            glist.Add(pItem);    
        }
       TheWorld.GetInstance().genScenceMgr = this;
       TheWorld.GetInstance().notifyCenter.RegistObserver(this);
    }

    void OnDestroy()
    {
        TheWorld.GetInstance().genScenceMgr = null;
        TheWorld.GetInstance().notifyCenter.UnRegistObserver(this);
    }
	
	// Update is called once per frame
	void Update () {
        if ( TheWorld.GetInstance().hero.Pause )
        {
            return;
        }
        if (m_fCumulate > 0)
        {
            foreach (GenScenceItem pItem in glist)
            {
                // The chunk's parent is moved, because the item sits on a child.
                pItem.transform.parent.Translate(0, -pItem.fSpeed * Time.deltaTime, 0);

                if (pItem.nStatus == 1)
                {
                    pItem.GenNext();
                }
                else if (pItem.nStatus == 2)
                {
                    pItem.nStatus  = 0;
                    gDelTemp.Add(pItem);
                }
            }
            // The budget drains in real seconds, and each notification adds points / fScorePerSec.
            // For example, 20 points at 10 per second give 2 seconds of scrolling.
            m_fCumulate -= Time.deltaTime;

            // Pending changes are flushed only while the budget is positive. Queued items
            // therefore wait until scrolling resumes.
            foreach (GenScenceItem pItem in gAddTemp)
            {
                glist.Add(pItem);
            }
            gAddTemp.Clear();

            foreach (GenScenceItem pItem in gDelTemp)
            {
                glist.Remove(pItem);
                // The whole chunk is destroyed via its parent.
                Destroy(pItem.transform.parent.gameObject); 
            }
            gDelTemp.Clear();
        }
	}

    public void OnNotify(Observable obj, int nEventType, object objValue)
    {
        switch (nEventType)
        {
            case (int)NotifyCenter.EventDefine.HeroScoreChanged:
            case (int)NotifyCenter.EventDefine.BaseScoreChanged:
                m_fCumulate += (int)objValue / TheWorld.GetInstance().hero.fScorePerSec;
                break;
        }
    }
}
