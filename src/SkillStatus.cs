/*
 * Describes one equipment skill: whether the equipment's rarity unlocks it, and the growth totals
 * its level has earned. The constructor picks the growth table id, and for sub skills the base
 * wait time, from the kind of the master id. It then sums growth rows per growth type, and
 * grown_wait_time subtracts the command-wait growth from the base.
 */
using System.Collections.Generic;

public class SkillStatus {

	public readonly int unlock_rarity;
	public readonly bool is_unlocked;
	public readonly int skill_master_id;
	public readonly int skill_level;
	public readonly int base_wait_time;

	public SkillStatus( int equip_rarity , int earn_rarity , int master_id , int skill_level )
	{
		unlock_rarity = earn_rarity;
		// e.g. equipment rarity 4 with earn rarity 5 stays locked; rarity 5 or more unlocks it.
		is_unlocked = equip_rarity >= earn_rarity;
		skill_master_id = master_id;
		this.skill_level = skill_level;
		
		DictionaryDataSystem dict = GameSystem.instance.data_system.dictionary_data_system;
		
		int growth_id = 0;
		// Only sub skills set a base wait time; passive actions, abilities and other kinds keep 0,
		// and unmatched kinds also keep growth id 0.
		base_wait_time = 0;
		
		switch ( Utility.GetDictionaryKind_Enum( skill_master_id ) )
		{
			case GameDefine.TYPE.ITEM_TYPE_SUBSKILL:
				MotionAttackData motion_attack_data = dict.GetMotionAttackData( skill_master_id );
				growth_id = motion_attack_data.growth_parameter_id;
				base_wait_time = motion_attack_data.skill_wait_time;
				break;
				
			case GameDefine.TYPE.ITEM_TYPE_PASSIVE_ACTION:
				growth_id = dict.GetPassiveActionMotion( skill_master_id ).growth_parameter_id;
				break;
				
			case GameDefine.TYPE.ITEM_TYPE_ABILITY:
				growth_id = dict.GetAbilityDictionary( skill_master_id ).growth;
				break;
				
			default:
				break;
		}
		
		growth_data = new Dictionary<GameDefine.MASTER_SKILL_GROWTH, int>();
		// Every growth type starts at 0, so lookups such as the one in grown_wait_time always find
		// a key.
		foreach ( GameDefine.MASTER_SKILL_GROWTH type in System.Enum.GetValues( typeof( GameDefine.MASTER_SKILL_GROWTH ) ) )
		{
			growth_data.Add( type , 0 );
		}
		
		List<SkillGrowth> skill_growth_source = dict.GetSkillGrowth( growth_id );
        // skill_level が 1 の場合は成長なし
		for ( int learn = 1 ; learn < this.skill_level ; learn++ ) 
		{ 
			// Level n applies rows 0 to n-2, e.g. level 3 adds rows 0 and 1, so the table needs at
			// least skill_level - 1 rows.
			SkillGrowth skill_growth = skill_growth_source[learn - 1];
			growth_data[ ( GameDefine.MASTER_SKILL_GROWTH ) skill_growth.growth_type ] += skill_growth.value;
		}
		

	}

	public int grown_wait_time
	{
		get
		{
			// e.g. base 100 with command-wait growth 20 gives 80.
			return base_wait_time - growth_data[ GameDefine.MASTER_SKILL_GROWTH.SKILL_GROWTH_COMMAND_WAIT ];
		}
	}


	/// <summary>
	/// セットしたスキルの名前を取得
	/// </summary>
	/// <value>The name of the skill.</value>
	public string skill_name
	{
		get
		{ 
			return Utility.GetName( skill_master_id ); // 通常技、固有パッシブ、魔姫の名前を取得

		}
	}

	/// <summary>
	/// セットしたスキルの説明（フレーバーテキスト）を取得
	/// </summary>
	/// <value>The skill flavor.</value>
	public string skill_flavor
	{
		get
		{
			return Utility.GetFlavor( skill_master_id , 0 ); // 通常技、固有パッシブ、魔姫の説明を取得

		}
	}

	/// <summary>
	/// セットしたスキルのカテゴリ―を取得
	/// </summary>
	/// <value>The Skill type</value>
	public GameDefine.TYPE skill_type
	{
		get
		{
			return	Utility.GetDictionaryKind_Enum( skill_master_id );

		}
	}

	public Dictionary<GameDefine.MASTER_SKILL_GROWTH,int> growth_data { get ; private set; }

    /// <summary>
    /// プロパティ
    /// </summary>
    public int DUMMY_SKILL_ID
    {
        get { return GameSystem.instance.data_system.dictionary_data_system.DUMMY_SKILL_ID; }
    }

}
