/*
 * Gacha result capsule. CreateIcon spawns the won weapon or costume icon from the pool and parks
 * it far above its slot. OpenCapsule then runs WaitAnime, which hides the capsule sprite, moves
 * the icon into place and invokes the callback. Call SetSpriteName and SetNew before CreateIcon,
 * because CreateIcon copies the stored rare_ and new_flag_ onto the icon. Skip sets skip_flag_,
 * which WaitAnime polls to cut its waits short, and shows any existing icon at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuGachaCapsule : MonoBehaviour
{
	public MenuGachaCapsuleCallBack call_back_;
	PoolSystem pool_;
		
	[SerializeField]
	UISprite capsule_icon_;
	[SerializeField]
	Transform openeffect_prefab_;
	Transform openeffect_tf_;
	[SerializeField]
	Transform[] auraeffect_prefab_;
	Transform auraeffect_tf_;
	[SerializeField]
	Transform auraeffect_parent_tf_;
	
	float remote_y_ = 1000.0f;	// どのくらい画面外に放り投げておくか
	[SerializeField]
	List<Transform> prefab_list_ = new List<Transform>();

	[SerializeField]
	GameObject new_label_;

	// 処理順序逆転することがあるので、値で保持しておく
	bool new_flag_;
	int rare_;
	int level_;

	[HideInInspector]
	public bool skip_flag_ = false;
	
	public GetGachaItemData item_data_;
	
	int item_kind_;
	
	Transform icon_;
	void Awake()
	{
		pool_ = GameSystem.instance.pool_system;
	}
	
	// 生成とアニメ開始
	public void CreateIcon( int item_kind, GetGachaItemData item_data, MenuGachaCapsuleCallBack in_call_back )
	{
		call_back_ = in_call_back;
		// Index into prefab_list_: 0 for a weapon, 1 for a costume. An unknown kind logs a warning
		// and keeps 0.
		int icon_num = 0;
		// Despawns any previous icon and clears skip_flag_ before the new icon is spawned.
		Reset();

		item_data_ = item_data;
		item_kind_ = item_kind;


		// どのアイコンを出すか判別
		if( item_kind == MenuGachaSelectedListData.Kind.weapon ) icon_num = 0;
		else if( item_kind == MenuGachaSelectedListData.Kind.costume ) icon_num = 1;
		else Debug.LogWarning( "Invalied Type " + item_kind );

		// アイコン出力
		icon_ = pool_.Spawn("Menu", prefab_list_[icon_num], Vector3.zero, Quaternion.identity, this.transform);
		// With remote_y_ at 1000 the icon sits at y 990, out of view, until the reveal moves it to
		// y -10.
		icon_.transform.localPosition = new Vector3( 0, -10.0f + remote_y_, 0 );
		icon_.transform.localScale = Vector3.one;
		icon_.gameObject.SetActive( true );

		// Besides building the param, this stores the item level in level_, which SetLevel uses
		// below.
		UserEquipParam p = SetUserEquipParam( item_kind, item_data );

		if( item_kind == MenuGachaSelectedListData.Kind.weapon ){
			MenuEquipIcon ctrl = null;
			ctrl = icon_.GetComponent<MenuEquipIcon>();
			ctrl.InitIcon( p );
			ctrl.SetNewIcon( new_flag_ );
			ctrl.SetRare( rare_ );
			ctrl.SetLevel( level_ );
		}else if( item_kind == MenuGachaSelectedListData.Kind.costume ){
			MenuEquipIcon ctrl = null;
			ctrl = icon_.GetComponent<MenuEquipIcon>();
			ctrl.InitIcon( p );
			ctrl.SetNewIcon( new_flag_ );
			ctrl.SetRare( rare_ );
			ctrl.SetLevel( level_ );
		}
		
		capsule_icon_.gameObject.SetActive(true);

		DataSystem data_system = GameSystem.instance.data_system;
		if( item_kind == MenuGachaSelectedListData.Kind.weapon ){
			DictionaryWeapon d = null;
			d = data_system.dictionary_data_system.GetWeaponDictionary( p.id );
			if( d == null ) return;
		}else if( item_kind == MenuGachaSelectedListData.Kind.costume ){
			DictionaryCostume d = null;
			d = data_system.dictionary_data_system.GetCostumeDictionary( p.id );
			if( d == null ) return;
		}
	}
	
	/// <summary>
	/// Copies id, level, new flag and rarity from the drawn item. rack is fixed at 1 and skill
	/// levels are cleared.
	/// </summary>
	UserEquipParam SetUserEquipParam( int item_kind, GetGachaItemData item_data )
	{
		UserEquipParam p = new UserEquipParam();
		p.id = item_data.item_id_;
		p.level = item_data.level;
		level_ = p.level;
		p.new_flag = item_data.new_get;
		p.rare = item_data.rare;
		p.rack = 1;
		p.skill_level.Clear();
		
		return p;
	}
	
	public void OpenCapsule( System.Action call_back, bool quick = false )
	{
		StartCoroutine( WaitAnime( call_back, quick ) );
	}
	
	IEnumerator WaitAnime( System.Action call_back, bool quick = false )
	{
		bool open_effect = true;

		// open_effect is false only for a quick open of an item whose still flag is off. That case
		// swaps straight to the icon with no sound and no wait.
		if( item_data_.still || !quick )
		{
			open_effect = true;
		}
		else
		{
			open_effect = false;
		}
		
		if( open_effect )
		{
			// カプセル開ける音SE
			GameSystem.instance.data_system.gacha_system.gacha_sound_manager.PlaySEGachaOpenCapsule();

			// エフェクト出力
			if( !quick && !skip_flag_ )
			{
				openeffect_tf_ = pool_.Spawn("Menu", openeffect_prefab_, Vector3.zero, Quaternion.identity, this.transform);
				openeffect_tf_.localPosition = new Vector3( 0, -10.0f, 0 );
				openeffect_tf_.localScale = Vector3.one;
				openeffect_tf_.gameObject.AddComponent<RenderFrontThanNGUI>();
				
				// 0.3秒経過で光り終わる
				for( int i=0; i<3; i++ )
				{
					// Checking skip_flag_ before each 0.1 s step lets Skip end the 0.3 s wait
					// within one step.
					if( skip_flag_ )
					{
						break;
					}
					yield return new WaitForSeconds(0.1f);
				}
			}

			// カプセル消去
			capsule_icon_.gameObject.SetActive(false);
			
			// 武器・衣装出現
			icon_.localScale = Vector3.one;
			icon_.transform.localPosition = new Vector3( 0, -10.0f, 0 );
			
			// エフェクト消去
			if( !quick && !skip_flag_ )
			{
				// ちょっと待って
				for( int i=0; i<7; i++ )
				{
					// Waits up to 0.7 s more, so a full non-quick open takes about 1.0 s before
					// the callback.
					if( skip_flag_ )
					{
						break;
					}
					yield return new WaitForSeconds(0.1f);
				}
			}
			
			icon_.gameObject.SetActive( true );
			
			// スキップしようとしていると、すでにdespawnされていることがあるので、nullチェック追加
			if( openeffect_tf_ != null )
			{
				pool_.Despawn("Menu", openeffect_tf_, 0.0f);
				openeffect_tf_ = null;
			}
		}
		else
		{
			icon_.gameObject.SetActive( true );
			capsule_icon_.gameObject.SetActive(false);
			icon_.transform.localPosition = new Vector3( 0, -10.0f, 0 );
		}

		// 登録したあとで保持していたデータがついてこないので…
		new_flag_ = false;		
		call_back.Invoke();
	}
	
	// タップ時にスキップしてしまう
	public void Skip()
	{
		if( icon_ != null )
		{
			icon_.transform.localScale = Vector3.one;
			icon_.gameObject.SetActive( true );
			capsule_icon_.gameObject.SetActive( false );
			icon_.localPosition = new Vector3( 0, -10.0f, 0 );
		}
		
		if( openeffect_tf_ != null )
		{
			// The effect is hidden by moving it and scaling it to zero rather than despawning it,
			// so the despawn at the end of WaitAnime still releases it.
			openeffect_tf_.localPosition = new Vector3( 0, -1000, 0 );
			openeffect_tf_.localScale = Vector3.zero;
		}
		
		skip_flag_ = true;
	}
	/// <summary>
	/// Rarity 5, 4 and 3 pick rare04, rare03 and rare02; any other value gets rare01. rare_ is kept
	/// for CreateIcon.
	/// </summary>
	public void SetSpriteName( int rare )
	{
		if( rare == 5 )
		{
			capsule_icon_.spriteName = "gacha_capsule_rare04";
		}
		else if( rare == 4 )
		{
			capsule_icon_.spriteName = "gacha_capsule_rare03";
		}
		else if( rare == 3 )
		{
			capsule_icon_.spriteName = "gacha_capsule_rare02";
		}
		else
		{
			capsule_icon_.spriteName = "gacha_capsule_rare01";
		}
		
		rare_ = rare;
	}

	/// <summary>
	/// Only rarity 5 and 4 get an aura, using prefab 1 and 0. Any earlier aura is despawned first,
	/// so repeated calls leave at most one.
	/// </summary>
	public void SetCapsuleAura( int rare )
	{
		int idx = -1;
		if( rare == 5 )
		{
			idx = 1;
		}
		else if( rare == 4 )
		{
			idx = 0;
		}
		
		if( auraeffect_tf_ != null )
		{
			pool_.Despawn("Gacha", auraeffect_tf_, 0.0f);
			auraeffect_tf_ = null;
		}
		
		if( idx >= 0 )
		{
			auraeffect_tf_ = pool_.Spawn("Gacha", auraeffect_prefab_[idx], Vector3.zero, Quaternion.identity, this.transform);
			auraeffect_tf_.parent = auraeffect_parent_tf_;
			auraeffect_tf_.localPosition = new Vector3( 0, -10.0f, 0 );
			auraeffect_tf_.localScale = Vector3.one;
			auraeffect_tf_.gameObject.AddComponent<MenuGachaRenderCtrl>();
		}
	}

	public void SetNew( bool new_flag )
	{
		new_flag_ = new_flag;
	}
	/// <summary>
	/// Needs icon_ from CreateIcon. After WaitAnime, new_flag_ is false, so this clears the mark
	/// unless SetNew has run again.
	/// </summary>
	public void UpdateNew()
	{
		if( item_kind_ == MenuGachaSelectedListData.Kind.weapon )
		{
			MenuEquipIcon ctrl = null;
			ctrl = icon_.GetComponent<MenuEquipIcon>();
			ctrl.SetNewIcon( new_flag_ );
		}
		else if( item_kind_ == MenuGachaSelectedListData.Kind.costume )
		{
			MenuEquipIcon ctrl = null;
			ctrl = icon_.GetComponent<MenuEquipIcon>();
			ctrl.SetNewIcon( new_flag_ );
		}
	}
	
	public void Reset()
	{
		skip_flag_ = false;		
		capsule_icon_.gameObject.SetActive(true);

		// The icon goes back to the Menu pool. icon_ is set to null so Skip and later Resets
		// ignore it.
		if( icon_ != null )
		{
			pool_.Despawn("Menu", icon_, 0.0f);
			icon_ = null;
		}

		new_label_.SetActive( false );
	}

	void PushLongCapsule()
	{
		call_back_.Invoke( item_data_ );
	}
}
