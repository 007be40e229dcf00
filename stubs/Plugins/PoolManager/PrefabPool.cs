// Stands in for the PathologicalGames PoolManager plug-in's PrefabPool: the instances of one prefab within a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>One prefab and the instances a SpawnPool made of it, spawned or kept despawned.</summary>
	[System.Serializable]
	public class PrefabPool
	{
		public Transform prefab;

		/// <summary>Instances in use.</summary>
		public List<Transform> spawned = new List<Transform>();

		/// <summary>Instances kept inactive for reuse.</summary>
		public List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}

		public GameObject prefabGO { get { return prefab == null ? null : prefab.gameObject; } }

		internal bool Holds(Transform instance)
		{
			return spawned.Contains(instance) || despawned.Contains(instance);
		}

		/// <summary>Forgets instances that were destroyed behind the pool's back.</summary>
		internal void Prune()
		{
			spawned.RemoveAll(t => t == null);
			despawned.RemoveAll(t => t == null);
		}

		/// <summary>A despawned instance moved to the spawned list, or null when none is left.</summary>
		internal Transform Take()
		{
			Prune();
			if (despawned.Count == 0) return null;
			Transform instance = despawned[0];
			despawned.RemoveAt(0);
			spawned.Add(instance);
			return instance;
		}

		internal void AddSpawned(Transform instance)
		{
			spawned.Add(instance);
		}

		internal void MoveToDespawned(Transform instance)
		{
			spawned.Remove(instance);
			if (!despawned.Contains(instance)) despawned.Add(instance);
		}

		internal void DestroyInstances()
		{
			foreach (var instance in spawned) {
				if (instance != null) Object.Destroy(instance.gameObject);
			}
			foreach (var instance in despawned) {
				if (instance != null) Object.Destroy(instance.gameObject);
			}
			spawned.Clear();
			despawned.Clear();
		}
	}
}
