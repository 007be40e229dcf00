/*
 * Caches lists of character IDs for the home screen, built from the user's character data.
 * GetUseCharacterList assembles up to eight IDs, in this order: one random main character, the new
 * characters last gathered by GetNewCharacterList, those with the most feeling points, then random
 * others. It shares favorability_list_ with GetFavorabilityList. HomeResourcesReset despawns the
 * Home pool and empties all caches, so the next calls rebuild them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class HomeResourcesManager : MonoBehaviour
{
	//汎用リスト

	private List<int> use_character_list_ = new List<int>();
	private List<int> new_list_ = new List<int>();
	private List<int> favorability_list_ = new List<int>();

	//リソースの初期化処理
	public void HomeResourcesReset()
	{
		GameSystem.instance.pool_system.DespawnAll( "Home" );

		new_list_.Clear();
		favorability_list_.Clear();
		use_character_list_.Clear();
	}

	public List<int> GetNewCharacterList()
	{
		List<UserCharacterParam> chara_list = GameSystem.instance.data_system.user_param.character_param.FindAll( ( UserCharacterParam item ) => { return item.new_flag_ == true; } );
		new_list_.Clear();
		foreach( UserCharacterParam chara in chara_list )
		{
			new_list_.Add( chara.character_id );
		}

		return new List<int>( new_list_ );
	}

	public List<int> GetFavorabilityList()
	{
		if( favorability_list_.Count == 0 )
		{
			List<UserCharacterParam> chara_list = new List<UserCharacterParam>( GameSystem.instance.data_system.user_param.character_param );

			chara_list.Sort( ( UserCharacterParam a, UserCharacterParam b ) => { return ( b.feeling_point - a.feeling_point ); } );
			// At most the four characters with the highest feeling_point are cached.
			int least = chara_list.Count >= 4 ? 4 : chara_list.Count;
			for( int i = 0; i < least; ++i )
			{
				favorability_list_.Add( chara_list[i].character_id );
			}
		}

		return new List<int>( favorability_list_ );
	}

	public List<int> GetMainCharacterList()
	{
		List<UserCharacterParam> chara_list = new List<UserCharacterParam>( GameSystem.instance.data_system.user_param.character_param );
		List<int> main_chara_list = new List<int>();

		chara_list.Sort( ( UserCharacterParam a, UserCharacterParam b ) => { return ( a.character_id - b.character_id ); } );
		// Only the first seven by ascending character_id are considered, and of those only IDs up
		// to 10000007 are kept. The result is shuffled.
		int least = chara_list.Count > 7 ? 7 : chara_list.Count;
		for( int i = 0; i < least; ++i )
		{
			if( chara_list[i].character_id <= 10000007 )
			{
				main_chara_list.Add( chara_list[i].character_id );
			}
		}

		GenericUtility.RandomizeSelf( main_chara_list );
		return main_chara_list;
	}

	public List<int> GetUseCharacterList()
	{
		if( use_character_list_.Count == 0 )
		{
			List<int> ret_list = new List<int>();
			UserParam param = GameSystem.instance.data_system.user_param;
			List<UserCharacterParam> chara_list = new List<UserCharacterParam>( param.character_param );

			// new_list_ holds whatever GetNewCharacterList last gathered, and is empty if that
			// method has not run since the reset.
			List<int> new_list = new List<int>( new_list_ );
			{
				List<int> main_chara_list = GetMainCharacterList();
				GenericUtility.RandomizeSelf( main_chara_list );

				// The first entry of the shuffled main list becomes the first ID. It is also added
				// to favorability_list_, which lowers the number of favourites taken below.
				ret_list.Add( main_chara_list[0] );
				favorability_list_.Add( main_chara_list[0] );
				UserCharacterParam main_chara = chara_list.Find( ( UserCharacterParam item ) => { return item.character_id == main_chara_list[0]; } );

				chara_list.Remove( main_chara );
				new_list.Remove( main_chara.character_id );
			}

			ret_list.AddRange( new_list );

			// Characters already chosen are removed so that none is added twice.
			chara_list.RemoveAll( ( UserCharacterParam item ) => { return ret_list.Contains( item.character_id ); } );

			// Shuffling before the sort randomises the order of characters with equal
			// feeling_point. After Reverse the highest are at the front, and the loop reads from
			// index i-1 down.
			GenericUtility.RandomizeSelf( chara_list );
			chara_list.Sort( ( UserCharacterParam a, UserCharacterParam b ) => { return ( a.feeling_point - b.feeling_point ); } );
			chara_list.Reverse();
			// Favourites fill favorability_list_ up to four entries. With one entry already there,
			// up to three of the highest-feeling characters are taken; if it already holds four or
			// more, none are.
			int favorability_least = chara_list.Count >= ( 4 - favorability_list_.Count ) ? ( 4 - favorability_list_.Count ) : chara_list.Count;
			int top_quantities = 8;
			for( int i = favorability_least; 0 < i; --i )
			{
				// Stops once eight IDs are chosen or no candidates remain. The cached copy is
				// trimmed to eight.
				if( ret_list.Count >= top_quantities || chara_list.Count == 0 )
				{
					this.use_character_list_ = new List<int>( ret_list );
					if( this.use_character_list_.Count > top_quantities )
					{
						this.use_character_list_.RemoveRange( top_quantities, this.use_character_list_.Count - top_quantities );
					}
					return ret_list;
				}

				// With favorability_least 3 this adds indices 2, 1 and 0. Removing index i-1 never
				// shifts the lower indices still to be read.
				ret_list.Add( chara_list[i - 1].character_id );
				favorability_list_.Add( chara_list[i - 1].character_id );
				chara_list.Remove( chara_list[i - 1] );
			}

			GenericUtility.RandomizeSelf( chara_list );
			// The remaining slots up to eight are filled from the reshuffled leftovers; for
			// example, five IDs already chosen leaves three to fill.
			var least = top_quantities - ret_list.Count;
			if( least > 0 && chara_list.Count > 0 )
			{
				for( int i = ( ( least <= chara_list.Count ) ? least : chara_list.Count ); 0 < i; --i )
				{
					ret_list.Add( chara_list[i - 1].character_id );
					chara_list.Remove( chara_list[i - 1] );
					if( chara_list.Count <= 0 )
					{
						this.use_character_list_ = new List<int>( ret_list );
						return ret_list;
					}
				}
			}

			this.use_character_list_ = new List<int>( ret_list );
			return ret_list;
		}

		// Later calls return a copy of the cached list until HomeResourcesReset clears it.
		return new List<int>( use_character_list_ );
	}
}
