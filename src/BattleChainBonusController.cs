/*
 * Runs a three-slot chain bonus roulette during battle. It draws one bonus by weighted random
 * choice from a package, spins the slots until one reports it has stopped, reveals the drawn
 * bonus, and can then apply it to result counters or party members. Start builds the slots, the
 * won-bonus item, the character animator and the effect object, and reads the package id for a
 * boss or normal battle. Init must run before RouletteStart, because RouletteStart subscribes to
 * tap_ and the draw reads battle state through manager_. Callers poll roulette_end and
 * item_getm_end, call GetItem to apply the bonus, and call ItemReset to rewind the animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class BattleChainBonusController : BattleUIBase
{
	/// <summary>
	/// Condition kinds read by chain_bonus_check. ALL, NONE and any value without a case add no
	/// requirement, so an entry that has only those always passes.
	/// </summary>
	public enum CHAIN_BONUS_CONDITION
    {
        NONE = 0,
        ALL = 1,
        HP_AVERAGE = 2,
        ACTION_COUNT = 3,
    }

    /// <summary>
    /// Comparison direction for UpDownCheck. UP passes when the measured value is at least the
    /// threshold, DOWN passes when it is at most the threshold, ALL always passes, and NONE fails.
    /// </summary>
    public enum CHAIN_BONUS_PURPOSE
    {
        NONE = 0,
        ALL = 1,
        UP = 2,
        DOWN = 3,
    }

    /// <summary>
    /// Bonus kinds applied by GetItem. The value is also cast to int and passed to
    /// change_item_texture and to SetRouletteDecisionLog.
    /// </summary>
    public enum CHAIN_BONUS_TYPE
    {
        NONE = 0,
        STRENGTH_STONE = 1,
        FRIENDS_POINT = 2,
        SPEEDRUN_POINT = 3,
        HEALING = 4,
        BUFF_POWER_UP = 5,
        BUFF_DEFENSE_DOWN = 6,
    }


    /// <summary>
    /// When set, EnabledChainBonus returns true even if the package id for the current battle type
    /// is 0.
    /// </summary>
    [SerializeField]
    private bool debug_enable_;

    [SerializeField]
	public GameObject body;

	[SerializeField]
	public BattleChainBonusItem chain_bonus_item_prefab;

	/// <summary>
	/// Start overwrites this with the boss or normal package id, so any value set beforehand is
	/// lost. SetLotteryItem and GetRotationItemNum look the package up by this id.
	/// </summary>
	public int chain_bonus_package_id;

    [SerializeField]
    public GameObject character_animation_prefag;

    [SerializeField]
    public Animator character_animator;

	[SerializeField]
	private Transform chain_bouns_item_body;

    [SerializeField]
	private Transform character_body;
    
    [SerializeField]
	private Transform get_item_body;

    [SerializeField]
	private Transform ui_roulette_effect_prefab_;

    /// <summary>
    /// Instance of ui_roulette_effect_prefab_. It is shown for 1.5 seconds once the won item
    /// finishes moving.
    /// </summary>
    GameObject ui_roulette_effect_;

    /// <summary>
    /// Taken from the won-bonus item, not from the effect object. ChainBonusUpdate reverses it and
    /// waits for it to end, and ItemReset clears its end state.
    /// </summary>
    ScaleAnimation ui_roulette_scale_anime_;

	/// <summary>
	/// Set to true as soon as any one of the three slots reports that it has stopped. This ends the
	/// polling loop in ChainBonusUpdate.
	/// </summary>
	[SerializeField]
	public bool roulette_end;

    /// <summary>
    /// Set to true only as the very last step of ChainBonusUpdate, after the won item has shrunk
    /// and the tap handler has been removed.
    /// </summary>
    [SerializeField]
	public bool item_getm_end;

	[SerializeField]
	public int wait_time = 5;

	/// <summary>
	/// Spacing for the three slots. A value of -150 puts them at y = -150, 0 and 150.
	/// </summary>
	private float item_pos = -150.0f;

	[SerializeField]
	private MoveToAnchor move_get_item;

	[SerializeField]
	private TransAnimation trans_anime;

	public List<ChainBonusParameter> chain_bonus_lottery_list = new List<ChainBonusParameter>();

    private List<BattleChainBonusItem> battle_chain_bonus_item_list = new List<BattleChainBonusItem>();

	private BattleChainBonusItem get_chain_bonus_item;

	public ChainBonusParameter select_chain_bonus = new ChainBonusParameter();
	
	public BattleStateManager manager_;

    private ViewController tap_;

    private bool skip;

    /// <summary>
    /// Starts at 1, so GetRotationItemNum cycles through package entries from index 1 upward and
    /// never returns entry 0.
    /// </summary>
    private int rotation_tex_num = 1;

    private int rotation_tex_max;

    /// <summary>
    /// The body is shown only when EnabledChainBonus is true, but the items and the effect are
    /// built either way. EnabledChainBonus reads the package ids directly, so it does not depend on
    /// the assignment further down.
    /// </summary>
    protected override void Start()
    {
        move_get_item.ui_control_ = ui_control;
		if(EnabledChainBonus())
        {	
			body.SetActive(true);
		}
        else
        {
			body.SetActive(false);
		}
		CreateItem();
        // Passing false to SetParent keeps the prefab's local transform under get_item_body. The
        // effect stays hidden until the end of the reveal.
        Transform item_gather_item = Instantiate(ui_roulette_effect_prefab_);
        ui_roulette_effect_ = item_gather_item.gameObject;
        item_gather_item.SetParent(get_item_body, false);
        item_gather_item.localScale = Vector3.one;
        Utility.SetLayerAll(item_gather_item, LayerMask.NameToLayer("UIMain"));
        ui_roulette_effect_.SetActive(false);
        
        if(GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
        {
            chain_bonus_package_id = GameSystem.instance.data_system.data_param.chain_bonus_package_id_boss;
        }
        else
        {
            chain_bonus_package_id = GameSystem.instance.data_system.data_param.chain_bonus_package_id_normal;
        }
        base.Start();
	}

	public void Init(BattleStateManager context)
    {
        manager_ = context;
		tap_ = context.maya_camera.view_ctrl;
	}

	/// <summary>
	/// Builds three hidden slot items and links each one back to this controller. It then builds
	/// one hidden item for the won bonus under get_item_body and instantiates the character
	/// animation under character_body.
	/// </summary>
	private void CreateItem()
    {
		for(int i = 0; i < 3; ++i)
        {
			var item = Instantiate(chain_bonus_item_prefab, Vector3.zero, Quaternion.identity) as BattleChainBonusItem;
			item.gameObject.transform.SetParent(chain_bouns_item_body);
			// Places slot i at item_pos * (1 - i). For example, i = 2 gives -150 + 300 = 150.
			item.gameObject.transform.localPosition = new Vector3(0.0f ,item_pos + (i * (item_pos * -1.0f)) ,0.0f );
			item.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			item.Render(false);
            item.SetController(this);
            battle_chain_bonus_item_list.Add(item);
		}

		get_chain_bonus_item = Instantiate(chain_bonus_item_prefab, Vector3.zero, Quaternion.identity) as BattleChainBonusItem;
		get_chain_bonus_item.gameObject.transform.SetParent(get_item_body);
        ui_roulette_scale_anime_ = get_chain_bonus_item.GetComponent<ScaleAnimation>();
		get_chain_bonus_item.gameObject.transform.localPosition = Vector3.zero;
		get_chain_bonus_item.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		get_chain_bonus_item.Render(false);

		// The Animator on this new instance replaces whatever was assigned to character_animator.
		var animator = Instantiate(character_animation_prefag, Vector3.zero, Quaternion.identity) as GameObject;
		animator.gameObject.transform.SetParent(character_body);
		animator.gameObject.transform.localPosition = Vector3.zero;
		animator.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		character_animator = animator.GetComponent<Animator>();
	}

	/// <summary>
	/// The draw happens in SetLotteryItem before the slots are shown. The flags are reset on every
	/// call so that a later roulette waits again. OnTap is subscribed here and removed only at the
	/// end of ChainBonusUpdate.
	/// </summary>
	public void RouletteStart()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_58", false);
        GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_59", false);
        trans_anime.play();
		character_animator.Play("lottery");
        tap_.OnTap += OnTap;

		SetLotteryItem();
		roulette_end = false;
        item_getm_end = false;
		skip = false;
		get_chain_bonus_item.Render(false);
		for(int i = 0; i < 3; ++i)
        {
			battle_chain_bonus_item_list[i].Render(true);
			battle_chain_bonus_item_list[i].RouletteStart();
		}
		UpdateSprite();
	}

	public void UpdateSprite()
    {
		StartCoroutine(ChainBonusUpdate());
	}

	/// <summary>
	/// Polls every frame until any one slot stops. It then shows the drawn bonus in place of the
	/// slots, waits 1 second unless tapped, and starts moving the won item. After the loop it logs
	/// the result, waits for the move to finish, shows the effect, shrinks the item, and finally
	/// sets item_getm_end.
	/// </summary>
	private IEnumerator ChainBonusUpdate()
    {
        // Stays at NONE (0) when select_chain_bonus is null, so the decision log receives 0 in
        // that case.
        int bonus_type = (int)CHAIN_BONUS_TYPE.NONE;
		while(!roulette_end)
        {	
			if(battle_chain_bonus_item_list[0].roulette_end || battle_chain_bonus_item_list[1].roulette_end || battle_chain_bonus_item_list[2].roulette_end)	
            {
				roulette_end = true;
				if(select_chain_bonus != null)
				{
					get_chain_bonus_item.Render(true);
					var dic_chain_bonus = GameSystem.instance.data_system.dictionary_data_system.GetChainBonusDictionary(select_chain_bonus.bonus_id);
					bonus_type = (int)dic_chain_bonus.type;
					get_chain_bonus_item.change_item_texture((int)dic_chain_bonus.type);
				}
				
                for(int i = 0; i < 3; ++i)
                {
					battle_chain_bonus_item_list[i].Render(false);					
				}

				character_animator.Play("result_end");

				GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_60", false);

				// skip is set by OnTap, so a tap shortens only this one-second pause.
				if(!skip)
					yield return new WaitForSeconds(1.0f);
				
                character_animator.Play("result");

                move_get_item.Play();
			}
			// After roulette_end is set, this yield lets the loop exit on the next frame.
			yield return null;
		}

        GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_51", false);

        manager_.battle_main.ui_control.battle_log_manager.SetRouletteDecisionLog(false, bonus_type);

        // Waits here until the won item's move animation reports it is no longer moving.
        while(move_get_item.is_move)
        {
            yield return null;
        } 

        ui_roulette_effect_.SetActive(true);
        // This 1.5-second display is fixed and is not shortened by a tap.
        yield return new WaitForSeconds(1.5f);
        ui_roulette_scale_anime_.reverse();

        ui_roulette_effect_.SetActive(false);

        // Waits for the reversed scale animation to finish before hiding the won item.
        while(!ui_roulette_scale_anime_.isEnd())
        {
            yield return null; 
        }

        character_animator.Play("idle");
        get_chain_bonus_item.Render(false);
        item_getm_end = true;
        tap_.OnTap -= OnTap;
	}

	/// <summary>
	/// Reverses the transition animation, resets the won item's move, and clears the scale
	/// animation's end state that ChainBonusUpdate polls.
	/// </summary>
	public void ItemReset()
    {
        trans_anime.reverse();
        move_get_item.Reset();
        ui_roulette_scale_anime_.resetEnd();
	}
	
	/// <summary>
	/// The tap position is ignored. The tap flags every slot and this controller to skip.
	/// </summary>
	private void OnTap(Vector2 dummy)
    {
		for(int i = 0; i < battle_chain_bonus_item_list.Count; ++i)
        {
			battle_chain_bonus_item_list[i].skip = true;
		}
		skip = true;
	}

	/// <summary>
	/// Only the id for the current battle type is checked. For example, in a boss battle with a
	/// boss package id of 0, the result is false whatever the normal id is.
	/// </summary>
	public bool EnabledChainBonus()
    {
        if(debug_enable_)
        {
            return true;
        }
        if(GameSystem.instance.data_system.battle_data_system.type == BattleDataSystem.Type.Boss)
        {
            if(GameSystem.instance.data_system.data_param.chain_bonus_package_id_boss == 0)
            {
                return false;
            }
        }
        else if(GameSystem.instance.data_system.data_param.chain_bonus_package_id_normal == 0)
        {
            return false;
        }
		return true;	
	}

	/// <summary>
	/// Keeps only the package entries whose conditions pass, then picks one by priority weight. For
	/// example, priorities 3, 1 and 6 give a total of 10, and Random.Range returns 0–9: a roll of
	/// 0–2 picks the first entry, 3 picks the second, and 4–9 picks the third.
	/// </summary>
	private void SetLotteryItem()
    {
		var package = GameSystem.instance.data_system.dictionary_data_system.GetChainBonusPackageDictionary(chain_bonus_package_id);
        chain_bonus_lottery_list.Clear();
        for(int i = 0; i < package.bonus_parameter.Count; ++i)
        {
            if(chain_bonus_check(package.bonus_parameter[i]))
            {
                chain_bonus_lottery_list.Add(package.bonus_parameter[i]);
            }
        }
        
        int bonus_dice_total = 0;

        for(int i = 0; i < chain_bonus_lottery_list.Count; ++i)
        {
            bonus_dice_total += chain_bonus_lottery_list[i].priority;
        }

        int itemlist = Random.Range(0, bonus_dice_total);
        int total = 0;
        // If no entry passes the filters, or all priorities are 0, the total is 0, Random.Range(0,
        // 0) returns 0, the loop matches nothing, and select_chain_bonus stays null.
        // ChainBonusUpdate and GetItem then apply no bonus.
        select_chain_bonus = null;
        for (int num = 0; num < (chain_bonus_lottery_list.Count); num++)
        {
            total += (chain_bonus_lottery_list[num].priority);
            if (itemlist < total)
            {
                // 選んだところに入る
                select_chain_bonus = (chain_bonus_lottery_list[num]);
                break;
            }
        }
	}

    /// <summary>
    /// Every lottery condition of the entry must pass, and the first failure returns false. An
    /// entry with an empty lottery list passes.
    /// </summary>
    private bool chain_bonus_check(ChainBonusParameter bonus_parameter)
    {
        for(int i = 0; i < bonus_parameter.lottery.Count; ++i)
        {
            switch(bonus_parameter.lottery[i].conditions)
            {
                case CHAIN_BONUS_CONDITION.HP_AVERAGE:
                {
                    float max_hp = manager_.CharacterTotalMaxHp(CharacterSimpleKind.kPlayer);
                    float hp = manager_.CharacterTotalHp(CharacterSimpleKind.kPlayer);
                    // Party HP as a percentage. For example, 750 out of 1000 gives 75, which
                    // passes UP with a threshold of 50. This is float division, so a total max HP
                    // of 0 does not throw.
                    float percent = (float)((hp / max_hp) * 100);

                    if(!UpDownCheck(bonus_parameter.lottery[i].use_purpose, bonus_parameter.lottery[i].conditions_power, percent))
                    {
                        return false;
                    }
                }break;
                
                case CHAIN_BONUS_CONDITION.ACTION_COUNT:
                {
                    // The action count accumulated so far in this battle by the result controller.
                    int action_count = manager_.battle_main.battle_system_control.battle_result_controller.total_player_action_count;
                    if(!UpDownCheck(bonus_parameter.lottery[i].use_purpose, bonus_parameter.lottery[i].conditions_power, action_count))
                    {
                        return false;
                    }
                }break;

                case CHAIN_BONUS_CONDITION.ALL:
                {
                    break;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Both bounds are inclusive. For example, with a threshold of 50 and a value of 50, both UP
    /// and DOWN pass.
    /// </summary>
    public bool UpDownCheck(CHAIN_BONUS_PURPOSE use_puropose,int conditions_power, float num)
    {
        if(use_puropose == CHAIN_BONUS_PURPOSE.UP)
        {
            if(num >= conditions_power)
            {
                return true;
            }
        }
        else if(use_puropose == CHAIN_BONUS_PURPOSE.DOWN)
        {
            if(num <= conditions_power)
            {
                return true;
            }
        }
        else if(use_puropose == CHAIN_BONUS_PURPOSE.ALL)
        {
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies the drawn bonus once per call, and does nothing if the draw selected nothing. Point
    /// bonuses are added to the result controller counters, which BattleEndResultSet later adds
    /// into the run totals.
    /// </summary>
    public void GetItem()
    {
        if(select_chain_bonus == null)
        {
            return;
        }
        var bonus = GameSystem.instance.data_system.dictionary_data_system.GetChainBonusDictionary(select_chain_bonus.bonus_id);

        // Used only by the two buff cases.
        BattleParam.BuffParameter buff_param = new BattleParam.BuffParameter();

        switch(bonus.type)
        {
            case CHAIN_BONUS_TYPE.STRENGTH_STONE:{
                manager_.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_strength_stone += bonus.chain_bonus_power;
            }break;

            case CHAIN_BONUS_TYPE.FRIENDS_POINT:{
                manager_.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_friend_point += bonus.chain_bonus_power;
            }break;
            
            case CHAIN_BONUS_TYPE.SPEEDRUN_POINT:{
                manager_.battle_main.battle_system_control.battle_result_controller.total_roulette_bonus_speedrun_point += bonus.chain_bonus_power;
            }break;

            case CHAIN_BONUS_TYPE.HEALING:{
                
                // Heals each player in manager_.player_list. The skill parameter uses the kMAX_HP
                // kind, with chain_bonus_power as its correction.
                CharacterControl p = new CharacterControl();
                BattleParam.SkillPowerParameterBase param = new BattleParam.SkillPowerParameterBase();
                param.player_attack_correction_ = bonus.chain_bonus_power;
                param.player_attack_kind_ = COMMAND_SKILL_PARAMETER.kMAX_HP;
                param.target_ = COMMAND_SKILL_PARAMETER_TARGET.Target;

                for(int i = 0; i < manager_.player_list.Count; ++i)
                {
                    int heal_num = GameSystem.instance.battle_calculation_system.recovery_caluclation.GetRecoveryHP(p, manager_.player_list[i], param, bonus.chain_bonus_power);
                    bool heal_invaild = false;
                    if(p.CheckCondition(ConditionKind.kHEALING_INVALID))
                    {
                        heal_invaild = true;
                    }

                    StartCoroutine(manager_.player_list[i].HealingCoroutines(heal_num, true, heal_invaild, 0f));
                }
            }break;

            // Adds the same buff_param object to every player in battle_state.player_list, which
            // is a different list from the one the healing case iterates.
            case CHAIN_BONUS_TYPE.BUFF_POWER_UP:{
                buff_param.Condition_Mark = ConditionKind.kATTACK_UP;
                buff_param.BuffTurn = bonus.buff_turn;
                buff_param.Condition_Power = bonus.chain_bonus_power;
                for(int j = 0; j < manager_.battle_main.battle_state.player_list.Count; ++j)
                {
                    manager_.battle_main.battle_state.player_list[j].AddBuff(buff_param, false, 0.0f);
                }
            }break;

            // Same as the power-up case, but with the kDEFENSE_UP mark.
            case CHAIN_BONUS_TYPE.BUFF_DEFENSE_DOWN:{
                buff_param.Condition_Mark = ConditionKind.kDEFENSE_UP;
                buff_param.BuffTurn = bonus.buff_turn;
                buff_param.Condition_Power = bonus.chain_bonus_power;
                for(int j = 0; j < manager_.battle_main.battle_state.player_list.Count; ++j)
                {
                    manager_.battle_main.battle_state.player_list[j].AddBuff(buff_param, false, 0.0f);
                }
            }break;
        }
    }

    /// <summary>
    /// Returns the type of the next package entry and advances a counter shared by all callers. For
    /// example, with 4 entries successive calls read indexes 1, 2, 3, 1 and so on.
    /// </summary>
    public int GetRotationItemNum()
    {
        var chain_bonus_package = GameSystem.instance.data_system.dictionary_data_system.GetChainBonusPackageDictionary(chain_bonus_package_id);
        rotation_tex_max = chain_bonus_package.bonus_parameter.Count;
        var bonus_data = GameSystem.instance.data_system.dictionary_data_system.GetChainBonusDictionary(chain_bonus_package.bonus_parameter[rotation_tex_num].bonus_id);

        rotation_tex_num++;

        if(rotation_tex_num >= rotation_tex_max)
        {
            rotation_tex_num = 1;
        }

        return (int)bonus_data.type;
    }
}
