// Stands in for the PathologicalGames PoolManager plug-in's PoolManager: the table of every SpawnPool by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every live SpawnPool, by pool name.</summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>The SpawnPools by name; a pool enters when it wakes and leaves when its object is destroyed.</summary>
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools_ = new Dictionary<string, SpawnPool>();

		/// <summary>A new SpawnPool on a new object named pool_name + "Pool".</summary>
		public SpawnPool Create(string pool_name)
		{
			var go = new GameObject(pool_name + "Pool");
			var pool = go.AddComponent<SpawnPool>();
			pool.poolName = pool_name;
			Register(pool);
			return pool;
		}

		internal void Register(SpawnPool pool)
		{
			// The newest pool of a name wins: a pool whose object is still being destroyed gives way.
			pools_[pool.poolName] = pool;
		}

		internal void Unregister(SpawnPool pool)
		{
			SpawnPool known;
			if (pools_.TryGetValue(pool.poolName, out known) && (known == pool || known == null)) {
				pools_.Remove(pool.poolName);
			}
		}
	}
}
