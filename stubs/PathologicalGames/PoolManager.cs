// Stand-in for the PathologicalGames pool manager: one global pool of prefabs the host
// registers. Spawned instances come back inactive for the caller to place and activate, are
// named prefab + "(Clone)" + a zero-padded count, live across scene loads, and are reused after
// Despawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static SpawnPool globalSpawPool = new SpawnPool();
    }

    public class SpawnPool
    {
        Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        Dictionary<string, List<Transform>> instances = new Dictionary<string, List<Transform>>();
        HashSet<Transform> despawned = new HashSet<Transform>();

        /// <summary>Host: registers a prefab asset under the name the scripts spawn.</summary>
        public void Add(string name, GameObject prefab)
        {
            prefabs[name] = prefab;
            instances[name] = new List<Transform>();
        }

        /// <summary>Host: the instances of a prefab that are out of the pool now.</summary>
        public List<Transform> Spawned(string name)
        {
            return instances[name].FindAll(t => t && !despawned.Contains(t));
        }

        public Transform Spawn(string name)
        {
            List<Transform> list = instances[name];
            Transform t = list.Find(x => x && despawned.Contains(x));
            if (t != null)
            {
                despawned.Remove(t);
                return t;
            }
            GameObject go = (GameObject)Engine.Clone(prefabs[name], false);
            go.name = name + "(Clone)" + (list.Count + 1).ToString("000");
            Object.DontDestroyOnLoad(go);
            list.Add(go.transform);
            return go.transform;
        }

        public ParticleSystem SpawnParticle(string name)
        {
            return Spawn(name).GetComponent<ParticleSystem>();
        }

        /// <summary>A sound source from the named pool, playing the clip; finished ones go back first.</summary>
        public AudioSource Spawn(string poolName, AudioClip clip)
        {
            foreach (Transform t in Spawned(poolName))
                if (!t.GetComponent<AudioSource>().isPlaying) Despawn(t);
            Transform s = Spawn(poolName);
            AudioSource source = s.GetComponent<AudioSource>();
            source.clip = clip;
            s.gameObject.SetActive(true);
            source.Play();
            return source;
        }

        public void Despawn(Transform t)
        {
            if (despawned.Contains(t)) return;
            despawned.Add(t);
            t.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (List<Transform> list in instances.Values)
                foreach (Transform t in list.ToArray())
                    if (t) Despawn(t);
        }
    }
}
