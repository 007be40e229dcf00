/*
 * Plays a rarity-driven star effect. Play places six frame markers in the UI layer by projecting
 * each locator slot from the effect camera into the UI camera. It then spawns rarity-1 stars at
 * once with their animation and particles switched off, and DelaySpawn adds the star for slot
 * rarity-1 after star_delay_. Every spawned transform is tracked in one list so Stop can return
 * them all to the pool. InitCamera must run before Play, because the frame placement reads both
 * cameras.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EvolutionEffectPlayer : TimeLagSpawner 
{
	//星たち
	[SerializeField]
	private Transform star_prefab_ ;

	[SerializeField]
	private Transform star_frame_prefab_ ;

	[SerializeField]
	private double after_anime_time_ ;

	[SerializeField]
	private float star_delay_ ;

	[SerializeField]
	private List<float> locator_x_ ;

	[SerializeField]
	private float locator_y_ ;

	/// <summary>
	/// Holds both frames and stars from one Play run. Stop despawns each of them under spawn_tag_
	/// and then empties the list.
	/// </summary>
	private List<Transform> spawned_stars_ = new List<Transform>() ;

	private Camera ui_camera_ ;

	private Camera effect_camera_ ;

	private Transform star_frame_parent_ ;

	public void InitCamera( Camera ui_camera , Camera effect_camera , Transform star_frame_parent )
	{
		ui_camera_ = ui_camera ;
		effect_camera_ = effect_camera ;
		star_frame_parent_ = star_frame_parent ;
	}

	public void  Play( int rarity )
	{
		// A second Play while the effect runs is ignored, so frames and stars are not spawned
		// twice.
		if( isPlaying )
		{
			return ;
		}
		base.Play() ;

		var original_pos = transform.position ;
		var original_scale = transform.lossyScale ;
		var original_qt = transform.rotation ;

		// One frame is placed per locator slot 0 to 5, so locator_x_ needs at least six entries or
		// the index throws.
		for( int i = 0 ; i < 6 ; ++ i )
		{
			var frame = pool_system.Spawn( spawn_tag_ , star_frame_prefab_ , Vector3.zero , Quaternion.identity , star_frame_parent_ ) ;
			frame.localScale = Vector3.one ;
			frame.localPosition = Vector3.zero ;
			spawned_stars_.Add( frame ) ;

			var star_model_pos = new Vector3( locator_x_[i] , locator_y_ ) ;
			var star_model_scaled = Vector3.Scale( star_model_pos , original_scale ) ;
			// The locator is scaled by this object's world scale, rotated, then offset from its
			// position, turning the star's local slot into a world point seen by the effect
			// camera.
			var star_model_3d_pos = original_pos + original_qt * star_model_scaled ;

			// The effect camera turns the world point into screen coordinates, whose z is the
			// distance from that camera.
			var star_model_screen_pos = effect_camera_.WorldToScreenPoint( star_model_3d_pos ) ;

			// The UI camera maps the same screen point back into its own world space, so the frame
			// sits over the star as drawn on screen.
			var star_ui_pos = ui_camera_.ScreenToWorldPoint( star_model_screen_pos ) ;

			frame.position = star_ui_pos ;
		}

		// Fills slots 0 to rarity-2. For rarity 3 that is slots 0 and 1, and DelaySpawn adds slot
		// 2. For rarity 1 this loop spawns nothing.
		for( int i = 0 ; i < rarity - 1 ; ++ i )
		{
			var star = pool_system.Spawn( spawn_tag_ , star_prefab_ , Vector3.zero , Quaternion.Euler( 0 , 180 , 0 ) , transform ) ;
			spawned_stars_.Add( star ) ;
			star.localPosition = new Vector3( locator_x_[i] , locator_y_ ) ;
			
			var animator = star.GetComponent< Animator >() ;
			if( i < rarity - 1 )
			{
				// These pre-placed stars show with their animator stopped and child particle
				// objects inactive, while the delayed star is left running.
				animator.Stop() ;
				
				foreach( var particle in animator.GetComponentsInChildren< ParticleSystem >() )
				{
					particle.gameObject.SetActive( false ) ;
				}
			}
		}

		StartCoroutine( DelaySpawn( rarity ) ) ;
	}

	/// <summary>
	/// Waits star_delay_ seconds, then spawns the final star at locator slot rarity-1 under this
	/// transform and records it for Stop.
	/// </summary>
	protected IEnumerator DelaySpawn( int rarity )
	{
		yield return new WaitForSeconds( star_delay_ ) ;

		var spawned = pool_system.Spawn( spawn_tag_ , star_prefab_ , Vector3.zero , Quaternion.Euler( 0 , 180 , 0 ) , transform ) ;		
		spawned.localPosition = new Vector3( locator_x_[rarity - 1] , locator_y_ ) ;
		spawned_stars_.Add( spawned ) ;
	}

	/// <summary>
	/// Despawns with zero delay whatever Play and DelaySpawn have recorded up to now, then clears
	/// the list.
	/// </summary>
	public override void  Stop()
	{
		base.Stop() ;

		foreach( var star in spawned_stars_ )
		{
			pool_system.Despawn( spawn_tag_ , star , 0.0f ) ;
		}
		spawned_stars_.Clear() ;
	}
}
