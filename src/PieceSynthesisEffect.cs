/*
 * Plays the synthesis particle effect on spawn and sets is_end once every particle system in it
 * has stopped. Reset despawns any effect left from an earlier spawn, so the pooled object can be
 * spawned again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PieceSynthesisEffect : MenuPrefabBase 
{
	private PoolSystem pool_;
	private Transform spawn_effect_;
	[SerializeField]
	private Transform effect_;
	private List<ParticleSystem> particle_system_list_ = new List<ParticleSystem>();

	private bool is_end_;
	public bool is_end { get { return is_end_; } }

	private void OnSpawned()
	{
		Reset();
		pool_ = GameSystem.instance.pool_system;

		GameSystem.instance.sound_ctrl.PlaySE("se_co_0008",false);

		spawn_effect_ = pool_.Spawn(
			"Menu",
			effect_,
			Vector3.zero,
			Quaternion.identity,
			transform
			);
		spawn_effect_.localPosition = new Vector3(-300, 100 ,0);
		spawn_effect_.localScale = Vector3.one;
		
		ParticleSystem[] emitters = spawn_effect_.GetComponentsInChildren<ParticleSystem>();
		particle_system_list_ = new List<ParticleSystem>( emitters );

		StartCoroutine( WaitEffectEnd());
	}

	private IEnumerator WaitEffectEnd()
	{
		// Systems are checked in order, each waiting until it has stopped and then one more frame.
		// With 3 systems, the flag is therefore set at least 3 frames later.
		foreach(ParticleSystem system in particle_system_list_)
		{
			while(true)
			{
				if( system.isStopped)
				{
					break;
				}
				yield return null;
			}
			yield return null;
		}
		is_end_ = true;
	}

	private void Reset()
	{
		if( spawn_effect_ != null)
		{
			pool_.Despawn( "Menu", spawn_effect_, 0.0f );
		}
		particle_system_list_.Clear();
		is_end_ = false;
	}
}
