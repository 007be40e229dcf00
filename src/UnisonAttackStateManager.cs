using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 絆ドライブのとどめ(ユニゾンアタック)
/// After every member of the kizuna drive has acted, the whole side strikes once more together:
/// the attack of every member that is not stunned is summed (DamageController.SetUnisonLastDamage)
/// and dealt to every enemy still standing, with the hits of the drive as the hit count. The
/// "cannot die during the drive" protection ends here, so this blow can finish enemies off.
/// </summary>
public class UnisonAttackStateManager : MonoBehaviour
{
	[SerializeField]
	private float start_wait_time_ = 0.5f;

	[SerializeField]
	private float damage_interval_time_ = 0.15f;

	[SerializeField]
	private float end_wait_time_ = 1.0f;

	private BattleStateManager manager_;

	private Coroutine play_co_;

	/// <summary>
	/// True from Play until its end action has been called.
	/// </summary>
	public bool is_play { get; private set; }

	private BattleStateManager manager
	{
		get
		{
			if (manager_ == null)
			{
				manager_ = GetComponentInParent<BattleStateManager>();
			}
			return manager_;
		}
	}

	/// <summary>
	/// Plays the team finish of the side of the current actor, then calls end_action.
	/// </summary>
	public void Play(System.Action end_action)
	{
		if (play_co_ != null)
		{
			StopCoroutine(play_co_);
		}
		is_play = true;
		play_co_ = StartCoroutine(PlayCoroutine(end_action));
	}

	private IEnumerator PlayCoroutine(System.Action end_action)
	{
		BattleStateManager context = manager;
		BattleSystemManager system_control = context.battle_main.battle_system_control;
		CharacterControl action_chara = context.action_chara_;

		List<CharacterControl> side = action_chara.CheckPlayer() ? context.player_list : context.enemy_list;
		List<CharacterControl> members = GetUnisonMembers(side);

		// The drive kept everybody alive; the finish may kill.
		foreach (CharacterControl chara in context.player_list)
		{
			chara.CharaParam.not_dead_flag_unison = false;
		}
		foreach (CharacterControl chara in context.enemy_list)
		{
			chara.CharaParam.not_dead_flag_unison = false;
		}

		if (members.Count > 0)
		{
			system_control.SetUnisonLastTarget(action_chara);
			List<CharacterControl> targets = new List<CharacterControl>(system_control.target_list);

			if (targets.Count > 0)
			{
				// Every hit of the drive counts towards the finish; at least one.
				int hit_count = Mathf.Max(1, context.battle_main.ui_control.hit_count_manager.GetHitCount());
				system_control.SetUnisonLastDamage(members, 100, hit_count);

				foreach (CharacterControl member in members)
				{
					member.BattleMotion.AnimatorPlay("Win", false);
				}
				yield return new WaitForSeconds(start_wait_time_);

				BattleEffectControl effect = context.battle_effect;
				foreach (CharacterControl target in targets)
				{
					// The whole planned damage lands in one blow.
					int damage = system_control.damage_controller_.GetDamage(target, 1f, true);
					effect.SetDamage(target, damage, Vector3.zero, AttackResult.Hit, Attribute.Non, true);
					yield return new WaitForSeconds(damage_interval_time_);
				}

				foreach (CharacterControl target in targets)
				{
					target.CheckDead(true);
				}
			}
		}

		yield return new WaitForSeconds(end_wait_time_);

		// The drive broke into its leader's turn (the leader left the time line to act): the leader's turn goes on,
		// and its end puts it back into the time line.
		context.action_chara_ = side.Find(chara => chara.unison_attack_main_);

		play_co_ = null;
		is_play = false;
		if (end_action != null)
		{
			end_action();
		}
	}

	/// <summary>
	/// Members of the side that take part: everyone not stunned, in list order.
	/// </summary>
	private static List<CharacterControl> GetUnisonMembers(List<CharacterControl> side)
	{
		List<CharacterControl> members = new List<CharacterControl>();
		foreach (CharacterControl chara in side)
		{
			if (!chara.CheckCondition(ConditionKind.kSTUN))
			{
				members.Add(chara);
			}
		}
		return members;
	}
}
