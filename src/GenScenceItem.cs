/*
 * Makes a background chunk that chains the next chunk when it comes into view and is removed when
 * it leaves view. The chunk sets nStatus (1 to generate, 2 to remove), and GenScenceMgr acts on
 * it. Only the newest chunk has m_bGen set, because GenNext clears it on the old chunk and OnSpawn
 * sets it on the new one.
 */
using UnityEngine;

 // for map bg ,gen a new one
public class GenScenceItem : MonoBehaviour
{
    public Object[] listPrefab;
    [HideInInspector]
    public Transform m_objTop;

    public float fSpeed = 1;

    void Start()
    {
        m_objTop = transform.parent.FindChild("bip_obj02");
    }

    public bool m_bGen;
    public int nNextScore = 600;
    public int nNextIndex = 100;

    [HideInInspector]
    public int nStatus;
    public void OnSpawn()
    {
        m_bGen = true;
    }

    

    Object getPrefab()
    {
        int nScore = TheWorld.GetInstance().hero.nScore;

        // Until the score exceeds nNextScore, only the first nNextIndex prefabs are eligible. For
        // example, with 5 prefabs and nNextIndex 3, only indices 0–2 are eligible before 600
        // points.
        if( nScore > nNextScore )
        {
            return listPrefab[Random.Range(0, listPrefab.Length)];
        }

        int nFindScene = Mathf.Min(listPrefab.Length, nNextIndex);
        return listPrefab[Random.Range(0, nFindScene)]; 
    }

    void OnBecameVisible()
    {
        if (m_bGen && listPrefab.Length > 0) //是否可以生成
        {
            nStatus = 1 ;
        }
    }


    public void GenNext()
    {
        nStatus = 0;
        
        GameObject newObj = (GameObject)GameObject.Instantiate(getPrefab());

        // The new chunk becomes a sibling of this chunk's parent and copies its scale. It is then
        // shifted so that its bip_obj01 child lands on this chunk's bip_obj02, which joins the
        // two.
        newObj.transform.parent = transform.parent.parent;

        newObj.transform.localScale = transform.parent.localScale;

        newObj.gameObject.SetActive(true);

        GenScenceItem item = newObj.GetComponentInChildren<GenScenceItem>();
        item.fSpeed = fSpeed;
        item.OnSpawn();

        m_bGen = false;

        Vector3 v = m_objTop.position; 
        newObj.transform.Translate(v - newObj.transform.FindChild("bip_obj01").position);

        

        // The new chunk is queued rather than added directly, because the manager is iterating its
        // list when GenNext runs.
        TheWorld.GetInstance().genScenceMgr.AddItem(item);
    }

    void OnBecameInvisible()
    {
        // Removal is marked only in Normal play status.
        if( TheWorld.GetInstance().hero.nStatus == Hero.GamePlayStaus.Normal )
            nStatus = 2;
    }
}
