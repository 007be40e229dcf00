using UnityEngine;

/// <summary>
/// The arena's top screen: the player's status (title, score, ranking, medals) and battle points,
/// and the buttons to the arena's screens. A button sends its own name as the next state ("Pvp",
/// "Boss", "Ranking", "Record", "Defense", "Reward"); the party buttons first set up the party
/// screen for the attack or the defence party ("AttackParty", "DefenseParty").
/// </summary>
public class ArenaTop : MonoBehaviour
{
	private ArenaMain main_;

	[SerializeField]
	private MenuPrefabBase menu_base_;

	[SerializeField]
	private ArenaTopStatus status_;

	[SerializeField]
	private ArenaBattlePoint battle_point_;

	void Awake()
	{
		GameObject obj = GameObject.Find("ArenaMain");
		main_ = obj.GetComponent<ArenaMain>();
	}

	void OnSpawned()
	{
		main_.SetNameBoard("arena_title_top");
		SetStatus();

		GameSystem.instance.button_system.back_key.enabled = true;
		// Popped in OnDespawned.
		GameSystem.instance.button_system.back_key.Push(PushBackKey);
	}

	void OnDespawned()
	{
		GameSystem.instance.button_system.back_key.Pop();
	}

	/// <summary>
	/// Shows the arena system's status and the user's battle points.
	/// </summary>
	public void SetStatus()
	{
		if (status_ != null) status_.SetStatus();
		if (battle_point_ != null)
		{
			UserParam user_param = GameSystem.instance.data_system.user_param;
			battle_point_.SetBpNow(user_param.arena_point);
			battle_point_.SetBpMax(user_param.max_arena_point);
		}
	}

	/// <summary>
	/// A menu button: its name is the next state.
	/// </summary>
	void PushMenu(GameObject button)
	{
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		menu_base_.NextState(button.name);
	}

	/// <summary>
	/// The party screen for the attack party, which fights the rivals and the bosses.
	/// </summary>
	void PushAttackParty()
	{
		OpenParty(false);
		menu_base_.NextState("AttackParty");
	}

	/// <summary>
	/// The party screen for the defence party, which other players fight.
	/// </summary>
	void PushDefenseParty()
	{
		OpenParty(true);
		menu_base_.NextState("DefenseParty");
	}

	private void OpenParty(bool defense)
	{
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySESelect();
		BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
		battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.ARENA;
		battle_data_system.type = BattleDataSystem.Type.Normal;
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;
		arena_system.defense_team = defense;
		arena_system.Enemy_Type = ArenaSystem.ENEMY_TYPE.kPVP;
		// No rival yet: back from the party screen, the arena opens on its top.
		arena_system.battle_Player_id = 0;
		arena_system.boss_battle_id = 0;
		arena_system.revenge = false;
		main_.return_arena = true;
	}

	void PushBackKey()
	{
		if (GameSystem.instance.button_system.state != ButtonState.All &&
			GameSystem.instance.button_system.state != ButtonState.Normal) return;
		GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySECancel();
		menu_base_.NextState("BackButton");
	}
}
