/*
 * Returns a pooled object to the pool fTime seconds after each enable. OnDisable cancels the
 * pending call and sets the flag, so a reused instance never receives a stale despawn.
 */
using UnityEngine;
using PathologicalGames;


public class DespawnMe : MonoBehaviour {
    public float fTime;
    bool bDespawed;
    void OnEnable()
    {
        Invoke("Despawn", fTime);
        bDespawed = false;
    }

    void OnDisable()
    {
        bDespawed = true;
        CancelInvoke("Despawn");
    }
    void Despawn()
    {
        if (!bDespawed)
        {
            PoolManager.globalSpawPool.Despawn(transform);
            bDespawed = true;
        }
    }
}
