/*
 * Turns an equipment's rack count, its first symbol and optionally a character's dictionary entry
 * into percentage multipliers and flat bonuses for CalculatedEquipParam. Multiplier properties
 * start at 100 and add the rack bonus, the symbol's matching main, sub and set effects, and under
 * All the character's value. The _2 and critical properties return additive totals instead. The
 * CalculationType given at construction gates each source; dictionary entries are looked up once
 * in the constructor, while every property recomputes on read.
 */
using System.Collections.Generic;
using System.Linq;

public class CalculatedFactor {

	/// <summary>
	/// Holds the rack count passed in as rack; LackParameter derives the percentage bonus from it.
	/// </summary>
	public readonly int lack_ ;
	public readonly List<SymbolParam> symbol_ ;
	public DictionaryCharacter dic_character_;
	/// <summary>
	/// Stays null when the symbol list is empty; SymbolAddParameter and SymbolMultiplParameter
	/// check Count &gt;= 1 before calling the methods that read it.
	/// </summary>
	public DictionarySymbol dic_sybol;
	public CalculatedEquipParam.CalculationType calc_type_ ;

	public CalculatedFactor( int rack , List<SymbolParam> symbol , CalculatedEquipParam.CalculationType type , int character_id )
	{
		lack_ = rack;
		symbol_ = symbol;
		calc_type_ = type;
		// A negative id, such as the default -1 from CalculatedEquipParam, leaves dic_character_
		// null, so character values count as zero.
		if ( character_id >= 0 ) 
		 {
			dic_character_ = GameSystem.instance.data_system.dictionary_data_system.GetCharacterDictionary (character_id);
		}
        if (symbol.Count >= 1)
        {
            // 秘石の効果はスロット1しか持っていない由
            dic_sybol = GameSystem.instance.data_system.dictionary_data_system.GetSymbolDictionary(symbol[0].master_id);
        }
	}

	/// <summary>
	/// 現在ラック数の数値を出力（％）
	/// </summary>
	private float LackParameter()
	{
		// Rack 1 gives 0 percent; rack 4 gives 3 percent.
		return (lack_ - 1) * 1f;//ラック１上がる毎に1%上昇
	}

    public int GetMainParameter(GameDefine.SYMBOL_MAIN_PARAM type)
    {
        // The main effect applies only when its type matches the requested parameter, and its
        // amount grows linearly with the first symbol's level.
        if ((int)type == dic_sybol.symbol.main_effect_type)
        {
			// e.g. main value 50 at rarity 2 is divided by 10 to give 5 per level, so level 3
			// yields 15.
			return (int)(float) (dic_sybol.symbol.main_effect_value / ( dic_sybol.symbol.rarity * 5 ) * symbol_[0].level );
        }
        else {
            return 0;
        }
    }
	
    public int GetSubParameter(GameDefine.SYMBOL_MAIN_PARAM type)
    {
		float sub_value = 0f ;
       // Every sub effect of the first symbol whose type matches is summed, so two matching sub
       // effects of 4 and 6 give 10; no match gives 0.
       for ( int i = 0 ; i < symbol_[0].sub_effect.Count ; i++ )
       {
            if (( int ) type == symbol_[0].sub_effect[i].param_type )
            {
                sub_value += symbol_[0].sub_effect[i].value;
            }
       }
		return (int)sub_value;
    }

	public int GetlocksParameter(GameDefine.SYMBOL_SET_PARAM type)
	{
		// The set effect is all or nothing: its full value when the type matches, otherwise 0.
		if ( ( int ) type == dic_sybol.symbol.set_effect_type )
		{
			return dic_sybol.symbol.set_effect_value ;
		}
		else{
			return 0;
		}
	}

