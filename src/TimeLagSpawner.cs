/*
 * Spawns prefab groups one entry at a time under this transform through the shared pool, waiting
 * each entry's delay first, and records every instance so Stop can return them all. Play runs
 * SpawnFlow on the game's coroutine manager and sets isPlaying. isPlaying stays true after the
 * flow ends, so Play does nothing again until Stop has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TimeLagSpawner : MonoBehaviour
{
    [Serializable]
    public class SpawnInfo
    {

        [Header("直前のSpawn完了からの待ち時間")]
        public float        delay_;

        public List<Transform> prefabs_;
        public Vector3         offset_;
        public Vector3         rotation_;

        public string       se_name_;
        public Vector3      scale_  = Vector3.one;
    }

    public string spawn_tag_ = "Menu";
    [SerializeField] protected bool auto_play_on_spawned_;
    [SerializeField] protected List<SpawnInfo>  spawn_info_list_;

    protected List<Transform> spawned_prefabs_   = new List<Transform>();

    protected ManagedCoroutine spawn_coroutine_;

    public bool isPlaying { get; private set; }

    public virtual void Play()
    {
        if( isPlaying ){ return; }
        isPlaying           = true;

        spawn_coroutine_    = coroutine_manager.Run( SpawnFlow() );
    }

    protected IEnumerator SpawnFlow()
    {
        for( var i = 0; i < spawn_info_list_.Count; i ++ ){
            var current_info = spawn_info_list_[ i ];
            if( current_info.delay_ > 0f ){
                yield return new WaitForSeconds( current_info.delay_ );
            }

            foreach( var prefab in current_info.prefabs_ ){
                var spawned = pool_system.Spawn( spawn_tag_, prefab, Vector3.zero, Quaternion.identity, transform );
                // The pool places the instance at the origin; offset, rotation and scale are then
                // set in local space relative to this transform.
                spawned.localPosition   = current_info.offset_;
                spawned.localRotation   = Quaternion.Euler( current_info.rotation_ );
                spawned.localScale      = current_info.scale_;

                spawned_prefabs_.Add( spawned );

                var animator = spawned.GetComponent< Animator >();
                if( animator != null ){
                    // Evaluating the animator at zero elapsed time applies its starting pose
                    // before the first render.
                    animator.Update(0f);
                }
            }

            if( !string.IsNullOrEmpty( current_info.se_name_ ) ){
                GameSystem.instance.sound_ctrl.PlaySE( current_info.se_name_ );
            }
        }

        // Cleared so Stop skips stopping a flow that has already finished; isPlaying stays set.
        spawn_coroutine_ = null;
    }

    public virtual void Stop()
    {
        if( !isPlaying ){ return; }

        if( spawn_coroutine_ != null ){
            coroutine_manager.Stop( spawn_coroutine_ );
            spawn_coroutine_ = null;
        }

        // Returns every instance spawned so far with zero delay, including those from a run
        // stopped partway.
        spawned_prefabs_.ForEach( instance => pool_system.Despawn( spawn_tag_, instance, 0f ) );
        spawned_prefabs_.Clear();

        isPlaying = false;
    }

    protected PoolSystem pool_system {
        get { return GameSystem.instance.pool_system; }
    }

    protected CoroutineManager coroutine_manager {
        get { return GameSystem.instance.coroutine_manager; }
    }


}
