/*
 * Spawns the proxy prefab once; the static reference survives scene loads, so later Awakes skip
 * it.
 */
using UnityEngine;

public class TheWorldCreaterProxy : MonoBehaviour {

    private static GameObject clone = null;

    void Awake()
    {
        if (clone == null)
        {
            clone = (GameObject)Instantiate(Resources.Load("Prefab/TheWorldProxy"));
            DontDestroyOnLoad(clone);
        }
    }
}
