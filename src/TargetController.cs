/*
 * Fills a caller-owned list of CharacterControl targets for the acting character's selected skill,
 * for unison attacks, or for one chosen character. Every public method first clears the passed
 * list through Reset and then appends to it, so entries from an earlier action are discarded and
 * the list is rewritten in place rather than returned. On the skill path, the selected skill's
 * attackTarget picks both the source list asked of the manager and the rule applied to it. Random
 * rules draw once per damage entry of the skill's attack effect, so one character can appear
 * several times.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetController : MonoBehaviour {

	/// <summary>
	/// Leaves the list holding exactly the given character.
	/// </summary>
	public void SetTarget(CharacterControl taget, List<CharacterControl> taget_list)
    {
        Reset(taget_list);
        taget_list.Add(taget);
    }

    public void SetTargetlist(CharacterControl attack_character, List<CharacterControl> taget_list)
    {
        MotionParam action_skill_parameter = null;
        action_skill_parameter = attack_character.SelectSkill;
        //ターゲットの初期化
        Reset(taget_list);
        List<CharacterControl> force_list = null;
        // The force list is requested with the same attackTarget the switch uses, so the manager
        // decides which side DifferentSide, CurrentSide and the random cases draw from; an
        // attackTarget with no case here leaves the list empty.
        force_list = attack_character.GetManager.GetAliveForceList(attack_character, attack_character.SelectSkill.attackTarget);
        switch (action_skill_parameter.attackTarget)
        {
            case MotionTarget.Myself:
                {
                    taget_list.Add(attack_character);
                    break;
                }
            case MotionTarget.CurrentTarget:
            case MotionTarget.Target:
                {
                    taget_list.Add(attack_character.targetCtrl);
                    break;
                }
            case MotionTarget.DifferentSide:
                {
                    //生存している敵全員
                    foreach (CharacterControl change_character in force_list)
                    {
                        if (!change_character.CharaParam.dead)
                        {
                            taget_list.Add(change_character);
                        }
                    }
                    break;
                }
            case MotionTarget.CurrentSide:
                {
                    foreach (CharacterControl change_character in force_list)
                    {
                        if (!change_character.CharaParam.dead)
                        {
                            taget_list.Add(change_character);
                        }
                    }
                    break;
                }
            case MotionTarget.All:
                {
                    // All takes both manager lists whole, without the dead check the side cases
                    // apply.
                    taget_list.AddRange(attack_character.GetManager.player_list);
                    taget_list.AddRange(attack_character.GetManager.enemy_list);
                    break;
                }
            case MotionTarget.DifferentRandom:
                {
                    //ヒットごとに敵陣営のキャラをランダムに選択し、追加します。
                    int max_hit = attack_character.SelectSkill.attackEffect.DamageDatas.Count;
                    int target_force_list_count = force_list.Count;
                    for (int i = 0; i < max_hit; i++)
                    {
                        // Random.Range with int bounds excludes the upper bound, so each index is
                        // 0 to count − 1; picks are independent, e.g. three damage entries over
                        // two foes can hit the same foe three times.
                        int random_select_value = UnityEngine.Random.Range(0, target_force_list_count);
                        taget_list.Add(force_list[random_select_value]);
                    }
                    break;
                }
            case MotionTarget.SecondaryEffect:
                {
                    // Works on a copy so the manager's list is untouched, then removes every
                    // character sharing the current target's player_number, leaving the pool of
                    // other characters.
                    List<CharacterControl> target_force_list = new List<CharacterControl>(force_list);
                    for (int i = target_force_list.Count - 1; i >= 0; i--)
                    {
                        if (target_force_list[i].player_number == attack_character.targetCtrl.player_number)
                        {
                            target_force_list.RemoveAt(i);
                        }
                    }
                    int force_count = target_force_list.Count;
                    for (int i = 0; i < attack_character.SelectSkill.attackEffect.DamageDatas.Count; i++)
                    {
                        // A random index is drawn on every hit, even hits that end up on the main
                        // target.
                        int random_select_value = UnityEngine.Random.Range(0, force_count);

                        // Non-secondary hits go to the current target; secondary hits go to a
                        // random remaining character only when at least two remain, otherwise that
                        // hit adds nothing, e.g. entries [main, secondary, secondary] with three
                        // others left give [target, X, Y].
                        if (!attack_character.SelectSkill.attackEffect.DamageDatas[i].secondary_attack)
                        {
                            taget_list.Add(attack_character.targetCtrl);
                        }
                        else
                        {
                            if (force_count >= 2)
                            {
                                taget_list.Add(target_force_list[random_select_value]);
                            }
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 合体スキルのターゲットリストをセットする
    /// </summary>
    public void SetUnisonAttackTargetlist(CharacterControl attack_character, List<CharacterControl> taget_list)
    {
        Reset(taget_list);
        taget_list.Add(attack_character.targetCtrl);
    }

    /// <summary>
    /// 合体スキルのターゲットリストをセットする
    /// </summary>
    public void SetUnisonLastAttackTargetlist(CharacterControl attack_character, List<CharacterControl> taget_list)
    {
        Reset(taget_list);
        List<CharacterControl> force_list = null;
        // Always asks for the opposing side whatever the selected skill's target setting is, then
        // keeps only entries not flagged dead.
        force_list = attack_character.GetManager.GetAliveForceList(attack_character, MotionTarget.DifferentSide);

        foreach (CharacterControl set_character in force_list)
        {
            if (!set_character.CharaParam.dead)
            {
                taget_list.Add(set_character);
            }
        }
    }

    private void Reset(List<CharacterControl> taget_list)
    {
        taget_list.Clear();
    }

    private int SetRandomTargetCount(int min_hit, int max_hit)
    {
        // Result ranges from min_hit to min_hit + max_hit − 1, e.g. min 2 and max 3 give 2, 3 or
        // 4.
        int random_no = UnityEngine.Random.Range(0, max_hit);
        random_no = min_hit + random_no;
        return random_no;
    }
}
