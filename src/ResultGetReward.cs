/*
 * Runs the reward part of a battle result screen for ORDER and SPEED_RUN battles. Init reads the
 * user's rank and the battle's result data, fills the rank, exp and next labels, and spawns a
 * hidden icon, rarity effect and capsule for each drop. play then animates the exp gauge, writes
 * rank-ups and the final exp into the shared user param, opens the capsules one by one, waits for
 * a press, shrinks the frame and shows the emblem display if an emblem dropped. Callers poll the
 * is_* flags, and a press on result_skip_ cuts short the gauge and each capsule. Init must run
 * before play so the icon lists exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultGetReward : MonoBehaviour
{
	[SerializeField] SpeedrunResultSkip result_skip_;
	[SerializeField] BoxCollider skip_colider_;
	[SerializeField] GameObject icon_body_;
	[SerializeField] GameObject emblem_body_;
	[SerializeField] UISprite sprite_title_;
	[SerializeField] UILabel label_rank_;
	[SerializeField] UILabel label_exp_;
	[SerializeField] UILabel label_stone_;
	[SerializeField] UILabel label_next_;
	[SerializeField] UISprite sprite_gauge_;	
	[SerializeField] List<GameObject> icon_prefab_list_;
	[SerializeField] List<GameObject> effect_prefab_list_;
	[SerializeField] List<GameObject> capsule_prefab_list_;
	[SerializeField] GameObject rank_up_effect_prefab_;
	[SerializeField] ResultEmblemCtrl result_emblem_ctrl_;
	[SerializeField] GameObject not_item_object_;
	[SerializeField] ScaleAnimation scale_anime_frame_;
	[SerializeField] ScaleAnimation scale_anime_icon_;
	[SerializeField] BoxCollider push_colider_;
	/// <summary>
	/// Parallel lists filled by CreateIcon: index i in icon_list_, effect_list_ and capsule_list_
	/// always belongs to the same drop.
	/// </summary>
	List<IconData> icon_list_ = new List<IconData>();
	List<GameObject> effect_list_ = new List<GameObject>();
	List<GameObject> capsule_list_ = new List<GameObject>();
	/// <summary>
	/// Completion flags that turn true when the matching coroutine finishes; is_play_ is instead
	/// true while playCoroutine runs, and is_push_ is set by ResultGetRewardPush.
	/// </summary>
	bool is_capsule_ = false;
	bool is_rank_up_ = false;
	bool is_play_ = false;
	bool is_stop_ = false;
	bool is_push_ = false;

	/// <summary>
	/// True at the top rank, which skips the gauge animation; playCoroutine recomputes it after
	/// committing rank-ups.
	/// </summary>
	bool now_max_rank = false;
	/// <summary>
	/// Exp gained this battle; rankUpCoroutine spends it while animating, so playCoroutine reloads
	/// it from the result data before committing.
	/// </summary>
	int get_exp_ = 0;

	ParticleCtrl rank_up_effect_;

	/// <summary>
	/// Kept so a running coroutine can be stopped when skip is pressed.
	/// </summary>
	IEnumerator capsuleEnumerator_;
	IEnumerator rankUpEnumerator_;

	public SpeedrunResultSkip result_skip
	{
		get
		{
			return result_skip_;
		}
	}

	public bool is_capsule
	{
		get
		{
			return is_capsule_;
		}
	}

	public bool is_rank_up
	{
		get
		{
			return is_rank_up_;
		}
	}

	public bool is_play
	{
		get
		{
			return is_play_;
		}
	}

	public bool is_stop
	{
		get
		{
			return is_stop_;
		}
	}

	public bool is_push
	{
		get
		{
			return is_push_;
		}
	}

	public void play()
	{
		StartCoroutine(playCoroutine());
	}

	public void stop()
	{
		StartCoroutine(stopCoroutine());
	}

	/// <summary>
	/// Sets the initial labels and gauge from the user's current rank and, on a successful battle,
	/// creates hidden icons for each drop; both bodies stay hidden until play.
	/// </summary>
	public void Init()
	{
		GameSystem game_system = GameSystem.instance;
		UserParam user = game_system.data_system.user_param;

		BattleDataSystem battle_system = game_system.data_system.battle_data_system;

		if (user.level == game_system.data_system.dictionary_data_system.GetMaxUserRank())
		{
			now_max_rank = true;
		}

		DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(user.level);
		DictionaryUserRank next_rank = null;
		// At the top rank no next entry is fetched, so next_rank stays null and the max-rank
		// branch below applies.
		if (!now_max_rank)
		{
			next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(user.level +1);
		}
		int rank_num = user.level;
		int exp_num = user.exp;
		int next_num = 0;
		if (next_rank == null)
		{
			exp_num = now_rank.exp;
			now_max_rank = true;
			next_num = 0;
		}
		else
		{
			// next_num here is the full exp span of the current rank, e.g. 1000 to 2000 gives
			// 1000, so the speed-run gauge formula below yields 1 - 1000/1000 = 0 and the gauge
			// starts empty.
			next_num = next_rank.exp - now_rank.exp;
		}

		if (battle_system.battle_type == BattleDataSystem.BATTLE_TYPE.ORDER)
		{
			QuestDataSystem quest_system = game_system.data_system.quest_data_system;

			get_exp_ = quest_system.result_data.exp;
			label_stone_.text = quest_system.result_data.material.ToString();

			if ( battle_system.battle_result.result == BattleDataSystem.BATTLE_RESULT.kCLEAR )
			{
				sprite_gauge_.fillAmount = 1.0f - (float)next_num / (float)next_num;
				sprite_title_.spriteName = "result_text_missionclear";
				label_rank_.text = rank_num.ToString();
				label_exp_.text = string.Format("{0:#,0}", exp_num);
				label_next_.text = string.Format("{0:#,0}", next_num);

				// The rank-up particle comes from the pool, is detached to the scene root at the
				// origin, moved to the Effect layer and kept stopped until rankUpCoroutine plays
				// it.
				rank_up_effect_ = game_system.pool_system.Spawn("QuestResult", rank_up_effect_prefab_.transform, Vector3.zero, Quaternion.identity).GetComponent<ParticleCtrl>();
				rank_up_effect_.gameObject.transform.parent = null;
				rank_up_effect_.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				rank_up_effect_.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				Utility.SetLayerAll(rank_up_effect_.gameObject.transform, LayerMask.NameToLayer("Effect"));
				rank_up_effect_.stop();

				int drop_num = quest_system.result_data.drop.Count;
				float drop_width = 120.0f;
				// Centers the row of icons 120 apart around x = 0: 3 drops give 120*1 - 0 = 120,
				// so x = -120, 0, 120; 4 drops give 240 - 60 = 180, so x = -180, -60, 60, 180.
				float start_pos_x = -(drop_width * (drop_num / 2) - ((drop_num + 1)%2 *  (drop_width / 2.0f)));

				int idx = 0;
				foreach( QuestDataSystem.ItemData data in quest_system.result_data.drop)
				{
					float pos_x = start_pos_x + drop_width * idx;
					Vector3 pos = new Vector3(pos_x , 0, 0);

					int icon_id = data.drop_id;
					int rarity = data.rarity;

					CreateIcon(icon_id, rarity, pos, data.drop_cnt);

					idx++;
				}		
			}
			else
			{
				sprite_gauge_.fillAmount = 1.0f - (float)next_num / (float)next_num;
				sprite_title_.spriteName = "result_text_missionfailure";
				label_rank_.text = rank_num.ToString();
				label_exp_.text = string.Format("{0:#,0}", exp_num);
				label_next_.text = string.Format("{0:#,0}", next_num);
			}
		}

		else if( battle_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN )
		{
			SpeedrunSystem speedrun_system = game_system.data_system.speedrun_system;

			get_exp_ = speedrun_system.result_data.get_exp;

			if ( speedrun_system.is_success )
			{
				if (next_rank == null)
				{
					sprite_gauge_.fillAmount = 0.0f;
				}
				else
				{
					sprite_gauge_.fillAmount = 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp);
				}

				label_rank_.text = rank_num.ToString();
				label_exp_.text = string.Format("{0:#,0}", exp_num);
				label_next_.text = string.Format("{0:#,0}", next_num);

				rank_up_effect_ = game_system.pool_system.Spawn("SpeedrunResult", rank_up_effect_prefab_.transform, Vector3.zero, Quaternion.identity).GetComponent<ParticleCtrl>();

				rank_up_effect_.gameObject.transform.parent = null;
				rank_up_effect_.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				rank_up_effect_.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				Utility.SetLayerAll(rank_up_effect_.gameObject.transform, LayerMask.NameToLayer("Effect"));
				rank_up_effect_.stop();

				int drop_num = speedrun_system.get_item_data.Count;
				float drop_width = 120.0f;
				float start_pos_x = -(drop_width * (drop_num / 2) - ((drop_num + 1)%2 *  (drop_width / 2.0f)));

				int idx = 0;
				foreach( WebClient.Struct.GetItemData data in speedrun_system.get_item_data)
				{
					float pos_x = start_pos_x + drop_width * idx;
					Vector3 pos = new Vector3(pos_x , 0, 0);

					int icon_id = data.drop_id;
					int rarity = data.rarity;

					CreateIcon(icon_id, rarity, pos, data.drop_cnt);

					idx++;
				}		
			}
			else
			{
				if (next_rank == null)
				{
					sprite_gauge_.fillAmount = 0.0f;
				}
				else
				{
					sprite_gauge_.fillAmount = 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp);
				}

				label_rank_.text = rank_num.ToString();
				label_exp_.text = string.Format("{0:#,0}", exp_num);
				label_next_.text = string.Format("{0:#,0}", next_num);
			}
		}

		// The scale animations are reset only when both are assigned; playCoroutine reverses them
		// under the same check.
		if ( scale_anime_frame_ != null && scale_anime_icon_ != null)
		{
			scale_anime_frame_.resetEnd();
			scale_anime_icon_.resetEnd();
		}

		// Hidden until play; the icons themselves stay inactive until their capsule opens.
		icon_body_.SetActive(false);
		emblem_body_.SetActive(false);
	}

	/// <summary>
	/// Opens one capsule: hides it, shows its rarity effect, reveals and fills the icon after 1.5 s
	/// and sets is_capsule_ 0.5 s later. is_capsule_ is cleared before the first yield, so
	/// playCoroutine's wait loop does not see the previous capsule's true.
	/// </summary>
	IEnumerator capsuleCoroutine(int in_capsule_id )
	{
		is_capsule_ = false;
		capsule_list_[in_capsule_id].SetActive(false);
		effect_list_[in_capsule_id].SetActive(true);

		yield return new WaitForSeconds(1.5f);

		icon_list_[in_capsule_id].obj.SetActive(true);
		icon_list_[in_capsule_id].SetIcon();

		yield return new WaitForSeconds(0.5f);

		capsuleEnumerator_ = null;
		is_capsule_ = true;
	}

	/// <summary>
	/// Animates the gauge from the user's stored exp by spending get_exp_ in steps, showing each
	/// rank-up with the particle; it changes only labels and the gauge, never the user param. It
	/// ends at once, with is_rank_up_ set, when either rank entry is missing.
	/// </summary>
	IEnumerator rankUpCoroutine()
	{
		is_rank_up_ = false;
		GameSystem game_system = GameSystem.instance;
		UserParam user = game_system.data_system.user_param;

		int rank_num = user.level;
		DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
		DictionaryUserRank next_rank = null;
		if (!now_max_rank)
		{
			next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		}

		if (now_rank == null || next_rank == null)
		{
			is_rank_up_ = true;
			yield break;
		}

		int exp_num = user.exp;
		int next_num = 0;
		if (next_rank == null)
		{
			exp_num = now_rank.exp;
			next_num = 0;
		}
		else
		{
			// Exp left to the next rank, e.g. next rank at 2000 and 1100 held gives 900; over 30
			// steps the rate is 900/30 = 30 per frame, and a gap under 30 gives 0, replaced by 2
			// so the loop still advances.
			next_num = next_rank.exp - user.exp;
		}



		int up_time = 30;
		int rate = next_num / up_time;
		if (rate == 0)
		{
			rate = 2;
		}

		// Each frame moves rate exp from get_exp_ into the display; playCoroutine later overwrites
		// the labels with the result totals.
		while (true)
		{
			if (get_exp_ > 0)
			{
				get_exp_ -= rate;
				exp_num += rate;
				next_num -= rate;

				if (next_num > 0)
				{
					// Fill is the covered share of the current rank: a span of 1000 with 900 left
					// gives 0.1.
					sprite_gauge_.fillAmount	= 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp);
					label_exp_.text = string.Format("{0:#,0}", exp_num);
					label_next_.text = string.Format("{0:#,0}", next_num);
				}
				else
				{
					// Reaching the next rank shows a full gauge and the particle for 2 s, pauses 1
					// s, then loads the new rank pair; at the top rank next_rank becomes null and
					// a later step ends the loop.
					if (next_rank != null)
					{
						rank_num +=1;

						if (rank_num == game_system.data_system.dictionary_data_system.GetMaxUserRank())
						{
							now_max_rank = true;
						}

						sprite_gauge_.fillAmount = 1.0f;
						label_rank_.text = rank_num.ToString();
						label_exp_.text = string.Format("{0:#,0}", next_rank.exp);
						label_next_.text = string.Format("{0:#,0}", 0);

						rank_up_effect_.play();

						yield return new WaitForSeconds(2.0f);

						rank_up_effect_.stop();
						yield return new WaitForSeconds(1.0f);


						now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
						next_rank = null;
						if (!now_max_rank)
						{
							next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
						}

						if (next_rank != null)
						{
							next_num = next_rank.exp - exp_num;
						}
						else
						{
							next_num = 0;
						}
						rate = next_num / up_time;
						if (rate == 0)
						{
							rate = 2;
						}
					}
					else
					{
						break;
					}
				}
			}
			else
			{
				// Ends once all gained exp is spent.
				break;
			}

			yield return null;
		}

		is_rank_up_ = true;
	}

	/// <summary>
	/// When the player is already at max rank on entry, the gauge stays as it is and the drops are
	/// shown.
	/// </summary>
	IEnumerator playCoroutine()
	{
		is_play_ = true;

		icon_body_.SetActive(true);

		// The no-item marker shows only when Init created no capsules, as on a failed battle.
		if( capsule_list_.Count > 0 )
		{
			not_item_object_.SetActive(false);
		}
		else
		{
			not_item_object_.SetActive(true);
		}

		foreach( GameObject obj in capsule_list_ )
		{
			obj.SetActive(true);
		}

		// At the top rank there is nothing to animate, so the gauge phase counts as done.
		if (now_max_rank)
		{
			is_rank_up_ = true;
		}
		else
		{
			rankUpEnumerator_ = rankUpCoroutine();
			StartCoroutine(rankUpEnumerator_);
		}

		skip_colider_.enabled = true;

		// Waits for the gauge animation or a skip press, which stops it midway; the press flag is
		// cleared so it is not reused.
		while( true )
		{
			if (is_rank_up_)
			{
				break;
			}

			if ( result_skip_.is_push )
			{
				result_skip_.is_push = false;

				if (!now_max_rank)
				{
					StopCoroutine(rankUpEnumerator_);
				}

				break;
			}

			yield return null;
		}

		// From here the real values are written whatever the animation reached: rank-ups go into
		// the user param and the labels are redrawn from the result totals.
		GameSystem gs = GameSystem.instance;
		QuestDataSystem qs = gs.data_system.quest_data_system;
		SpeedrunSystem ss = gs.data_system.speedrun_system;
		UserParam up = gs.data_system.user_param;

		int rank_num = up.level;
		now_max_rank = (rank_num == gs.data_system.dictionary_data_system.GetMaxUserRank());
		DictionaryUserRank now_rank = gs.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
		DictionaryUserRank next_rank = null;
		if (!now_max_rank)
		{
			next_rank = gs.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		}

		if (gs.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ORDER)
		{
			get_exp_ = qs.result_data.exp;
		}
		else if (gs.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			get_exp_ = ss.result_data.get_exp;
		}
		// Compares against the exp held before the battle plus get_exp_, since up.exp is replaced
		// only below: with 1100 held, 1500 gained and the next rank at 2000, 2000 <= 2600 raises
		// the level by one, and the loop stops when the following rank needs more than 2600.
		while (true)
		{
			if (next_rank == null)
			{
				break;
			}
			if (next_rank.exp > up.exp + get_exp_)
			{
				break;
			}

			rank_num += 1;
			up.level += 1;
			
			now_rank = gs.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
			next_rank = null;

			if (rank_num == gs.data_system.dictionary_data_system.GetMaxUserRank())
			{
				now_max_rank = true;
			}
			if (!now_max_rank)
			{
				next_rank = gs.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
			}
			if (next_rank != null)
			{
				// Each rank reached sets the stamina cap and arena points from the new rank and
				// adds its stamina to the current stamina.
				gs.data_system.user_param.max_stamina = now_rank.stamina;
				gs.data_system.user_param.stamina += now_rank.stamina;
				gs.data_system.user_param.max_arena_point = now_rank.arena;
				gs.data_system.user_param.arena_point = now_rank.arena;
			}
		}

		{
			int exp_num = 0;
			int next_num = 0;

			// Displayed and stored exp come from the result's total_exp; at the top rank they are
			// pinned to that rank's exp with 0 remaining.
			if (gs.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ORDER)
			{
				if (next_rank == null)
				{
					exp_num = now_rank.exp;
					next_num = 0;
				}
				else
				{
					exp_num = qs.result_data.total_exp;
					next_num = next_rank.exp - qs.result_data.total_exp;
				}
			}
			else if (gs.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
			{
				if (next_rank == null)
				{
					exp_num = now_rank.exp;
					next_num = 0;
				}
				else
				{
					exp_num = ss.result_data.total_exp;
					next_num = next_rank.exp - ss.result_data.total_exp;
				}
			}
			if (next_rank == null)
			{
				sprite_gauge_.fillAmount = 0.0f;
			}
			else
			{
				sprite_gauge_.fillAmount = 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp);
			}

			label_rank_.text = rank_num.ToString();
			label_exp_.text = string.Format("{0:#,0}", exp_num);
			label_next_.text = string.Format("{0:#,0}", next_num);

			// Writes the new exp into the shared user param; running this coroutine again would
			// add get_exp_ on top of the updated exp in the loop above.
			up.exp = exp_num;
		}

		if (rank_up_effect_ != null)
		{
			rank_up_effect_.stop();
		}

		// Clears any press left from the gauge phase so it does not skip the first capsule.
		skip_colider_.enabled = false;
		result_skip_.is_push = false;
		skip_colider_.enabled = true;

		if (capsule_list_.Count > 0)
		{
			// Capsules open one at a time in drop order; a skip press and the capsule's own finish
			// both lead to the same end state of hidden capsule and effect and a shown, filled
			// icon.
			for (int i =0; i< capsule_list_.Count; i++)
		{
			capsuleEnumerator_ = capsuleCoroutine(i);
			StartCoroutine(capsuleEnumerator_);

			while (true)
			{
				if (result_skip_.is_push || is_capsule_)
				{
					result_skip_.is_push = false;

					// capsuleCoroutine nulls this itself when it finishes, so only a skipped
					// capsule is stopped here.
					if (capsuleEnumerator_ != null)
					{
						StopCoroutine(capsuleEnumerator_);
						capsuleEnumerator_ = null;
					}

					capsule_list_[i].SetActive(false);
					effect_list_[i].SetActive(false);

					icon_list_[i].obj.SetActive(true);
					icon_list_[i].SetIcon();

					break;
				}

				yield return null;
			}
		}
		}

		// After the capsules the skip collider gives way to push_colider_, and the sequence waits
		// for ResultGetRewardPush.
		skip_colider_.enabled = false;
		push_colider_.enabled = true;

		is_push_ = false;
		while (true)
		{
			if (is_push_)
			{
				break;
			}
			yield return null;
		}
		push_colider_.enabled = false;

		// Plays both scale animations backwards and waits until both have ended.
		if (scale_anime_frame_ != null && scale_anime_icon_ != null)
		{
			scale_anime_frame_.reverse();
			scale_anime_icon_.reverse();

			while (true)
			{
				if (scale_anime_frame_.isEnd() && scale_anime_icon_.isEnd())
				{
					break;
				}
				yield return null;
			}
		}

		bool is_emblem = false;
		int equip_id = 0;
		// Kind 4 drops are emblems; if several are present, the last one's id is shown.
		foreach (IconData icon in icon_list_)
		{
			int icon_kind = Utility.GetDictionaryKind(icon.id);
			if (icon_kind == 4)
			{
				is_emblem = true;
				equip_id = icon.id;
			}
		}

		if (is_emblem)
		{
			result_emblem_ctrl_.play(equip_id);

			while (true)
			{
				if (result_emblem_ctrl_.is_end)
				{
					break;
				}

				yield return null;
			}
		}


		// Clearing is_play_ is what SpeedrunDungeonResultCtrl waits for.
		is_play_ = false;
		skip_colider_.enabled = true;
		yield return null;
	}

	/// <summary>
	/// Sets is_stop_ on its first frame; it does not halt playCoroutine.
	/// </summary>
	IEnumerator stopCoroutine()
	{
		is_stop_ = false;
		is_stop_ = true;

		yield return null;
	}


	/// <summary>
	/// Spawns the hidden icon, rarity effect and capsule for one drop from the pool named for the
	/// battle type, parents them under icon_body_ at in_pos and appends them to the three parallel
	/// lists. in_rarity indexes effect_prefab_list_ and capsule_prefab_list_ directly, so it must
	/// lie within both.
	/// </summary>
	void CreateIcon(int in_icon_id, int in_rarity, Vector3 in_pos, int item_cnt = 1)
	{
		GameSystem game_system = GameSystem.instance;

		string pool_name = string.Empty;
		if (game_system.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ORDER)
		{
			pool_name = "QuestResult";
		}
		else if (game_system.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			pool_name = "SpeedrunResult";
		}

		int kind = Utility.GetDictionaryKind(in_icon_id);
		// Kind 3 uses prefab 2, kind 2 prefab 1 and any other kind prefab 0; a piece id always
		// uses prefab 2.
		int icon_prefab_index = 0;
		if (kind == 3)
		{
			icon_prefab_index = 2;
		}
		else if (kind == 2)
		{
			icon_prefab_index = 1;
		}
		else
		{
			icon_prefab_index = 0;
		}
		if (Utility.GetPieceFlag(in_icon_id))
		{
			icon_prefab_index = 2;
		}


		GameObject icon = game_system.pool_system.Spawn(pool_name, icon_prefab_list_[icon_prefab_index].transform, Vector3.zero, Quaternion.identity).gameObject;
		icon.transform.parent = icon_body_.transform;
		icon.transform.localPosition = in_pos;
		icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		Utility.SetLayerAll(icon.transform, LayerMask.NameToLayer("UIMain"));
		Utility.AddPanelDepth(icon.transform, 100);
		icon.SetActive(false);

		// A level 1 equip with the drop's rarity is built so SetIcon can draw weapons and costumes
		// without an owned item.
		IconData id = new IconData();
		id.obj = icon;
		id.id = in_icon_id;
		id.equip.instance_id = 0;
		id.equip.id = in_icon_id;
		id.equip.level = 1;
		id.equip.rare = in_rarity;
		id.equip.rack = 0;
		id.equip.skill_level = null;
		id.equip.status = 0;
		id.cnt = item_cnt;
		icon_list_.Add(id);

		GameObject effect = game_system.pool_system.Spawn(pool_name, effect_prefab_list_[in_rarity].transform, Vector3.zero, Quaternion.identity).gameObject;
		effect.transform.parent = icon_body_.transform;
		effect.transform.localPosition = in_pos;
		effect.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		Utility.SetLayerAll(effect.transform, LayerMask.NameToLayer("UIMain"));
		effect.AddComponent<RenderFrontThanNGUI>();
		effect.SetActive(false);
		effect_list_.Add(effect);

		GameObject capsule = game_system.pool_system.Spawn(pool_name, capsule_prefab_list_[in_rarity].transform, Vector3.zero, Quaternion.identity).gameObject;
		capsule.transform.parent = icon_body_.transform;
		capsule.transform.localPosition = in_pos;
		capsule.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Utility.SetLayerAll(capsule.transform, LayerMask.NameToLayer("UIMain"));
		capsule.SetActive(false);
		capsule_list_.Add(capsule);
	}

	/// <summary>
	/// Per-drop record of the spawned icon object, the drop id, its count and the equip values used
	/// when drawing.
	/// </summary>
	public class IconData
	{
		public GameObject obj;
		public int id;
		public int cnt;
		public UserEquipParam equip = new UserEquipParam();

		/// <summary>
		/// Draws the icon by kind. A piece is drawn as the costume it exchanges for, found by
		/// matching piece_id_ in the menu's piece list; if no entry matches, a warning is logged
		/// and the id falls through to the kind switch.
		/// </summary>
		public void SetIcon()
		{
			if (Utility.GetPieceFlag(this.id))
			{
				foreach (PieceRecipeData data in GameSystem.instance.data_system.menu_system.piece_list_)
				{
					if (data.piece_id_ == this.id)
					{
						StrategyItemIcon icon = this.obj.GetComponent<StrategyItemIcon>();
						UserEquipParam uep = new UserEquipParam();
						uep.id = data.exchange_item_id_;
						icon.SetCostumeIcon(uep, this.cnt, true);
						return;
					}
				}
				Debug.LogWarning("かけらのデータがありません  [" + this.id + "]");
			}

			switch (Utility.GetDictionaryKind(this.id))
			{
				case 2:
					{
						StrategyItemIcon icon = this.obj.GetComponent<StrategyItemIcon>();
						icon.SetCostumeIcon(this.equip, this.cnt, false);
					}
					break;

				case 1:
					{
						StrategyItemIcon icon = this.obj.GetComponent<StrategyItemIcon>();
						icon.SetWeaponIcon(this.equip, this.cnt, false);
					}
					break;

				default:
					{
						StrategyItemIcon icon = this.obj.GetComponent<StrategyItemIcon>();
						icon.SetIcon(this.id, this.cnt);
					}
					break;
			}
		}
	};

	/// <summary>
	/// Hook for the push collider; sets the flag playCoroutine waits on after the capsules.
	/// </summary>
	public void ResultGetRewardPush()
	{
		is_push_ = true;
	}
}
