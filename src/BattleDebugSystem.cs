/*
 * Battle debug tool driven by the debug input menus: OnEnable registers toggle and value callbacks
 * under bracketed keys and OnDisable removes them. Start fills a condition-manager tag with the
 * condition kinds from the asset, and ActiveConditionManager lists the current players and enemies
 * under that tag. Picking a character and a condition, then firing Add or Del, adds or removes a
 * buff on that character and recalculates its battle parameters. The render toggles share one
 * debug text box that stays shown while any of their flags is set, and other code reads the flags
 * and the damage rate through the getters.
 */
using UnityEngine;
using System;
using BattleParam;

public class BattleDebugSystem : MonoBehaviour 
{
	/// <summary>
	/// Tag shared by all the status, flag and callback lookups below; ActiveConditionManager
	/// registers and deletes it on the debug input system, and input_list_ keeps the Character and
	/// Condition entries under it.
	/// </summary>
	private const string condition_debug_tag = "ConditionManager";

	/* デバック用効果パラメータオブジェクト */
	[SerializeField] private BattleDebugConditionParameter condition_param_;
	/* バトルマネージャー */
	[SerializeField]public BattleMain main_;
	/* 入力フォームマネージャー */
	[SerializeField]public DebugInputList input_list_;
	/* キャラクターパラメータ表示判定 */
	private bool debug_character_parameter = false;
	/* キャラクター属性耐性表示判定 */
	private bool debug_character_resistance = false;
	/* ダメージ表示判定 */
	private bool debug_damage_render = false;
	/* キャラクター会話表示判定 */
	private bool debug_dialog_render = false;
	/* スキル表示判定 */
	private bool select_skill_render = false;
	/* プレイヤー側攻撃にかける倍率 */
	private int player_attack_damage_rate = 100;
	/* エネミー側攻撃にかける倍率 */
	private int enemy_attack_damage_rate = 100;
	/* パッシブスキル発動するかどうか */
	private string always_passive_action_flag = "off";
	/* 分割時にキャラクター判定に使うタグ */
	private string split_tag = ":";



	/// <summary>
	/// Each key string is also the handle for deletion, so OnDisable must use exactly the same
	/// text; flag callbacks receive a bool and status callbacks receive the entered string.
	/// </summary>
	void OnEnable()
	{
		/* バトル停止コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[01]Battle_Stop", BattleStop);
		/* ダメージ表示コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[02]Damage_Render", DamageRender);
		/* 会話表示コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[07]Dialog_Render", DialogRender);
		/* キャラパラメータ表示コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[09]CharaParamRender", CharacterParamRender);
		/* キャラ簡易パラメータ表示コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[10]SimpleParamRender", CharacterSimpleParamRender);
		/* キャラ耐性表示コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[11]CharaResistRender", CharacterResistanceRender);

		/* キズナポイント上昇コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugStatus("[14]Kizuna_Up", KizunaUp);
		/* キズナポイント下降コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugStatus("[15]Kizuna_Down", KizunaDown);
		/* プレイヤー側瀕死化コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugStatus("[13]Player_ALL_Dying", PlayerAllDying);
		/* 敵側瀕死化コールバック登録 */
		GameSystem.instance.debug_input_system.SetCallBackDebugStatus("[12]ENEMY_ALL_Dying", EnemyAllDying);
	}