	/// <summary>
	/// 指定した効果の加算値を受け取る関数
	/// </summary>
	private float SymbolAddParameter( GameDefine.SYMBOL_PARAM_NUM type )
	{
		// Under Rack no symbol bonus counts, so every flat bonus is 0.
		if ( calc_type_ == CalculatedEquipParam.CalculationType.Rack ) return 0;
		float main_value = 0f;
		float sub_value = 0f;
		float total_value = 0f;

		// Types outside the listed cases, and an empty symbol list, fall through to return 0.
		if ( symbol_.Count >= 1 )
		{
				switch( type )
				{
					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_MAX_HP:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_ADD );
						return ( main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_ATTACK:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_ADD );
						return ( main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_DEFENSE:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_ADD );
						return ( main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_SPEED:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_ADD );
						return ( main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_CRITICAL_RATE:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_RATE_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_RATE_ADD );
						// Critical rate and critical power also take the symbol's set effect; the
						// HP, attack, defence and speed flat bonuses use main and sub effects
						// only.
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_RATE );//6/15　追加
						return ( total_value + main_value + sub_value);

					 case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_CRITICAL:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_ADD );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_CRITICAL_ADD );
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_CRITICAL_POWER );//ver12 7/15 追加 クリティカル
						return ( total_value + main_value + sub_value);

					default:
						break;

				}		
		}

		return 0;
	}
	private float SymbolMultiplParameter( GameDefine.SYMBOL_PARAM_NUM type )
	{
		// Same gating as SymbolAddParameter, but it reads the multiplier effect types and adds the
		// set effect for each of the four stats.
		if ( calc_type_ == CalculatedEquipParam.CalculationType.Rack ) return 0;
		float main_value = 0f;
		float sub_value = 0f;
		float total_value = 0f;

		if ( symbol_.Count >= 1 )
		{
				switch( type )
				{
					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_MAX_HP:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_MULTIPLIER );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_MULTIPLIER );
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_HP );//6/15　追加
						return ( total_value + main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_ATTACK:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_MULTIPLIER );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_ATK_MULTIPLIER );
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_ATK );//6/15　追加
						return ( total_value + main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_DEFENSE:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_MULTIPLIER );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_DEF_MULTIPLIER );
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_DEF );//6/15　追加
						return ( total_value + main_value + sub_value);

					case GameDefine.SYMBOL_PARAM_NUM.SYMBOL_SPEED:
						main_value = GetMainParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_MULTIPLIER );
						sub_value = GetSubParameter( GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_SPEED_MULTIPLIER );
						total_value += GetlocksParameter( GameDefine.SYMBOL_SET_PARAM.SYMBOL_SET_PARAM_SPEED );//6/15　追加
						return ( total_value + main_value + sub_value);

					default:
						break;

				}
		}

		return 0;
	}

	//以下倍率系

	public int factor_hp
	{
		get
		{
			float lack_value = LackParameter();
			float symbol_value = SymbolMultiplParameter( GameDefine.SYMBOL_PARAM_NUM.SYMBOL_MAX_HP );
			float dic_character_value = 0f;

			// Character bonuses apply only under All and only when a character entry was loaded.
			if ( dic_character_ != null && ( calc_type_ == CalculatedEquipParam.CalculationType.All ) )
			{
				dic_character_value = dic_character_.hp ;
			}

			// e.g. rack 4, symbol multiplier 10 and character hp 5 give 100 + 3 + 10 + 5 = 118;
			// with nothing active the result is 100, the neutral percentage.
			int ans = (int)( 100f + lack_value + symbol_value + dic_character_value );
			return ans;
		}
	}


	public int factor_attack
	{
		get
		{
			float lack_value = LackParameter();
			float symbol_value = SymbolMultiplParameter( GameDefine.SYMBOL_PARAM_NUM.SYMBOL_ATTACK );
			float dic_character_value = 0f;

			if ( dic_character_ != null && ( calc_type_ == CalculatedEquipParam.CalculationType.All ) )
			{
				dic_character_value = dic_character_.attack ;
			}

			int ans = ( int )( 100f + lack_value + symbol_value + dic_character_value );
			return ans;
		}
	}

	public int factor_defence
	{
		get
		{
			float lack_value = LackParameter();
			float symbol_value = SymbolMultiplParameter( GameDefine.SYMBOL_PARAM_NUM.SYMBOL_DEFENSE );
			float dic_character_value = 0f;

			if ( dic_character_ != null && ( calc_type_ == CalculatedEquipParam.CalculationType.All ) )
			{
				dic_character_value = dic_character_.defence ;
			}

			int ans = ( int )( 100f + lack_value + symbol_value  + dic_character_value );
			return ans;
		}
	}


	public int factor_speed
	{
		get
		{
			// Unlike HP, attack and defence, this multiplier has no rack or symbol term; only the
			// character's speed under All moves it away from 100.
			float dic_character_value = 0f;
			if ( dic_character_ != null &&  calc_type_ == CalculatedEquipParam.CalculationType.All )
			{
				dic_character_value = dic_character_.speed ;
			}

			// Percentage where 100 means unchanged, as for HP; the additive gems are in factor_speed_2.
			int ans = ( int )( 100f + dic_character_value );
			return ans;
		}
	}

	public int factor_critical_rate
	{
		get
		{
			// Returns flat symbol points; the character's critical rate is kept apart in
			// factor_critical_rate_2.
			float symbol_value = SymbolAddParameter( GameDefine.SYMBOL_PARAM_NUM.SYMBOL_CRITICAL_RATE );
			return ( int )( symbol_value );
		}
	}

	public int factor_critical_rate_2
	{
		get
		{
			float dic_character_value = 0f;

			if ( dic_character_ != null &&  calc_type_ == CalculatedEquipParam.CalculationType.All )
			{
				dic_character_value = dic_character_.critical_rate ;
			}

			// Zero unless the calc type is All and a character entry exists.
			return (int)( dic_character_value ) ;
		}
	}
	public int factor_critical_power
	{
		get
		{
			// Flat symbol points, including the critical power set effect; the character part is
			// in factor_critical_power_2.
			float symbol_value = SymbolAddParameter( GameDefine.SYMBOL_PARAM_NUM.SYMBOL_CRITICAL );
			return ( int )( symbol_value );
		}
	}

	public int factor_critical_power_2
	{
		get
		{
			float dic_character_value = 0f;
			if ( dic_character_ != null && calc_type_ == CalculatedEquipParam.CalculationType.All )
			{
				dic_character_value = dic_character_.critical_power ;
			}

			return (int)( dic_character_value ) ;
		}
	}

    public int factor_hp_2 // HP上昇／減少2（％）
    {
        get
        {
            // Flat value added after the percentage in CalculatedEquipParam.hp; 0 under Rack or
            // with no symbol.
            float symbol_value = SymbolAddParameter(GameDefine.SYMBOL_PARAM_NUM.SYMBOL_MAX_HP); // 加算

            return (int)(symbol_value);
        }
    }

    public int factor_attack_2 // ATK上昇／減少2（％）
    {
        get
        {
            float symbol_value = SymbolAddParameter(GameDefine.SYMBOL_PARAM_NUM.SYMBOL_ATTACK); // 加算

            return (int)(symbol_value);
        }
    }

    public int factor_defence_2 // DEF上昇／減少2（％）
    {
        get
        {
            float symbol_value = SymbolAddParameter(GameDefine.SYMBOL_PARAM_NUM.SYMBOL_DEFENSE); // 加算

            return (int)(symbol_value);
        }
    }

    public int factor_speed_2 // SPD上昇／減少2
    {
        get
        {
            // Added after the speed percentage in CalculatedEquipParam.speed, from the speed main
            // and sub effects only.
            float symbol_value = SymbolAddParameter(GameDefine.SYMBOL_PARAM_NUM.SYMBOL_SPEED); // 加算

            return (int)(symbol_value);
        }
    }
}
