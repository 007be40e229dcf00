/*
 * Decides at start whether the home flow goes to the login bonus or directly to the home main
 * state.
 */
using UnityEngine;

public class HomeLoginBonusCheck : MenuPrefabBase
{
	void Start()
	{
		if ( GameSystem.instance.tutorial_system.is_newbie_tutorial || CheckNeedLoginBonus() == true)
		{
			//チュートリアル中またはログインボーナスがない場合はそのままホームメインに遷移
			NextState("HomeMain");
		}
		else
		{
			HomeMenuControl.LoginBonus = true;
			NextState("LoginBonus");
		}
	}

	bool CheckNeedLoginBonus()
	{
		DataParam data_param = GameSystem.instance.data_system.data_param;

		// Returns true only when the monthly, achievement and special bonus lists are all empty.
		if( data_param.LoginbonusMonthlyData.Count == 0 && 
			data_param.LoginbonusAchievementDataList.Count == 0 && 
			data_param.LoginbonusSpecialDataList.Count == 0 )
		{
			return true;
		}
		
		return false;
	}
}
