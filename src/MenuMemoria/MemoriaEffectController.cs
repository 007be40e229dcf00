using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// The memoria screen's effects. Play shows the effect of a kind (by rarity when it has one
	/// per rarity) under effect_root_ and Stop removes it; Load spawns the effects of a tab's
	/// presentation into spawn_effect_list and Release removes them.
	/// </summary>
	public class MemoriaEffectController : MonoBehaviour
	{
		public enum MemoriaEffectType
		{
			Powerup = 0,
			Evolution = 1,
			RaiseRack = 2,
			SymbolSucceeded = 3,
			SymbolFailed = 4,
		}

		/// <summary>
		/// Prefabs of one effect kind; with several, the rarity picks one (clamped).
		/// </summary>
		[System.Serializable]
		public class EffectPrefabs
		{
			public MemoriaEffectType type_;
			public List<Transform> prefabs_ = new List<Transform>();
		}

		/// <summary>
		/// Prefabs of a tab's presentation (Load).
		/// </summary>
		[System.Serializable]
		public class TabEffectPrefabs
		{
			public TabType tab_;
			public List<Transform> prefabs_ = new List<Transform>();
		}

		[SerializeField, HideInInspector]
		private Transform effect_root_;

		[SerializeField]
		private List<EffectPrefabs> effect_prefabs_ = new List<EffectPrefabs>();

		[SerializeField]
		private List<TabEffectPrefabs> tab_effect_prefabs_ = new List<TabEffectPrefabs>();

		/// <summary>
		/// Effects spawned by Load, in prefab order.
		/// </summary>
		public List<Transform> spawn_effect_list = new List<Transform>();

		private Dictionary<MemoriaEffectType, Transform> playing_ = new Dictionary<MemoriaEffectType, Transform>();

		private const string kPoolTag = "Memoria";

		private Transform root { get { return effect_root_ != null ? effect_root_ : transform; } }

		/// <summary>
		/// Clears every effect (screen start).
		/// </summary>
		public void Init()
		{
			foreach (MemoriaEffectType type in new List<MemoriaEffectType>(playing_.Keys)) Stop(type);
			Release();
		}

		public bool IsPlaying(MemoriaEffectType type)
		{
			return playing_.ContainsKey(type);
		}

		public void Play(MemoriaEffectType type, int rare = 0)
		{
			Stop(type);
			EffectPrefabs prefabs = effect_prefabs_.Find(p => p.type_ == type);
			if (prefabs == null || prefabs.prefabs_.Count == 0) return;
			Transform prefab = prefabs.prefabs_[Mathf.Clamp(rare, 0, prefabs.prefabs_.Count - 1)];
			if (prefab == null) return;
			Transform effect = Spawn(prefab);
			if (effect != null) playing_[type] = effect;
		}

		public void Stop(MemoriaEffectType type)
		{
			Transform effect;
			if (!playing_.TryGetValue(type, out effect)) return;
			playing_.Remove(type);
			Despawn(effect);
		}

		/// <summary>
		/// Spawns the effects of tab's presentation.
		/// </summary>
		public void Load(TabType tab)
		{
			Release();
			TabEffectPrefabs prefabs = tab_effect_prefabs_.Find(p => p.tab_ == tab);
			if (prefabs == null) return;
			foreach (Transform prefab in prefabs.prefabs_)
			{
				if (prefab == null) continue;
				Transform effect = Spawn(prefab);
				if (effect != null) spawn_effect_list.Add(effect);
			}
		}

		/// <summary>
		/// Removes the effects Load spawned.
		/// </summary>
		public void Release()
		{
			foreach (Transform effect in spawn_effect_list) Despawn(effect);
			spawn_effect_list.Clear();
		}

		private Transform Spawn(Transform prefab)
		{
			PoolSystem pool = GameSystem.instance.pool_system;
			Transform effect = pool.Spawn(kPoolTag, prefab, Vector3.zero, Quaternion.identity, root);
			if (effect == null) return null;
			effect.localPosition = Vector3.zero;
			effect.localScale = Vector3.one;
			return effect;
		}

		private void Despawn(Transform effect)
		{
			if (effect == null) return;
			GameSystem.instance.pool_system.Despawn(kPoolTag, effect, 0.0f);
		}
	}
}
