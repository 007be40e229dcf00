/*
 * Sets up the party screen. Start turns button input off and fades in. It then picks and loads a
 * background by battle type and, for an arena defense team, shows the arena defense title.
 * onDestory returns the pooled "Menu" and "Character" objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyMain : MenuMainBase
{
	public FriendParamList friend = null;
	public MenuPartyBackButton back_button_ = null;
	public MenuBackGround menu_back_ground_ = null;
	public UILabel name_text_ = null;
	public List<FollowAPI.FollowCommonData> follow_list_ = new List<FollowAPI.FollowCommonData>();
	protected override void Start()
	{
		GameSystem.instance.button_system.state = ButtonState.Off;
		GameSystem.instance.fade.fade_in(0);

		// Arena, speed run and normal battles each get their own background; any other type keeps
		// the asset name set on the component.
		if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
		{
			menu_back_ground_.asset_data_name_ = "bg_2d_040001";
		}
		else if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			menu_back_ground_.asset_data_name_ = "bg_2d_080002";
		}
		else if (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
		{
			menu_back_ground_.asset_data_name_ = "bg_2d_060001";
		}
		
		menu_back_ground_.Load();

		// The title changes only when both the arena defense-team flag is set and the battle type
		// is arena.
		if ((GameSystem.instance.data_system.arena_system.defense_team)
			&& (GameSystem.instance.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA))
		{
			name_text_.text = GameSystem.instance.text_manager.GetTextData("arena_defence").text;
		}
	}

	public void onDestory()
	{
		// Despawning is skipped if the pool system is already gone.
		if (GameSystem.instance.pool_system != null)
		{
			GameSystem.instance.pool_system.DespawnAll("Menu");
			GameSystem.instance.pool_system.DespawnAll("Character");
		}
	}
}
