/*
 * Shows the battle HUD's treasure counters. InitBattleTypeRender picks which counter bodies are
 * visible for the current battle type. SetTresureItemNumber takes counts from the stored battle
 * data and, when a BattleStateManager is passed, adds the drops of the running battle, then sends
 * each count through SetTreasureNumber. A changed counter with effects enabled spawns a pop effect
 * under that counter's body, which a coroutine destroys after delete_effect_time seconds, and
 * raises se_flag so at most one sound plays per update call. The enum values index the serialized
 * body, label and effect-prefab lists, so those lists must follow the enum order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlUITresureBoxInfo : BattleUIBase
{
	/// <summary>
	/// Each value is an index into treasure_item_body, treasure_item_label and get_effect_prefab;
	/// SetTreasureNumber never spawns an effect for kLIMIT_TURN.
	/// </summary>
	public enum BATTLE_UI_TREASURE : int
	{
		kNORMAL_TREASURE_BOX = 0,
		kRARE_TREASURE_BOX,
		kPOWERUP_STONE,
		kSPEEDRUN_POINT,
		kLIMIT_TURN,
		kMax
	};

	[SerializeField] private Transform tresurebox_prefab_;					// 宝箱情報UI
	
	[SerializeField]
	List<GameObject>	treasure_item_body		= new List<GameObject>();	// 宝箱情報UIそれぞれの中身
	[SerializeField]
	List<UILabel>		treasure_item_label		= new List<UILabel>();		// 宝箱情報UI文字

	[SerializeField]
	List<GameObject>	get_effect_prefab		= new List<GameObject>();		// ポップエフェクト

	/// <summary>
	/// DeleteEffect destroys entries by index but never removes them, so indexes handed out stay
	/// valid until InitBattleTypeRender clears the list.
	/// </summary>
	List<GameObject>	get_effect				= new List<GameObject>();		// ポップエフェクト
	/// <summary>
	/// Seconds DeleteEffect waits before destroying a spawned effect.
	/// </summary>
	int					delete_effect_time		= 3;							// ポップエフェクト削除時間

	/// <summary>
	/// Raised by SetTreasureNumber when an effect fires, then read and cleared at the end of
	/// SetTresureItemNumber.
	/// </summary>
	bool				se_flag					= false;						// SEフラグ
	
	
	public Transform GetTresureBoxInfo(){ return tresurebox_prefab_; }

	public Transform InitBattleTypeRender()
	{
		// The turn-limit counter is shown in every battle type; a battle type outside the three
		// cases below leaves the other bodies as they were.
		treasure_item_body[(int)BATTLE_UI_TREASURE.kLIMIT_TURN].SetActive(true);

		switch(GameSystem.instance.data_system.battle_data_system.battle_type)
		{
			//通常バトル
			case BattleDataSystem.BATTLE_TYPE.NORMAL:
				treasure_item_body[(int)BATTLE_UI_TREASURE.kNORMAL_TREASURE_BOX].SetActive(true);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kRARE_TREASURE_BOX].SetActive(true);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kPOWERUP_STONE].SetActive(true);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kSPEEDRUN_POINT].SetActive(false);
			break;
				
			//スピードラン
			case BattleDataSystem.BATTLE_TYPE.SPEED_RUN:
				treasure_item_body[(int)BATTLE_UI_TREASURE.kNORMAL_TREASURE_BOX].SetActive(false);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kRARE_TREASURE_BOX].SetActive(false);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kPOWERUP_STONE].SetActive(true);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kSPEEDRUN_POINT].SetActive(true);
			break;

				//アリーナ
			case BattleDataSystem.BATTLE_TYPE.ARENA:
				// Arena shows only the turn limit.
				treasure_item_body[(int)BATTLE_UI_TREASURE.kNORMAL_TREASURE_BOX].SetActive(false);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kRARE_TREASURE_BOX].SetActive(false);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kPOWERUP_STONE].SetActive(false);
				treasure_item_body[(int)BATTLE_UI_TREASURE.kSPEEDRUN_POINT].SetActive(false);
			break;

		}

		get_effect.Clear();

		return tresurebox_prefab_;
	}	

	/// <summary>
	/// 財宝個数表示
	/// </summary>
	void SetTreasureNumber( BATTLE_UI_TREASURE treasure, int item_count, bool effect_flag)
	{
		if( treasure == BATTLE_UI_TREASURE.kPOWERUP_STONE || treasure == BATTLE_UI_TREASURE.kSPEEDRUN_POINT )
		{
			// The label is compared in N0 form because that is how it was written, e.g. 1234
			// becomes "1,234" with a culture that groups by thousands; comparing plain ToString
			// would differ every time.
			if( treasure_item_label[(int)treasure].text != item_count.ToString("N0") )
			{
				if(effect_flag)
				{
					se_flag = true;
					TreasureItemGetEffectInit(treasure);
				}
			}
			
			treasure_item_label[(int)treasure].text = item_count.ToString("N0");
		}
		else if( treasure == BATTLE_UI_TREASURE.kLIMIT_TURN )
		{
			// The turn limit is rewritten on every call and never triggers an effect or sound.
			treasure_item_label[(int)treasure].text = item_count.ToString();
		}
		else
		{
			// Box counts are written with plain ToString, so they are compared in the same format.
			if( treasure_item_label[(int)treasure].text != item_count.ToString() )
			{
				if(effect_flag)
				{
					se_flag = true;
					TreasureItemGetEffectInit(treasure);
				}
			}
			
			treasure_item_label[(int)treasure].text = item_count.ToString();
		}
		
	}

	/// <summary>
	/// 財宝ポップ
	/// </summary>
	public void TreasureItemGetEffectInit( BATTLE_UI_TREASURE treasure_num )
	{
		
		//エフェクト発生
		GameObject eff = Instantiate(get_effect_prefab[(int)treasure_num]) as GameObject;
		get_effect.Add(eff);

		// nun is the index of the effect just added; StartCoroutine looks DeleteEffect up by its
		// name string, so that method must keep its name and single int parameter.
		int nun = get_effect.Count - 1;
		get_effect[nun].transform.parent = treasure_item_body[(int)treasure_num].transform;
		// Sits at the centre of the counter body, one unit forward on z.
		get_effect[nun].gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);

		StartCoroutine("DeleteEffect", nun );
	}
	/// <summary>
	/// Destroys the effect at the index it was given at spawn time; the list slot keeps the
	/// destroyed reference.
	/// </summary>
	public virtual IEnumerator DeleteEffect( int num)
	{
		yield return new WaitForSeconds(delete_effect_time);
		
		Destroy(get_effect[num]);
	
		
		yield break;
	}


	/// <summary>
	/// お宝数更新
	/// </summary>
	public void SetTresureItemNumber(bool effect, BattleStateManager context = null)
	{
		// Rarity 0 is the normal box; rarities 1 and 2 are summed into the single rare-box
		// counter.
		int normal_tresure_box_num		= 0;			//ドロップしたアイテムを加算
		int normal_tresure_box			= GameSystem.instance.data_system.battle_data_system.GetItemRarityNum(normal_tresure_box_num);

		int rare_tresure_box_num01		= 1;			//ドロップしたアイテムを加算
		int rare_tresure_box01			= GameSystem.instance.data_system.battle_data_system.GetItemRarityNum(rare_tresure_box_num01);
		int rare_tresure_box_num02		= 2;			//ドロップしたアイテムを加算
		int rare_tresure_box02			= GameSystem.instance.data_system.battle_data_system.GetItemRarityNum(rare_tresure_box_num02);


		int power_stone					= GameSystem.instance.data_system.battle_data_system.GetPowerUpStoneNum();	//ドロップしたアイテムを加算
        // Speed-run points add the user's stored run_point to the battle data's count.
        int speedrun_point				= GameSystem.instance.data_system.battle_data_system.GetSpeedRunPointNum() + GameSystem.instance.data_system.user_param.run_point;
		int limit_turn					= GameSystem.instance.data_system.data_param.battle_limited_turn;

		// Without a context only stored battle data is shown; with one, the in-battle drops are
		// added and the turn limit comes from battle_system_control instead of data_param.
		if( context != null)
		{
			normal_tresure_box				+= context.battle_main.battle_system_control.GetDropItemNumber(normal_tresure_box_num);
			rare_tresure_box01				+= context.battle_main.battle_system_control.GetDropItemNumber(rare_tresure_box_num01);
			rare_tresure_box02				+= context.battle_main.battle_system_control.GetDropItemNumber(rare_tresure_box_num02);
			power_stone						+= context.battle_main.battle_system_control.GetDropPowerStone();
			speedrun_point					+= context.battle_main.battle_system_control.GetSpeedRunPoint();
			limit_turn						= context.battle_main.battle_system_control.limited_turn;
		}


		// se_flag collects every changed counter across these five calls, so several changes in
		// one update still play the sound once.
		SetTreasureNumber(BATTLE_UI_TREASURE.kNORMAL_TREASURE_BOX, normal_tresure_box, effect);
		SetTreasureNumber(BATTLE_UI_TREASURE.kRARE_TREASURE_BOX, (rare_tresure_box01 + rare_tresure_box02), effect);
		SetTreasureNumber(BATTLE_UI_TREASURE.kPOWERUP_STONE, (power_stone), effect);
		SetTreasureNumber(BATTLE_UI_TREASURE.kLIMIT_TURN, limit_turn, effect);
		SetTreasureNumber(BATTLE_UI_TREASURE.kSPEEDRUN_POINT, (speedrun_point), effect);

		// se_flag is reset after playing, so the sound plays only for updates that changed a value.
		if(se_flag)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_52");
			se_flag = false;
		}
	}
};
