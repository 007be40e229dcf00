/*
 * Holds power-up entries twice, as param_.list_ and as powerup_dict keyed by level. They are
 * filled from serialized objects in Awake, from server records in SetDictionaryData, or from
 * clones in SetParam. Each filler builds a fresh list and dictionary, seeds level 0 with an
 * all-zero entry, then replaces both properties, so anyone holding the old list or dictionary
 * keeps the old contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebClient.Struct;

[Serializable]
public class DictionaryDataPowerup : DictionaryDataBase<DictionaryDataPowerupObj,DictionaryParamPowerup,DictionaryPowerup>
{
	/// <summary>
	/// Replaced whole on every fill rather than edited in place; a level absent from the data has
	/// no key here.
	/// </summary>
	public ReadOnlyDictionary<int,DictionaryPowerup> powerup_dict { private set; get; }

	public void Awake()
	{
		List<DictionaryPowerup> pow_list  = new List<DictionaryPowerup>(list_.Count);
		Dictionary<int,DictionaryPowerup> dic = new Dictionary<int, DictionaryPowerup>(pow_list.Count + 1 );

		//0レベル分の追加（最大まで印刷した場合の参照用）
		dic.Add( 0 ,
		        new DictionaryPowerup()
		        { level = 0,
			        master_id = 0,
			        num = 0,	}
		);

		foreach( DictionaryDataPowerupObj obj_temp in list_ )
		{
			pow_list.Add( obj_temp.param_ );
			// Dictionary.Add throws on a repeated key, so two entries with one level, or any entry
			// with level 0, stop the fill before either property is updated.
			dic.Add( obj_temp.param_.level , obj_temp.param_ );
		}
		
		param_.list_ = pow_list;
		powerup_dict = new ReadOnlyDictionary<int, DictionaryPowerup>(dic);
	}

	public void Start()
	{
		Init();
	}

	public void SetDictionaryData( List<DicPowerUp> dic_powerup )
	{
		List<DictionaryPowerup> pow_list = new List<DictionaryPowerup>(dic_powerup.Count);
		Dictionary<int,DictionaryPowerup> dic = new Dictionary<int, DictionaryPowerup>(dic_powerup.Count);

		dic.Add( 0 ,
		        new DictionaryPowerup()
		        { level = 0,
			        master_id = 0,
			        num = 0,	}
		);

		for( int count = 0; count < dic_powerup.Count; count++ )
		{
			// The first argument is the 1-based position, so the third record is built with 3.
			DictionaryPowerup powerup = new DictionaryPowerup(count + 1 , dic_powerup[ count ] );
			pow_list.Add( powerup );
			dic.Add( powerup.level , powerup);
		}
		param_.list_ = pow_list;
		powerup_dict = new ReadOnlyDictionary<int, DictionaryPowerup>(dic);
	}

	public override void SetParam( DictionaryParamPowerup in_param )
	{
		List<DictionaryPowerup> pow_list   = new List<DictionaryPowerup>(in_param.list_.Count);
		Dictionary<int,DictionaryPowerup> dic = new Dictionary<int, DictionaryPowerup>(in_param.list_.Count);

		//0レベル分の追加（最大まで印刷した場合の参照用）
		dic.Add( 0 ,
		        new DictionaryPowerup()
		        { level = 0,
			        master_id = 0,
			        num = 0,	}
		);

		foreach( DictionaryPowerup obj_temp in in_param.list_ )
		{
			DictionaryPowerup input_param = obj_temp.Clone();
			pow_list.Add( input_param );
			dic.Add( input_param.level , input_param );
		}
		
		param_.list_ = pow_list;
		powerup_dict = new ReadOnlyDictionary<int, DictionaryPowerup>(dic );
	}
}
