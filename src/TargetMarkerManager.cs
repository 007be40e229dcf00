/*
 * Shows and clears the battle targeting markers: advantage arrows spawned over characters, floor
 * circle effects under enemies, and the cursor and circle flags on each character's HP gauge.
 * MarkerActive targets one character and AllMarkerActive targets all enemies or all allies, living
 * or dead; both first call DespawnMarkers with floor circles kept, then rebuild. Floor circles are
 * tracked per character in an active and a deactive dictionary, and every spawned effect goes back
 * through effect_contorol_. currentMarkerSet limits the first arrow pass until MarkerHide clears
 * it, and a separate follow marker is shown or hidden on request.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetMarkerManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by the advantage value minus 1, so value 1 uses element 0 and value 0 spawns
	/// nothing.
	/// </summary>
	[SerializeField] private GameObject[] AdvantegeMarkers;
	[SerializeField] private GameObject MarkerCircleActive;
	[SerializeField] private GameObject MarkerCircleDeactive;
	[SerializeField] private BattleStateManager manager_ = null;
	[SerializeField] private BattleEffectControl effect_contorol_;
	[SerializeField] private FollowMarker target_marker_;

	/// <summary>
	/// Set after the first arrow pass in MarkerActive or AllMarkerActive with enemy true, and
	/// cleared only by MarkerHide.
	/// </summary>
	private bool currentMarkerSet = false;
	/// <summary>
	/// A character appears in at most one of the two dictionaries, because SetTargetCircleMarker
	/// removes the other kind before adding.
	/// </summary>
	private Dictionary<CharacterControl, Transform> current_circle_marker_dic_active = new Dictionary<CharacterControl, Transform>();
	private Dictionary<CharacterControl, Transform> current_circle_marker_dic_deactive = new Dictionary<CharacterControl, Transform>();
	private List<Transform> currentAdvantegeArrow = new List<Transform>();
	/// <summary>
	/// Local rotation applied to every newly spawned floor circle.
	/// </summary>
	private Vector3 target_init_angle = new Vector3( 90.0f, 0.0f, 0.0f );

	//MARK: -MarkerZONE
	
	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				MarkerHide()
	//用途：					マーカーを非表示
	//引数1：				bool cursor_marker カーソルマーカーを削除判断
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	public void MarkerHide( bool cursor_marker = true )
	{
		// Clearing the flag lets the next MarkerActive draw arrows again; floor circles are always
		// removed here, while cursor_marker false keeps HP gauge cursors on.
		currentMarkerSet = false;


		DespawnMarkers( true, cursor_marker );
	}
	
	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				MarkerActive()
	//用途：					マーカーを表示(対象をキャラクターに設定したとき)
	//引数1：				CharacterControl target 指定キャラクター
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	public void MarkerActive( CharacterControl target, bool dead_character_mark = false )
	{
		// Floor circles are kept so SetTargetCircleMarker can swap existing ones instead of
		// respawning them; arrows and gauge flags are cleared.
		DespawnMarkers( false );

		if( !currentMarkerSet )
		{
			SetAttributeAdvantageArrow( target );

			currentMarkerSet = true;
		}

		// Allies never keep floor circles on this path, so any left from an earlier call are
		// returned.
		foreach( var chara in manager_.player_list )
		{
			if( current_circle_marker_dic_active.ContainsKey( chara ) )
			{
				effect_contorol_.DespawnEffect( current_circle_marker_dic_active[ chara ] );
				current_circle_marker_dic_active.Remove( chara );	
			}	

			if( current_circle_marker_dic_deactive.ContainsKey( chara ) )
			{
				effect_contorol_.DespawnEffect( current_circle_marker_dic_deactive[ chara ] );
				current_circle_marker_dic_deactive.Remove( chara );	
			}	
		}

		// Kinds at or above KIND_ENEMY count as enemies: the acting character aims at the target,
		// the target gets an active circle and every other enemy a deactive one.
		if( target.KIND >= CharacterControl.NameTag.KIND_ENEMY )
		{
			manager_.action_chara_.AimTarget( target.ctrlTransform );

			foreach( var chara in manager_.enemy_list )
			{
				SetTargetCircleMarker( chara, chara == target );		
			}
		}
		else
		{
			// For an ally target all enemy circles are returned.
			foreach( var chara in manager_.enemy_list )
			{
				if( current_circle_marker_dic_active.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_active[ chara ] );
					current_circle_marker_dic_active.Remove( chara );	
				}	

				if( current_circle_marker_dic_deactive.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_deactive[ chara ] );
					current_circle_marker_dic_deactive.Remove( chara );	
				}	
			}

			if( dead_character_mark )
			{
				// DespawnMarkers just hid dead allies' gauges and disabled their colliders; this
				// turns both back on when dead allies are to be marked.
				foreach( var chara in manager_.dead_player_list )
				{
					chara.HPGauge.DisplayHPgauge( true );
					chara.ColliderEnable( true );
				}
			}
		}

		// Runs last in both branches, giving the target its gauge, cursor and an arrow.
		SetTargetMarker( target );
	}

	public void AllMarkerActive( bool enemy, bool dead_character_mark  )
	{
		DespawnMarkers( false );

		// Enemy mode gives every enemy an active circle and a cursor and removes all ally circles;
		// ally mode marks either the dead or the living list, never both, and removes all enemy
		// circles.
		if( enemy  )
		{
			if( !currentMarkerSet )
			{
				foreach( var chara in manager_.enemy_list )
				{
					SetAttributeAdvantageArrow( chara );	
				}

				currentMarkerSet  = true;
			}

			foreach( var chara in manager_.enemy_list )
			{
				SetTargetCircleMarker( chara, true );
				SetTargetMarker( chara );
			}

			foreach( var chara in manager_.player_list )
			{
				if( current_circle_marker_dic_active.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_active[ chara ] );
					current_circle_marker_dic_active.Remove( chara );	
				}	

				if( current_circle_marker_dic_deactive.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_deactive[ chara ] );
					current_circle_marker_dic_deactive.Remove( chara );	
				}	
			}
		}
		else
		{
			if( dead_character_mark )
			{
				foreach( var chara in manager_.dead_player_list )
				{
					SetTargetMarker( chara );
				}
			}
			else
			{
				foreach( var chara in manager_.player_list )
				{
					SetTargetMarker( chara );
				}				
			}

			foreach( var chara in manager_.enemy_list )
			{
				if( current_circle_marker_dic_active.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_active[ chara ] );
					current_circle_marker_dic_active.Remove( chara );	
				}	

				if( current_circle_marker_dic_deactive.ContainsKey( chara ) )
				{
					effect_contorol_.DespawnEffect( current_circle_marker_dic_deactive[ chara ] );
					current_circle_marker_dic_deactive.Remove( chara );	
				}	
			}
		}
	}

	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				DespawnMarkers()
	//用途：					マーカーを削除
	//引数1：				bool floor_circle フロアマーカーを削除判断
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	private void DespawnMarkers( bool floor_circle = true, bool cursor_marker = true )
	{
		// Arrows and gauge circle flags are always cleared, floor circles and cursors only when
		// asked, and dead allies always end with gauge hidden and collider off.
		DespawnAttributeAdvantageArrow();
	
		if( floor_circle )
		{
			DespawnFloorCircleMarker();
		}

		if( cursor_marker )
		{
			DespawnTargetCursorMarker();
		}

		DespawnCircleMarker();

		foreach( var chara in manager_.dead_player_list )
		{
			chara.HPGauge.SetCursorMarker( false );
			chara.HPGauge.DisplayHPgauge( false );
			chara.ColliderEnable( false );
		}
	}

	private void DespawnAttributeAdvantageArrow()
	{
		// Returns every tracked arrow, then empties the list so the next pass starts from none.
		foreach( var attribute in currentAdvantegeArrow )
			effect_contorol_.DespawnEffect( attribute );

		currentAdvantegeArrow.Clear();
	}
	
	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				DespawnFloorCircleMarker()
	//用途：					フロアマーカーを削除
	//引数1：				なし
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	private void DespawnFloorCircleMarker()
	{
		foreach( var marker in current_circle_marker_dic_active )
		{
			if( marker.Value != null )
			{
				effect_contorol_.DespawnEffect( marker.Value );
			}
		}	

		foreach( var marker in current_circle_marker_dic_deactive )
		{
			if( marker.Value != null )
			{
				effect_contorol_.DespawnEffect( marker.Value );
			}
		}

		// Cleared after both loops because changing a Dictionary while enumerating it throws an
		// InvalidOperationException.
		current_circle_marker_dic_active.Clear();
		current_circle_marker_dic_deactive.Clear();
	}
	
	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				DespawnTargetCursorMarker()
	//用途：					カーソルマーカー(対象マーカー)を削除
	//引数1：				なし
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	private void DespawnTargetCursorMarker()
	{
		// Covers living allies and enemies only; dead allies' cursors are turned off in
		// DespawnMarkers.
		foreach( var chara in manager_.player_list )
		{
			chara.HPGauge.SetCursorMarker( false );
		}
		
		foreach( var chara in manager_.enemy_list )
		{
			chara.HPGauge.SetCursorMarker( false );
		}
	}
	
	private void DespawnCircleMarker()
	{
		// Turns off the gauge circle flag for living allies, dead allies and enemies.
		foreach( var chara in manager_.player_list )
		{
			chara.HPGauge.SetTargetCircleMarker( false );
		}

		foreach( var chara in manager_.dead_player_list )
		{
			chara.HPGauge.SetTargetCircleMarker( false );
		}
		
		foreach( var chara in manager_.enemy_list )
		{
			chara.HPGauge.SetTargetCircleMarker( false );
		}
	}

	////////////////////////////////////////
	//项目编号：			CB1
	//函数名：				SetTargetMarker()
	//用途：					対象マーカー(対象カーソル)を生成
	//引数1：				CharacterControl target カーソルを合わせるキャラクター
	//返り値：				なし
	//最終作成日：			2014/02/28
	///////////////////////////////////////
	private void SetTargetMarker(CharacterControl target)
	{
		// Showing the gauge and enabling the collider also makes a dead ally visible and hittable
		// again.
		target.HPGauge.DisplayHPgauge( true );
		target.ColliderEnable( true );
		target.HPGauge.SetCursorMarker( true );
		// The gauge circle flag is on only for enemy kinds.
		target.HPGauge.SetTargetCircleMarker( target.KIND >= CharacterControl.NameTag.KIND_ENEMY );
		SetAttributeAdvantageArrow( target );
	}

	private void SetAttributeAdvantageArrow( CharacterControl target )
	{
		// Kinds at or below KIND_DUMMY never get an arrow.
		if( target.KIND <= CharacterControl.NameTag.KIND_DUMMY )
		{
			return;
		}

		Transform marker = null;
		// Advantage of the acting character against the target, cast to int; 0 means no arrow.
		int i = (int)manager_.attribute_determination.GetAdvantage( manager_.action_chara_, target );

		if( i != 0 )
		{
			marker = effect_contorol_.SpawnEffect( AdvantegeMarkers[ i - 1 ] );
			marker.parent = target.arrowAnchor;
			marker.localEulerAngles = Vector3.zero;

			// Divides out the target's x scale and shrinks by 3: a target scaled 2 gets a local
			// scale of 1/6.
			marker.localScale = ( Vector3.one / target.ctrlTransform.localScale.x ) / 3.0f;
			marker.localPosition = new Vector3( 0.0f, 0.1f, -1.0f );
			currentAdvantegeArrow.Add( marker );
		}
	}

	private void SetTargetCircleMarker( CharacterControl target, bool target_active )
	{
		Transform marker = null;

		if( target_active )
		{
			// Active request: drop any deactive circle, keep an existing active one untouched,
			// otherwise spawn one.
			if( current_circle_marker_dic_deactive.ContainsKey( target ) )
			{
				effect_contorol_.DespawnEffect( current_circle_marker_dic_deactive[ target ] );
				current_circle_marker_dic_deactive.Remove( target );	
			}	

			if( current_circle_marker_dic_active.ContainsKey( target ) )
			{
				// Returning here leaves the existing circle's parent, rotation and scale as they
				// were.
				return;
			}
			else
			{
				marker = effect_contorol_.SpawnEffect( MarkerCircleActive );
				current_circle_marker_dic_active.Add( target, marker );
			}
		}
		else
		{
			// Deactive request mirrors the active path with the dictionaries swapped.
			if( current_circle_marker_dic_active.ContainsKey( target ) )
			{
				effect_contorol_.DespawnEffect( current_circle_marker_dic_active[ target ] );
				current_circle_marker_dic_active.Remove( target );	
			}	

			if( current_circle_marker_dic_deactive.ContainsKey( target ) )
			{
				return;
			}
			else
			{
				marker = effect_contorol_.SpawnEffect( MarkerCircleDeactive );	
				current_circle_marker_dic_deactive.Add( target, marker );
			}
		}

		// A new circle is parented to the character, turned by target_init_angle, halved in scale
		// and lifted 0.01 up.
		marker.parent = target.transform;
		marker.localEulerAngles = target_init_angle; 
		marker.localScale = Vector3.one / 2.0f;
		if( marker != null )
			marker.localPosition = Vector3.up * 0.01f;
	}
	
	////////////////////////////////////////
	//項目編号：			CB3
	//関数名：				SetFollowMarker()
	//用途	：					フォローマーカー設定
	//引数	：				指定キャラクター
	//戻り値：				なし
	//最終更新日：		2014/03/02
	///////////////////////////////////////
	public void SetFollowMarker( CharacterControl target )
	{
		// Sets the target before showing, so the marker never appears on the old target;
		// OffTargetFollowMarker hides it without changing the target.
		target_marker_.SetTarget( target );
		target_marker_.SetActive( true );
	}

	////////////////////////////////////////
	//項目番号：			BC3
	//関数名：				OffTargetFollowMarker()
	//用途：					フォローマーカー非表示
	//引数1：				なし
	//返り値：				なし
	//最終更新日：		2014/03/02
	///////////////////////////////////////
	public void OffTargetFollowMarker()
	{
		target_marker_.SetActive( false );
	}
}
