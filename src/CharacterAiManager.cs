using UnityEngine;
using System.Collections.Generic;
using BattleParam;

public class CharacterAiManager : MonoBehaviour
{
	/// <summary>
	/// Healing_Hp is a percentage of max HP, so it is divided by this value; 30 means 30% of
	/// max_hp_.
	/// </summary>
	private const float PER_STATUS = 100f;

	[SerializeField]
	private BattleStateManager state_maanger_;
	/// <summary>
	/// A default-constructed priority that getAttackTarget passes when no rated priority settles
	/// the target.
	/// </summary>
	private TargetPriority non_priority_ = new TargetPriority();

	public void SetTargetSkill(CharacterControl atack_chara)
	{
        bool is_fever = false;
        // Fever is read from the gauge of the attacker's own side.
        if (atack_chara.CheckPlayer())
        {
            is_fever = state_maanger_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kPLAYER);
        }
        else
        {
            is_fever = state_maanger_.battle_main.ui_control.kizuna_gauge_controller.GetFeverFlag(KizunaGaugeTarget.kENEMY);
        }

        if (is_fever == false)
        {
            // A copy, so sorting and pruning leave the character's own SkillParamList untouched.
            List<MotionParam> SkillParamList = new List<MotionParam>(atack_chara.SkillParamList);
            SkillParamList.Sort((MotionParam a, MotionParam b) => a.SkillProbability - b.SkillProbability);

            int MaxNum = 0;

            // Walks backwards so Remove does not shift unvisited entries. Only usable skills stay,
            // and MaxNum becomes the sum of their probabilities.
            for (int i = SkillParamList.Count - 1; 0 <= i; i--)
            {
                if (SkillParamList[i].SkillAvailable == true && SkillAvailable(atack_chara, SkillParamList[i]))
                {
                    MaxNum += SkillParamList[i].SkillProbability;
                }
                else
                {
                    SkillParamList.Remove(SkillParamList[i]);
                }
            }

            // A pending charge skill bypasses the draw and is reused as is.
            if (atack_chara.SelectChageSkill == null)
            {
                atack_chara.SelectSkill = atack_chara.AttackParam;
                // The normal attack's weight joins the pool without being in the list. A draw past
                // every listed skill keeps the normal attack. Example: skills weighted 10 and 30
                // with attack 60 give MaxNum 100; 0-9 picks the first, 10-39 the second, 40-99 the
                // attack.
                MaxNum = MaxNum + atack_chara.AttackParam.SkillProbability;

                if (0 < SkillParamList.Count)
                {
                    //スキル抽選
                    int selectNum = Random.Range(0, MaxNum);
                    int currentNum = 0;

                    foreach (MotionParam v in SkillParamList)
                    {
                        currentNum += v.SkillProbability;


                        if (selectNum < currentNum)
                        {
                            atack_chara.SelectSkill = v;
                            if (atack_chara.SelectSkill.SkillChageTime >= 1)
                            {
                                atack_chara.SelectChageSkill = v;
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                atack_chara.SelectSkill = atack_chara.SelectChageSkill;
            }

            //標的を決める
            atack_chara.targetCtrl = getAttackTarget(atack_chara, state_maanger_.GetForceList(atack_chara, atack_chara.SelectSkill.attackTarget));
        }
        else
        {
            // During fever the kizuna attack is always used, skipping the draw.
            atack_chara.SelectSkill = atack_chara.KizunaAttackParam;
            atack_chara.targetCtrl = getAttackTarget(atack_chara, state_maanger_.GetForceList(atack_chara, atack_chara.SelectSkill.attackTarget));

            //特殊処理
            if (0 < state_maanger_.boss_enemy_list.Count)
            {
                state_maanger_.action_chara_.targetCtrl = state_maanger_.boss_enemy_list[0];
            }
        }

        //バトルステートにターゲットを送る
        state_maanger_.target_character_list_.Clear();
        // The shared list is reset so it holds exactly this one target.
        state_maanger_.target_character_list_.Add(atack_chara.targetCtrl);
    }

	/// <summary>
	/// Under a bad condition the attacker always falls back to the normal attack, whether or not a
	/// charge is pending.
	/// </summary>
	public void SetBadConditionTargetSkill(CharacterControl atack_chara)
	{
		//使用スキル決定
		if (atack_chara.SelectChageSkill == null) {
			atack_chara.SelectSkill = atack_chara.AttackParam;
		} else {
			// A pending charge has its turn counter reset to 0. SelectChageSkill itself is left as
			// it is.
			atack_chara.order_control.chage_turn = 0;
			atack_chara.SelectSkill = atack_chara.AttackParam;
		}

		state_maanger_.target_character_list_.Clear ();

		// Confusion picks uniformly from all characters except the attacker. Charm picks only from
		// the attacker's current side. With neither, the previous targetCtrl is kept and pushed
		// again.
		if (atack_chara.CheckCondition (ConditionKind.kCONFUSION)) {
			List<CharacterControl> target_list = new List<CharacterControl> (state_maanger_.GetForceList(atack_chara, MotionTarget.All));
				for(int i = target_list.Count - 1; 0 <= i; i--)
				{
					if (target_list [i] == atack_chara) {
						target_list.RemoveAt (i);
					}
				}
				int r = Random.Range (0, target_list.Count);
				atack_chara.targetCtrl = target_list [r];

		} else if (atack_chara.CheckCondition (ConditionKind.kCHARM)) {
				List<CharacterControl> target_list = new List<CharacterControl> (state_maanger_.GetForceList(atack_chara, MotionTarget.CurrentSide));
				for(int i = target_list.Count - 1; 0 <= i; i--)
				{
					if (target_list [i] == atack_chara) {
						target_list.RemoveAt (i);
					}
				}
				int r = Random.Range (0, target_list.Count);
				atack_chara.targetCtrl = target_list [r];

		}

		state_maanger_.target_character_list_.Add (atack_chara.targetCtrl);
	}

	/// <summary>
	/// Rolls 0-100 inclusive against the running sum of the priority rates. The first entry whose
	/// sum exceeds the roll applies. A non-ATTRIBUTE entry returns its pick at once. An ATTRIBUTE
	/// entry only narrows ai_list, and the loop goes on. With non-negative rates, every later entry
	/// then also passes. Example: ATTRIBUTE 30 then HP 50, roll 20: attribute narrows at 30, then
	/// HP picks at 80. A roll of 90 passes neither and falls to non_priority_.
	/// </summary>
	private CharacterControl getAttackTarget(CharacterControl atack_chara, List<CharacterControl> target_list)
	{
		// Copied because GetPriorityTarget sorts its list in place.
		List<CharacterControl> ai_list = new List<CharacterControl> (target_list);

		//効果抽選レート
		int kousen = 0;
		int target =  Random.Range(0, 101);


		for (int i = 0; i < atack_chara.CharaParam.priority.Count; i++) {
				kousen += atack_chara.CharaParam.priority [i].rate;


				if (target < kousen) {

					if (atack_chara.CharaParam.priority [i].pri_state != TargetPriorityState.ATTRIBUTE) {
						return GetPriorityTarget (atack_chara.CharaParam.attribute_attack_,atack_chara.CharaParam.priority [i], ai_list) [0];

					} else {
						ai_list = GetPriorityTarget (atack_chara.CharaParam.attribute_attack_,atack_chara.CharaParam.priority [i], ai_list);

					}
				}
			}
			return GetPriorityTarget(atack_chara.CharaParam.attribute_attack_, non_priority_, ai_list) [0];
	}

	/// <summary>
	/// Sorts target_list in place, descending when HighState is set and ascending otherwise. It
	/// keeps every entry tied with the first value, then returns a one-element list chosen at
	/// random among those ties. ATTRIBUTE returns its whole filtered list instead.
	/// </summary>
	private List<CharacterControl> GetPriorityTarget(Attribute attack_attribute, TargetPriority pri, List<CharacterControl> target_list)
	{
		int matchNum;
		List<CharacterControl> ai_list = new List<CharacterControl> ();

		switch(pri.pri_state)
		{
		case TargetPriorityState.HP:
			target_list.Sort(delegate(CharacterControl a, CharacterControl b){
				return pri.HighState ? b.CharaParam.hp_ - a.CharaParam.hp_ : a.CharaParam.hp_ - b.CharaParam.hp_;
			});
			matchNum = target_list [0].CharaParam.hp_;
			ai_list = target_list.FindAll (f => f.CharaParam.hp_ == matchNum);
			break;

		case TargetPriorityState.ATTACK:
			target_list.Sort(delegate(CharacterControl a, CharacterControl b){
				return pri.HighState ? b.CharaParam.attack_ - a.CharaParam.attack_ : a.CharaParam.attack_ - b.CharaParam.attack_;
			});
			matchNum = target_list [0].CharaParam.attack_;
			ai_list = target_list.FindAll (f => f.CharaParam.attack_ == matchNum);
			break;

		case TargetPriorityState.SPEED:
			target_list.Sort(delegate(CharacterControl a, CharacterControl b){
				return pri.HighState ? b.SPEED - a.SPEED : a.SPEED - b.SPEED;
			});
			matchNum = target_list [0].SPEED;
			ai_list = target_list.FindAll (f => f.SPEED == matchNum);
			break;

		case TargetPriorityState.DEFENSE:
			target_list.Sort(delegate(CharacterControl a, CharacterControl b){
				return pri.HighState ? b.CharaParam.defense_ - a.CharaParam.defense_ : a.CharaParam.defense_ - b.CharaParam.defense_;
			});
			matchNum = target_list [0].CharaParam.defense_;
			ai_list = target_list.FindAll (f => f.CharaParam.defense_ == matchNum);
			break;


		case TargetPriorityState.ATTRIBUTE:

			// Every advantageous target; with none, every neutral one; with none of those, all.
			foreach(CharacterControl ch in target_list)
			{
				if (state_maanger_.attribute_determination.GetAdvantage (attack_attribute, ch.CharaParam.attribute_defense_) == AttributeAdvantage.Advantageous) {
					ai_list.Add (ch);
				}
			}
			if (ai_list.Count == 0) {
				ai_list = target_list.FindAll (ch => state_maanger_.attribute_determination.GetAdvantage (attack_attribute, ch.CharaParam.attribute_defense_) == AttributeAdvantage.Apposition);
			}
			if (ai_list.Count == 0) {
				// This hands back the caller's own list object, not a copy.
				ai_list = target_list;
			}

			return ai_list;


		default:
			ai_list = target_list;
			break;
		}

		// The tie list is reused to hold the single random pick.
		CharacterControl cr = ai_list [Random.Range (0, ai_list.Count)];
		ai_list.Clear ();
		ai_list.Add (cr);

		return ai_list;
	}

	private bool SkillAvailable(CharacterControl atack_chara, MotionParam param)
	{
		// Availability is judged against living characters only, while target selection uses
		// GetForceList.
		List<CharacterControl> attack_cahr_list = state_maanger_.GetAliveForceList(atack_chara, param.attackTarget);
		bool skillResult = false;

		switch(param.skillKind)
        {
            case SkillKind.Efficacy:
                {
                    if (0 < param.Healing_Hp)
                    {
                        foreach (CharacterControl qq in attack_cahr_list)
                        {
                            // The heal counts as useful if any target is missing at least 80% of
                            // the heal amount. Example: max_hp_ 1000 and Healing_Hp 30 give a 300
                            // heal and a 240 threshold. A target at 750 HP (missing 250)
                            // qualifies; one at 800 HP does not.
                            if ((qq.CharaParam.max_hp_ - qq.CharaParam.hp_) >= ((qq.CharaParam.max_hp_) * (float)(param.Healing_Hp) / PER_STATUS * 0.8f))
                            {
                                skillResult = true;
                            }
                        }
                    }
                    else
                    {
                        skillResult = CheckEfficacyUsed(attack_cahr_list, param);
                    }
                }
                break;

            case SkillKind.KizunaAttack:
                // A kizuna attack is usable only while the gauge is above 0.
                skillResult = SelectKizunaDamageSkill();
                break;

            case SkillKind.Damage:
                skillResult = true;
                break;

            case SkillKind.Normal:
                skillResult = true;
                break;
		}
		// Skill kinds with no case here stay false, so they are never drawn.
		return skillResult;
	}

    private bool SelectKizunaDamageSkill()
    {
        if(state_maanger_.battle_main.ui_control.kizuna_gauge_controller.GetKizunaGaugeNum() <= 0)
        {
            return false;
        }

        return true;
    }

	private bool CheckEfficacyUsed(List<CharacterControl> target_list, MotionParam current_select_skill)
	{
		
        // Entries are checked in order, and the first deciding one wins. Add wants any target
        // lacking the condition. Remove wants any target having it. bad_status_effective and Non
        // succeed at once. An empty condition list, or no match, yields false.
        foreach (ConditionParam cp in current_select_skill.UseCnditionParam)
        {
            switch (cp.use_purpose)
            {
                case UsePurposeType.Add:
                    foreach (CharacterControl cc in target_list)
                    {

                        if (cc.CheckCondition(cp.condition_id) == false)
                        {
                            return true;
                        }
                    }
                    break;
                case UsePurposeType.Remove:
                    foreach (CharacterControl cc in target_list)
                    {
                        if (cc.CheckCondition(cp.condition_id) == true)
                        {
                            return true;
                        }
                    }
                    break;
                case UsePurposeType.bad_status_effective:
                    return true;

                case UsePurposeType.Non:
                    return true;
			}
		}
		return false;
	}
}