	void OnDisable()
	{
		// When no GameSystem instance exists nothing is unregistered, and the condition manager
		// teardown at the end is skipped as well.
		if (GameSystem.instance != null)
		{
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[01]Battle_Stop");
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[02]Damage_Render");
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[07]Dialog_Render");
			// Both pass through TextBoxRender before clearing their flag, so the shared text box
			// is hidden if one of them was the last display still on.
			DamageRender(false);
			DialogRender(false);
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[09]CharaParamRender");
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[10]SimpleParamRender");
			GameSystem.instance.debug_input_system.DeleteDebugFlag("[11]CharaResistRender");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[14]Kizuna_Up");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[15]Kizuna_Down");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[13]Player_ALL_Dying");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[12]ENEMY_ALL_Dying");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[16]Player_Attack_Rate");
			GameSystem.instance.debug_input_system.DeleteDebugStatus("[17]Enemy_Attack_Rate");
			ActiveConditionManager(false);
		}
	}

	/* 条件コールバック 
	 * Character_NameのObject名指定で離すと
	 * めりこむことが会ったので
	 * Condition列がDLのキャラクター名は
	 * 対象キャラクター:プレイヤーは小文字、敵は大文字
	 * と分かるようにしています 
	 */
	private void AddCallBack(string non)
	{
		// Character holds the "DisplayName :objectName" text built in ActiveConditionManager,
		// which GetCharacter resolves to the battle object.
		string target_name = GetStatus("Character");
		CharacterControl target_character = GetCharacter(target_name);

		string condition_kind_str = GetStatus("Condition").ToString();
		ConditionKind condition_kind = ConditionKind.kNONE;
		Utility.EnumTryParse(condition_kind_str, out condition_kind);

		// Takes turns and power from the asset entry with the same kind; when several entries
		// share a kind, the first one wins.
		BattleDebugConditionParameter.DebugConditionParam parameter = condition_param_.condition_list_.Find((BattleDebugConditionParameter.DebugConditionParam item) =>
		                                                                                                   {
			return item.condition_kind_ == condition_kind;
		});

		BuffParameter buff_parameter = new BuffParameter();
		buff_parameter.Condition_Mark = condition_kind;
		buff_parameter.BuffTurn = parameter.buff_turn_;
		/* 重複チェックしない */
		buff_parameter.Condition_Power = parameter.condition_power_;
		target_character.AddBuff(buff_parameter, false);
		// Recomputes the target's battle parameters after its buff list has changed.
		GameSystem.instance.battle_calculation_system.parameter_caluclation.SetBattleParameter(target_character);
		Debug.Log("add Condition = " + GetStatus("Condition") + "  Target =" + target_character.name);
	}

	private void DeleteCallBack(string non)
	{
		/* 付与タグ情報分割 */
		string target_name = GetStatus("Character");
		CharacterControl target_character = GetCharacter(target_name);

		string condition_kind_str = GetStatus("Condition").ToString();
		ConditionKind condition_kind = ConditionKind.kNONE;
		Utility.EnumTryParse(condition_kind_str, out condition_kind);
		// Removes by condition kind alone, then recomputes parameters the same way AddCallBack
		// does.
		target_character.RemoveBuff(condition_kind);
		GameSystem.instance.battle_calculation_system.parameter_caluclation.SetBattleParameter(target_character);
		Debug.Log("Dell Condition = " + GetStatus("Condition") + "  Target =" + target_character.name);
	}

	void Start()
	{
		// Add and Del are status callbacks under the condition tag; the value passed to them is
		// ignored, and the selection is read back through GetStatus.
		SetConditionManagerCallBackStatus("Add", AddCallBack);
		SetConditionManagerCallBackStatus("Del", DeleteCallBack);

		// The Condition choices come only from the asset's list, which is why AddCallBack can find
		// its kind there.
		foreach (BattleDebugConditionParameter.DebugConditionParam param in condition_param_.condition_list_)
		{
			input_list_.AddDebugStatus(condition_debug_tag, "Condition", param.condition_kind_.ToString());
		}
	}

	private CharacterControl GetCharacter(string target_name)
	{
		// Uses the text after the first ':' as the object name. For "Hero :p1" the ':' is at 5, so
		// index is 6 and Substring(6, 2) gives "p1". Without a ':', IndexOf returns -1, index
		// becomes 0 and the whole string is used.
		int index = target_name.IndexOf(split_tag) + 1;

		string chara_name = target_name.Substring(index, target_name.Length - index);

		// Searches players and enemies together; List.Find returns null when no object has that
		// name.
		CharacterControl target = main_.battle_state.GetForceList(null, MotionTarget.All).Find((CharacterControl chara) =>
		                                                                                 {
			return chara.name == chara_name;
		});

		return target;
	}

	private CharacterControl GetCondition(string target_name)
	{
		// Splits the name and searches exactly as GetCharacter does.
		int index = target_name.IndexOf(split_tag) + 1;
		
		string chara_name = target_name.Substring(index, target_name.Length - index);
		
		CharacterControl target = main_.battle_state.GetForceList(null, MotionTarget.All).Find((CharacterControl chara) =>
		                                                                                        {
			return chara.name == chara_name;
		});
		
		return target;		
	}

	/// <summary>
	/// Call with true only after player_list and enemy_list are filled, because the Character
	/// choices are a snapshot of them. Calling with false removes the callback, the Character
	/// entries and the tag.
	/// </summary>
	public void ActiveConditionManager(bool active)
	{
		if(active == true)
		{
			GameSystem.instance.debug_input_system.SetCallBackDebugStatus(
				condition_debug_tag,
				SetDebugConditionManager);


			// Players are listed before enemies; each entry is the display name, a space, ':' and
			// the object name, which GetCharacter later splits.
			foreach(CharacterControl chara in main_.battle_state.player_list)
			{
				input_list_.AddDebugStatus(
					condition_debug_tag,
					"Character", 
					chara.CharaParam.CharacterName + " " + split_tag + chara.name);
			}
			foreach(CharacterControl chara in main_.battle_state.enemy_list)
			{
				input_list_.AddDebugStatus(
					condition_debug_tag,
					"Character", 
					chara.CharaParam.CharacterName + " " + split_tag + chara.name);
			}

		}
		else
		{
			GameSystem.instance.debug_input_system.DeleteDebugStatus(condition_debug_tag);
			input_list_.ClearDebugStatus(condition_debug_tag, "Character");
			input_list_.DeleteTag(condition_debug_tag);
		}

	}

	public void SetDebugConditionManager(string dummy)
	{
		// The argument is ignored; firing the condition tag's key just makes input_list_ switch to
		// that tag.
		input_list_.SetTag(condition_debug_tag);
	}

	public string GetStatus(string tag_name)
	{
		return input_list_.GetDebugStatus(condition_debug_tag, tag_name);
	}

	public bool GetFlag(string tag_name)
	{
		return input_list_.GetDebugFlag(condition_debug_tag, tag_name);
	}

	public void SetConditionManagerCallBackFlag(string tag_name, Action<bool> call_back)
	{
		input_list_.SetCallBackDebugFlag(condition_debug_tag, tag_name, call_back);
	}

	public void SetConditionManagerCallBackStatus(string tag_name, Action<string> call_back)
	{
		input_list_.SetCallBackDebugStatus(condition_debug_tag, tag_name, call_back);
	}

	/* キズナゲージ操作 */
	public void KizunaUp(string add_param)
	{
		// Does nothing when the battle has no kizuna gauge; int.Parse throws on text that is not a
		// whole number.
		if(main_.ui_control.kizuna_gauge_controller != null)
			/* キズナポイント上昇 */
			main_.ui_control.kizuna_gauge_controller.AddChainPoint(KizunaGaugeTarget.kPLAYER, int.Parse(add_param));
	}
	
	public void KizunaDown(string down_param)
	{
		// Lowers the gauge by adding the negated amount, so input "10" adds -10 chain points.
		if(main_.ui_control.kizuna_gauge_controller != null)
			/* キズナポイント下降 */
			main_.ui_control.kizuna_gauge_controller.AddChainPoint(KizunaGaugeTarget.kPLAYER, -int.Parse(down_param));
	}
	
	/* プレイヤー側瀕死化 */
	public void PlayerAllDying(string non)
	{
		for(int i = 0;i < main_.battle_state.player_list.Count;i++)
		{
			/* HP1　0にしちゃうと確定シリアルになっちゃうので */
			main_.battle_state.player_list[i].CharaParam.hp_ = 1;
		}
	}
	
	/* 敵側瀕死化 */
	public void EnemyAllDying(string non)
	{
		for(int i = 0;i < main_.battle_state.enemy_list.Count;i++)
		{
			main_.battle_state.enemy_list[i].CharaParam.hp_ = 1;
		}
	}
	
	/* スキルリキャスト(プレイヤー側)*/
	public void SkillRecast(string non)
	{
		// Resets current_skill_cast to 0 on every skill of every player character;
		// EnemySkillRecast does the same for enemies.
		for(int i = 0;i < main_.battle_state.player_list.Count;i++)
		{
			for(int j = 0;j < main_.battle_state.player_list[i].SkillParamList.Count;j++)
			{
				main_.battle_state.player_list[i].SkillParamList[j].current_skill_cast = 0;
			}
		}
	}
	
	/* スキルリキャスト(エネミー側)*/
	public void EnemySkillRecast(string non)
	{
		foreach(CharacterControl chara in main_.battle_state.enemy_list)
		{
			foreach(MotionParam skill in chara.SkillParamList)
			{
				skill.current_skill_cast = 0;
			}
		}
	}
	
	/* バトルストップ(時間の経過速度を止める)*/
	public void BattleStop(bool flag)
	{
		// A timeScale of 0 halts scaled time; switching the flag off restores the user's play_time
		// setting rather than 1.
		if(flag == true)
			Time.timeScale = 0;
		else
			Time.timeScale = (float)GameSystem.instance.data_system.user_param.play_time;
	}

	/// <summary>
	/// Rates are percentages: the default 100 returns 1.0 and 150 would return 1.5, with
	/// CheckPlayer choosing the player or enemy rate.
	/// </summary>
	public float GetDebugDamageRate(CharacterControl character)
	{
		if(character.CheckPlayer() == true)
		{
			return (float)player_attack_damage_rate / 100f;
		}
		else
		{
			return (float)enemy_attack_damage_rate / 100f;
		}
	}

	/* ダメージ表示 */
	private void DamageRender(bool flag)
	{
		// TextBoxRender runs before the flag is stored because it must see the earlier flags to
		// tell the first display turned on from the last one turned off.
		TextBoxRender(flag);
		debug_damage_render=flag;
	}
	
	/* 会話表示 */
	private void DialogRender(bool flag)
	{
		TextBoxRender(flag);
		debug_dialog_render=flag;
	}

	/* スキル表示 */
	private void SelectSkillRender(bool flag)
	{
		TextBoxRender(flag);
		select_skill_render=flag;
	}
	
	/* キャラパラメータ表示 */
	private void CharacterParamRender(bool flag)
	{
		TextBoxRender(flag);
		debug_character_parameter = flag;
	}
	
	/* キャラ耐性表示 */
	private void CharacterResistanceRender(bool flag)
	{
		TextBoxRender(flag);
		debug_character_resistance=flag;
	}
	
	/* キャラ簡易パラメータ表示 */
	private void CharacterSimpleParamRender(bool flag)
	{
		// Unlike the other displays, this one shows each HP gauge's debug_param object instead of
		// the shared text box; characters without a gauge are skipped.
		foreach(CharacterControl chara in main_.battle_state.player_list)
		{
			if(chara.HPGauge != null)
				chara.HPGauge.debug_param.gameObject.SetActive(flag);
		}
		foreach(CharacterControl chara in main_.battle_state.enemy_list)
		{
			if(chara.HPGauge != null)
				chara.HPGauge.debug_param.gameObject.SetActive(flag);
		}
	}

	/* パッシブスキル常時発動フラグ操作 */
	private void SetAlwaysPassiveActionFlag(string flag)
	{
		always_passive_action_flag = flag;
	}

	/* キャラパラメータ表示判定取得 */
	public bool GetDebugCharacterParamFlag()
	{
		return debug_character_parameter;
	}

	/* キャラ耐性表示判定取得 */
	public bool GetDebugCharacterResistanceFlag()
	{
		return debug_character_resistance;
	}

	/* ダメージ表示判定取得 */
	public bool GetDebugDamageRenderFlag()
	{
		return debug_damage_render;
	}

	/* 会話表示判定取得 */
	public bool GetDebugDialogRenderFlag()
	{
		return debug_dialog_render;
	}
	
	/* スキル表示判定取得 */
	public bool GetSetSkliiRenderFlag()
	{
		return select_skill_render;
	}

	/* パッシブスキル発動判定取得 */
	public string GetAlwaysPassiveActionFlag()
	{
		return always_passive_action_flag;
	}

	/* テキストレンダー表示更新 */
	public void TextBoxRender(bool flag)
	{
		// The caller must run this before updating its own flag. Turning a display on shows the
		// box only when no display flag is set yet.
		if(flag == true)
		{
			if(debug_damage_render != true && 
			   debug_dialog_render != true && 
			   select_skill_render != true && 
			   debug_character_resistance != true && 
			   debug_character_parameter != true)
			{
				GameSystem.instance.debug_text_box_render.gameObject.SetActive(true);
			}
		}
		else if(flag == false)
		{
			// Turning off counts the set flags, which still include the one going off, and hides
			// the box only at a count of 1. With damage and dialog both on, turning damage off
			// counts 2 and keeps the box; turning dialog off next counts 1 and hides it.
			int render_count = 0;
			if(debug_damage_render == true)
			{
				render_count++;
			}
			
			if(debug_dialog_render == true)
			{
				render_count++;
			}
			if(select_skill_render == true)
			{
				render_count++;
			}
			if(debug_character_parameter == true)
			{
				render_count++;
			}
			if(debug_character_resistance == true)
			{
				render_count++;
			}
			
			if(render_count == 1)
			{
				GameSystem.instance.debug_text_box_render.gameObject.SetActive(false);
			}
		}
	}
}
