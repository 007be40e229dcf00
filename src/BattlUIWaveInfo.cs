using UnityEngine;

/// <summary>
/// Wave counter, shown only in normal battles.
/// </summary>
public class BattlUIWaveInfo : BattleUIBase
{
	[SerializeField] UILabel wave_now;
	[SerializeField] UILabel wave_max;

	[SerializeField] GameObject body;
	
	public void Init()
	{
		BattleDataSystem battle_data = GameSystem.instance.data_system.battle_data_system;
		
		// 通常バトルのみ
		if( battle_data.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL )
		{
			body.SetActive(true);
			UpdataWaveText();
		}
		else
		{
			body.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// ウェーブ情報更新
	/// </summary>
	void UpdataWaveText( )
	{
		int wave_num = GameSystem.instance.data_system.quest_data_system.quest_wave_id;
		
		// The displayed wave is quest_wave_id minus one: the floor's waves counted with its field events, as
		// quest_wave_max counts them.
		wave_num--;
		
		wave_now.text = wave_num.ToString();
		wave_max.text = GameSystem.instance.data_system.quest_data_system.quest_wave_max.ToString();
	}
}
