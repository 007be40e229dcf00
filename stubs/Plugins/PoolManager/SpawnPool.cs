// Stands in for the PathologicalGames PoolManager plug-in's SpawnPool: real pooling of instances on the engine stand-in.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// A pool of instances for any number of prefabs. Spawn reuses a despawned instance of the prefab or
	/// instantiates a new one, activates it and sends it OnSpawned; Despawn sends OnDespawned, deactivates it
	/// and keeps it under this pool's object for the next Spawn. Destroying the pool's object destroys every
	/// instance it made and removes it from PoolManager.Pools.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>The name under which PoolManager.Pools knows this pool.</summary>
		public string poolName = string.Empty;

		/// <summary>The prefab pools of this spawn pool, by prefab name.</summary>
		public Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		/// <summary>The prefabs this pool knows, by name.</summary>
		public PrefabsDict prefabs = new PrefabsDict();

		readonly List<PrefabPool> pool_list_ = new List<PrefabPool>();

		/// <summary>Where despawned instances (and instances spawned without a parent) are kept.</summary>
		public Transform group { get { return transform; } }

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) {
				string name = gameObject.name;
				poolName = name.EndsWith("Pool") && name.Length > 4 ? name.Substring(0, name.Length - 4) : name;
			}
			PoolManager.Pools.Register(this);
		}

		void OnDestroy()
		{
			PoolManager.Pools.Unregister(this);
			foreach (var prefab_pool in pool_list_) {
				prefab_pool.DestroyInstances();
			}
			pool_list_.Clear();
			prefabPools.Clear();
			prefabs.Clear();
		}

		/// <summary>Adds a prefab pool (a prefab whose name is already known keeps its first pool).</summary>
		public void CreatePrefabPool(PrefabPool prefab_pool)
		{
			if (prefab_pool == null || prefab_pool.prefab == null) return;
			if (pool_list_.Contains(prefab_pool)) return;
			string name = prefab_pool.prefab.name;
			pool_list_.Add(prefab_pool);
			if (!prefabPools.ContainsKey(name)) {
				prefabPools.Add(name, prefab_pool);
				prefabs.Add(name, prefab_pool.prefab);
			}
		}

		PrefabPool PoolOf(Transform prefab)
		{
			foreach (var prefab_pool in pool_list_) {
				if (prefab_pool.prefab == prefab) return prefab_pool;
			}
			var created = new PrefabPool(prefab);
			CreatePrefabPool(created);
			return created;
		}

		PrefabPool PoolOfInstance(Transform instance)
		{
			foreach (var prefab_pool in pool_list_) {
				if (prefab_pool.Holds(instance)) return prefab_pool;
			}
			return null;
		}

		public Transform Spawn(GameObject prefab)
		{
			return Spawn(prefab != null ? prefab.transform : null);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
		}

		/// <summary>
		/// An instance of prefab, active, under parent (or this pool's object when null), at pos and rot in
		/// world space; OnSpawned is broadcast to it. Null if prefab is null.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (prefab == null) {
				Debug.LogWarning("SpawnPool " + poolName + ": Spawn of a null prefab");
				return null;
			}
			PrefabPool prefab_pool = PoolOf(prefab);
			Transform instance = prefab_pool.Take();
			if (instance == null) {
				GameObject go = Object.Instantiate(prefab.gameObject);
				go.name = prefab.name;
				instance = go.transform;
				prefab_pool.AddSpawned(instance);
			}
			instance.SetParent(parent != null ? parent : group, false);
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		/// <summary>Spawns the prefab of that name; null (with a warning) when the pool knows no such prefab.</summary>
		public Transform Spawn(string prefab_name, Vector3 pos, Quaternion rot, Transform parent)
		{
			Transform prefab;
			if (prefab_name == null || !prefabs.TryGetValue(prefab_name, out prefab)) {
				Debug.LogWarning("SpawnPool " + poolName + ": no prefab named " + prefab_name);
				return null;
			}
			return Spawn(prefab, pos, rot, parent);
		}

		/// <summary>True while instance is spawned from this pool (not despawned, not destroyed).</summary>
		public bool IsSpawned(Transform instance)
		{
			if (instance == null) return false;
			PrefabPool prefab_pool = PoolOfInstance(instance);
			return prefab_pool != null && prefab_pool.spawned.Contains(instance);
		}

		/// <summary>
		/// Returns a spawned instance to the pool: OnDespawned is broadcast, then it is deactivated and moved
		/// under this pool's object. An instance this pool did not spawn, or already despawned, is left alone.
		/// </summary>
		public void Despawn(Transform instance)
		{
			if (instance == null) return;
			PrefabPool prefab_pool = PoolOfInstance(instance);
			if (prefab_pool == null || !prefab_pool.spawned.Contains(instance)) {
				Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned from this pool");
				return;
			}
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			// OnDespawned may itself have despawned it (or destroyed it).
			if (instance == null || !prefab_pool.spawned.Contains(instance)) return;
			prefab_pool.MoveToDespawned(instance);
			instance.gameObject.SetActive(false);
			instance.SetParent(group, false);
		}

		/// <summary>Despawns after seconds of game time (at once for 0 or less), if it is still spawned then.</summary>
		public void Despawn(Transform instance, float seconds)
		{
			if (seconds <= 0f) {
				Despawn(instance);
				return;
			}
			if (!IsSpawned(instance)) return;
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (IsSpawned(instance)) {
				Despawn(instance);
			}
		}

		/// <summary>Despawns every instance this pool has spawned.</summary>
		public void DespawnAll()
		{
			var all = new List<Transform>();
			foreach (var prefab_pool in pool_list_) {
				prefab_pool.Prune();
				all.AddRange(prefab_pool.spawned);
			}
			foreach (var instance in all) {
				if (IsSpawned(instance)) Despawn(instance);
			}
		}
	}

	/// <summary>The prefabs of a SpawnPool by name.</summary>
	public class PrefabsDict : Dictionary<string, Transform>
	{
	}
}
