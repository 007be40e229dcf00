/// <summary>
/// Computes the battle stats of one owned weapon or costume from its dictionary maxima, its current
/// level and rarity, and a CalculatedFactor built from its rack count and symbols. HP, attack and
/// defence scale a level-interpolated base by a rarity curve, multiply it by the factor's
/// percentage and add the factor's flat symbol bonus. Speed and critical stats start from the
/// dictionary maximum instead, and penetration and guard rate come straight from it. Each property
/// getter recomputes on every read, so no result is cached.
/// </summary>
public class CalculatedEquipParam {

	public readonly UserEquipParam source_;

	public readonly CalculationType calc_type_ ;

	public readonly int character_id_;

	private DictionaryEquipBase equip_dictionary_;
    
	private readonly int max_level_;

	private CalculatedFactor factor_;

	public CalculatedEquipParam( UserEquipParam source , CalculationType calc_type , int character_id = -1 )
	{
		source_ = source;

		calc_type_ = calc_type;

		character_id_ = character_id;

		// Costume entries read the costume dictionary and every other kind reads the weapon
		// dictionary; all stat getters then read max_param_ from the chosen entry.
		equip_dictionary_ = ( source.kind_ == MemoriaKind.Costume ) ?
			dict_system.GetCostumeDictionary( source.id ) :
		dict_system.GetWeaponDictionary( source.id );

		max_level_ = source.GetLevelMax() ;

		factor_ = new CalculatedFactor( source_.rack , source_.symbol , calc_type , character_id_ );

	}

	/// <summary>
	/// レアリティごとの係数版はこちら
	/// </summary>
	private float Rarity_Factor()
	{
		float rarity = (float)source_.rare;
		// Quadratic in rarity: rare 5 gives 2*25 + 9 + 17.2 = 76.2, so the base stat is scaled to
		// 76.2 percent.
		return ( 2.00f * (rarity*rarity) + 1.80f * rarity + 17.20f ) ;
	}

	/// <summary>
	/// 装備補正を入れない秘石のBasicステータス計算
	/// </summary>
	/// <param name="max_value">Max value.</param>
	private int CalculateBasicStatus( float max_value )
	{
		float min_value = max_value / 5f;
		float diff_value = max_value - max_value / 5f;
		// Linear from one fifth of the maximum at level 0 to the full maximum at max level; e.g.
		// max 1000, max level 50 and level 10 give 200 + 16*10 = 360, then 360*76.2/100 truncates
		// to 274.
		float param_value = min_value + ( diff_value / (float)max_level_) * (float)source_.level;

		return (int)( (param_value * Rarity_Factor() )/ 100f ) ;
	}

	public int hp
	{
		get
		{ 
			float basic_value = CalculateBasicStatus( equip_dictionary_.max_param_.max_hp_ );

			float factor = factor_.factor_hp; //HP上昇/減少（％）：加算

            float factor2 = factor_.factor_hp_2;


			// e.g. base 274 with factor 118 and flat bonus 15 gives 274*1.18 + 15 = 338.32,
			// truncated to 338.
			return (int)( basic_value * ( factor / 100f )  + factor2 );

		}
	}

	public int attack
	{
		get
		{
			float basic_value = CalculateBasicStatus( equip_dictionary_.max_param_.attack_ );

			float factor = factor_.factor_attack;//ＡＴＫ上昇／減少（％）

            float factor2 = factor_.factor_attack_2;

			return (int)( basic_value * ( factor / 100f ) + factor2 );
		}
	}

	public int defence
	{
		get
		{
			float basic_value = CalculateBasicStatus( equip_dictionary_.max_param_.defense_ );

			float factor = factor_.factor_defence;//ＤＥＦ上昇／減少（％）

            float factor2 = factor_.factor_defence_2;

            return (int)( basic_value * ( factor / 100f ) + factor2 );
		}
	}

	public int speed
	{
		get
		{
			float value = equip_dictionary_.max_param_.speed_;

			float factor = factor_.factor_speed; //SPD上昇／減少（％）：乗算

			// The factor is a percentage with 100 as neutral; the gems' flat amount is added after.
			return (int)( value * ( factor / 100f ) + factor_.factor_speed_2 );
		}
	}

	public int critical_rate
	{
		get
		{
			float value = equip_dictionary_.max_param_.critical_rate_ ;

			float factor = factor_.factor_critical_rate;

			// Critical rate adds the symbol bonus as flat points, with no percentage step.
			return (int)( value + factor );
		}
	}

	public int critical_power
	{
		get
		{
			float value = equip_dictionary_.max_param_.critical_power_ ;

			float factor = factor_.factor_critical_power;

			return (int)( value + factor );
		}
	}

	public int penetration
	{
		get
		{
			float value = equip_dictionary_.max_param_.penetration_ ;

			return (int)value;
		}
	}

	public int guard_rate
	{
		get
		{
			float value = equip_dictionary_.max_param_.guard_rate_ ;

			return (int)value;
		}
	}

    /// <summary>
    /// プロパティ
    /// </summary>
    DictionaryDataSystem dict_system { get { return GameSystem.instance.data_system.dictionary_data_system; } }


    /// <summary>
    /// Rack counts only the rack bonus, RackSymbol adds symbol effects, and All also adds the
    /// character dictionary's values when a character id was given.
    /// </summary>
    public enum CalculationType
	{
		Rack = 0,
		RackSymbol,
		All
	}

}
