// Stand-in for LeanPool (Lean): despawned clones wait inactive to be spawned again; delayed despawns count down on frames.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public static class LeanPool
    {
        static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        static readonly List<GameObject> despawned = new List<GameObject>();
        static readonly List<Pending> delayed = new List<Pending>();

        sealed class Pending
        {
            public GameObject clone;
            public float left;
        }

        static LeanPool() => HostPlayer.Tick += Update;

        public static GameObject Spawn(GameObject prefab)
        {
            despawned.RemoveAll(c => c == null);
            GameObject clone = despawned.Find(c => prefabOf[c] == prefab);
            if (clone == null)
            {
                clone = Object.Instantiate(prefab);
                prefabOf[clone] = prefab;
                return clone;
            }
            despawned.Remove(clone);
            clone.SetActive(true);
            return clone;
        }

        public static void Despawn(Component clone, float delay = 0)
        {
            if (clone != null)
            {
                Despawn(clone.gameObject, delay);
            }
        }

        public static void Despawn(GameObject clone, float delay = 0)
        {
            if (clone == null || despawned.Contains(clone))
            {
                return;
            }
            if (delay > 0)
            {
                delayed.Add(new Pending { clone = clone, left = delay });
                return;
            }
            delayed.RemoveAll(p => p.clone == clone);
            if (prefabOf.ContainsKey(clone))
            {
                clone.SetActive(false);
                despawned.Add(clone);
            }
            else
            {
                Object.Destroy(clone);
            }
        }

        static void Update()
        {
            foreach (Pending p in delayed.ToArray())
            {
                p.left -= Time.deltaTime;
                if (p.left <= 0 || p.clone == null)
                {
                    delayed.Remove(p);
                    Despawn(p.clone);
                }
            }
        }
    }
}
