using System.Collections.Generic;

/// <summary>
/// キャラクターの基礎パラメーター設定
/// Sets a battle character's base stats before the battle: from its equipment (memoria) for
/// players and PvP opponents, from the enemy table for enemies; then its full HP. The base is
/// kept in memoria_basic_param, from which BattleParameterCalculation works out the stats in
/// battle with the ability, arena and buff bonuses, so the two agree.
/// </summary>
public class CharacterParameterControl
{
	/// <summary>
	/// 装備(武器と衣装)からの基礎パラメーター. Both pieces count with every bonus (rank, symbols and
	/// the character's own), and the character starts with full HP.
	/// </summary>
	public void SetMemoriaParameter(BattleParam.CharacterParam param, UserEquipParam weapon, UserEquipParam costume)
	{
		BattleParam.CharacterParameterBase memoria = param.memoria_basic_param;
		memoria.max_hp_ = 0;
		memoria.attack_ = 0;
		memoria.defense_ = 0;
		memoria.speed_ = 0;
		memoria.critical_rate_ = 0;
		memoria.critical_power_ = 0;
		memoria.penetration_ = 0;
		memoria.guard_rate_ = 0;

		foreach (UserEquipParam equip in new UserEquipParam[] { weapon, costume })
		{
			if (equip == null)
			{
				continue;
			}
			CalculatedEquipParam calculated = new CalculatedEquipParam(equip, CalculatedEquipParam.CalculationType.All, param.OriginalCharacterID);
			memoria.max_hp_ += calculated.hp;
			memoria.attack_ += calculated.attack;
			memoria.defense_ += calculated.defence;
			memoria.speed_ += calculated.speed;
			memoria.critical_rate_ += calculated.critical_rate;
			memoria.critical_power_ += calculated.critical_power;
			memoria.penetration_ += calculated.penetration;
			memoria.guard_rate_ += calculated.guard_rate;
		}

		CopyStats(memoria, param);
		param.hp_ = param.max_hp_;
	}

	/// <summary>
	/// 敵の基礎パラメーター: the stats read from the enemy table become the base, and the enemy
	/// starts with full HP.
	/// </summary>
	public void SetEnemyBasicParameter(BattleParam.CharacterParam param)
	{
		CopyStats(param, param.memoria_basic_param);
		param.hp_ = param.max_hp_;
	}

	/// <summary>
	/// 最大HPの確定と全回復: max HP is the base raised by the ability and arena percentages (as in
	/// battle), and HP is filled to it.
	/// </summary>
	public void SetHp(BattleParam.CharacterParam param)
	{
		BattleParam.EquipmentParam arena = GetArenaBonus(param);
		param.max_hp_ = (int)(param.memoria_basic_param.max_hp_ * ((100f + param.ability_basic_param.max_hp_ + arena.max_hp_) / 100f));
		param.hp_ = param.max_hp_;
	}

	/// <summary>
	/// アリーナのボーナス: the bonus of the current win streak on top of the base stats,
	/// percentages for max HP, attack, defence and speed, flat for the critical values.
	/// </summary>
	public void SetArenaParameter(BattleParam.CharacterParam param)
	{
		BattleParam.EquipmentParam arena = GetArenaBonus(param);
		BattleParam.CharacterParameterBase memoria = param.memoria_basic_param;
		param.max_hp_ = (int)(memoria.max_hp_ * ((100f + arena.max_hp_) / 100f));
		param.attack_ = (int)(memoria.attack_ * ((100f + arena.attack_) / 100f));
		param.defense_ = (int)(memoria.defense_ * ((100f + arena.defense_) / 100f));
		param.speed_ = (int)(memoria.speed_ * ((100f + arena.speed_) / 100f));
		param.critical_rate_ = memoria.critical_rate_ + arena.critical_rate_;
		param.critical_power_ = memoria.critical_power_ + arena.critical_power_;
		param.hp_ = param.max_hp_;
	}

	/// <summary>
	/// The arena bonus that applies to param: none outside an arena battle against an NPC, with
	/// the bonus switched off, or for the enemy side. A type listed twice takes the later value,
	/// as in BattleParameterCalculation.
	/// </summary>
	private BattleParam.EquipmentParam GetArenaBonus(BattleParam.CharacterParam param)
	{
		BattleParam.EquipmentParam bonus = new BattleParam.EquipmentParam();
		DataSystem ds = GameSystem.instance.data_system;
		if (ds.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.ARENA
			|| ds.arena_system.Enemy_Type != ArenaSystem.ENEMY_TYPE.Npc
			|| ds.arena_system.bonus_add_parameter == false
			|| (param.kind_ != CharacterKind.kPlayer && param.kind_ != CharacterKind.kFriend))
		{
			return bonus;
		}
		List<BonusParameter> bonus_list = ds.resources_data_system.GerArenaStatusBonusParamList(ds.arena_system.succession_win_count);
		foreach (BonusParameter item in bonus_list)
		{
			switch (item.type)
			{
			case CHARACTER_PARAMETER.kMAXHP:
				bonus.max_hp_ = item.num;
				break;
			case CHARACTER_PARAMETER.kATTACK:
				bonus.attack_ = item.num;
				break;
			case CHARACTER_PARAMETER.kDEFENSE:
				bonus.defense_ = item.num;
				break;
			case CHARACTER_PARAMETER.kSPEED:
				bonus.speed_ = item.num;
				break;
			case CHARACTER_PARAMETER.kPENETRATION:
				bonus.penetration_ = item.num;
				break;
			case CHARACTER_PARAMETER.kGUARD_RATE:
				bonus.guard_rate_ = item.num;
				break;
			case CHARACTER_PARAMETER.kCRITICAL_RATE:
				bonus.critical_rate_ = item.num;
				break;
			case CHARACTER_PARAMETER.kCRITICAL_POWER:
				bonus.critical_power_ = item.num;
				break;
			}
		}
		return bonus;
	}

	private static void CopyStats(BattleParam.CharacterParameterBase from, BattleParam.CharacterParameterBase to)
	{
		to.max_hp_ = from.max_hp_;
		to.attack_ = from.attack_;
		to.defense_ = from.defense_;
		to.speed_ = from.speed_;
		to.critical_rate_ = from.critical_rate_;
		to.critical_power_ = from.critical_power_;
		to.penetration_ = from.penetration_;
		to.guard_rate_ = from.guard_rate_;
	}
}
