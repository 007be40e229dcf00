/*
 * Shows the battle log bar. SetLog and SetRouletteLog load an icon from streaming assets, set the
 * message and run HorizontalScrollMessage, which slides the bar right to half_screen_width_,
 * pauses 1.2 s and slides it off screen. A new message stops any running scroll first, and
 * StartKizunaDrive cuts a scroll short by jumping the bar to the exit position. SetTarktLog also
 * applies the dialog's request actions through the BattleStateManager, only once until log_set is
 * cleared through test.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class BattleLogManager : BattleUIBase
{
	/// <summary>
	/// message_num_ counts up to this value and then restarts from 0.
	/// </summary>
	const int kMaxLine = 6;
	const float kIconSizeRatio = 0.8f;

	public GameObject body_;

	[SerializeField] public UITexture current_icon_;

	[SerializeField] private GameObject current_icon_friendmark_;
	[SerializeField] private UILabel current_message_;

	[SerializeField] private Transform horizontal_log_tf_;	// ログバーを移動させるやつ
	bool			   hrzn_scrolling_f_;
	Coroutine          hrzn_co_;

	[SerializeField] private float horizon_speed_ = 80.0f;

	/// <summary>
	/// Placeholder until Start reads the x of the CentorRight anchor.
	/// </summary>
	float half_screen_width_ = 640.0f;

	string order_icon_path_ = "data/battleordericon/";

	public BattleStateManager battle_manager_;

	int message_num_ = 0;
	bool is_opened_ = false;
	bool is_openning = false;

	bool is_scroll = false;

	bool log_set = false;

	public bool log_tag_opened = false;
	public bool log_tag_closed = false;
    public bool tutorial_log_tag_opened_explanation = false;
    public bool tutorial_log_tag_closed_explanation = false;

	bool first = true;

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();		

		// The whole log is raised 60 local units when it starts.
		transform.localPosition += new Vector3(0, 60, 0);

		half_screen_width_ = ui_control.GetAnchor(Anchor.CentorRight).localPosition.x;
	}

	public void OnClick()
	{
		if(!is_opened_)
		{
			GameSystem game_system = GameSystem.instance;
			game_system.sound_ctrl.PlaySE("se_bt_0017");
		}
		else
		{
			// While open, a click closes only when no opening or ScrollMessage window is running;
			// CloseWindow is started by its name string.
			if( !is_openning && !is_scroll )
			{
				StartCoroutine("CloseWindow");
			}
		}
	}

	public void SetLog(CharacterControl action_character, DictionaryDialog Dialog_data, int id_num_type, bool roulette_flag )
	{
		LoadStreamingAssets icon_texture = new LoadStreamingAssets();

		if(first)
		{
			first = false;
		}

		// After six messages the count returns to 0 and is then incremented again.
		if( message_num_ == kMaxLine )
		{
			message_num_ = 0;
		}

		//ログバーのモデルデータ読み込み
		StartCoroutine( icon_texture.ReadTextureOnStreamingAssets(order_icon_path_, action_character.CharaParam.icon_sprite, SetScrollCharaIcon) );

		current_icon_.alpha = 1f;
		current_icon_.gameObject.SetActive(true);
		horizontal_log_tf_.gameObject.SetActive(true);

		// Every SetLog restarts the bar at x -400; SetRouletteLog keeps the position that
		// SetRouletteDecisionLog set.
		horizontal_log_tf_.localPosition = new Vector3(-400, -100, 0f);

		if(action_character.CharaParam.kind_ == CharacterKind.kFriend)
		{
			current_icon_friendmark_.SetActive(true);
		}
		else
		{
			current_icon_friendmark_.SetActive(false);
		}

		current_message_.text = Dialog_data.log_text;

		message_num_ ++;

		StartCoroutine(ScrollMessage());
		// Only one horizontal scroll runs at a time; hrzn_scrolling_f_ tells whether hrzn_co_ is
		// still live.
		if (hrzn_scrolling_f_)
			StopCoroutine (hrzn_co_);
		hrzn_co_ = StartCoroutine (HorizontalScrollMessage());
	}

	public void SetRouletteLog(string text)
	{
		LoadStreamingAssets icon_texture = new LoadStreamingAssets();

		//ログバーのモデルデータ読み込み
		StartCoroutine( icon_texture.ReadTextureOnStreamingAssets(order_icon_path_, "ch_action_icon_010001005", SetScrollCharaIcon) );

		current_icon_.alpha = 1f;
		current_icon_.gameObject.SetActive(true);
		horizontal_log_tf_.gameObject.SetActive(true);

		current_message_.text = text;

		if (hrzn_scrolling_f_)
			StopCoroutine (hrzn_co_);
		hrzn_co_ = StartCoroutine (HorizontalScrollMessage());
	}

	void SetScrollCharaIcon(Texture2D texture)
	{
		current_icon_.enabled = true;
		current_icon_.mainTexture = texture;
	}

	public GameObject horizontal_log_tf{ get { return horizontal_log_tf_.gameObject; } }

	private IEnumerator HorizontalScrollMessage()
	{
		hrzn_scrolling_f_ = true;

		// The bar moves horizon_speed_ units per frame, not per second. Example: starting at -400
		// with speed 80 and width 640, it reaches 640 after 13 frames.
		while (horizontal_log_tf_.localPosition.x < half_screen_width_){
			horizontal_log_tf_.localPosition += new Vector3(horizon_speed_, 0, 0);

			yield return null;
		}

		yield return new WaitForSeconds (1.2f);
		// The bar leaves at twice the half width plus 400, e.g. 1680 for a half width of 640.
		while (horizontal_log_tf_.localPosition.x < half_screen_width_ * 2 + 400) {
			horizontal_log_tf_.localPosition += new Vector3 (horizon_speed_, 0, 0);
			
			yield return null;
		}

		hrzn_scrolling_f_ = false;
	}

	public void StartKizunaDrive()
	{
		if (hrzn_scrolling_f_)
		{
			StopCoroutine(hrzn_co_);
			// Jumps to the same exit position the scroll would have ended at.
			horizontal_log_tf_.localPosition = new Vector3(half_screen_width_ * 2 + 400, -100, 0f);
			hrzn_scrolling_f_ = false;
		}
	}

	/// <summary>
	/// is_scroll stays true for 0.4 s after each SetLog, and OnClick reads it.
	/// </summary>
	private IEnumerator ScrollMessage()
	{
		is_scroll = true;
		yield return new WaitForSeconds(0.4f);
		is_scroll = false;
	}

    public void SetBattleStartLog( BattleStateManager manager )
    {
        DictionaryDialog Dialog_data = manager.battle_main.battle_system_control.dialog_controller_.GetDialog();
        CharacterControl talk_character = manager.battle_main.battle_system_control.dialog_controller_.GetTalkCharacter();

        if( talk_character == null )
        {
            return;
        }

        SetLog( talk_character, Dialog_data, 1, false );
    }

	public void SetRouletteDecisionLog(bool roulette_start, int item_type_id)
	{
		string text = string.Empty;
		// The same voice cue is used for both the start and the stop voice.
		string voice_cue = "1005";

		if (roulette_start)
		{
			text = GetRouletteText(BattleVoiceManager.SOUNDTYPE.CHAIN_ROULETTE_START, item_type_id);

			GameSystem game_system = GameSystem.instance;
			game_system.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.CHAIN_ROULETTE_START, voice_cue);
			horizontal_log_tf_.localPosition = new Vector3(-400, -100, 0f);
		}
		else
		{
			text = GetRouletteText(BattleVoiceManager.SOUNDTYPE.CHAIN_ROULETTE_STOP, item_type_id);

			GameSystem game_system = GameSystem.instance;
			game_system.data_system.battle_data_system.voice_manager.Play(BattleVoiceManager.SOUNDTYPE.CHAIN_ROULETTE_STOP, voice_cue);
			horizontal_log_tf_.localPosition = new Vector3(-400, -125, 0f);
		}

		SetRouletteLog(text);
	}

	public string GetRouletteText(BattleVoiceManager.SOUNDTYPE sound_type, int item_type_id)
	{
		string text_kind = "battle";
		string voice_id = string.Empty;
		int version = 0;

		if( sound_type == BattleVoiceManager.SOUNDTYPE.CHAIN_ROULETTE_START )
		{
			// The integer Random.Range excludes its maximum, so version is 1 to 3, giving keys
			// such as "roulette_start_02".
			version = UnityEngine.Random.Range(0, 3);
			version ++;
			voice_id = "roulette_start_";
			voice_id += version.ToString("D2");
		}
		else
		{
			voice_id = "roulette_dialog_";
			// The stop key pads the item type to two digits and adds "_1", e.g. item 3 gives
			// "roulette_dialog_03_1".
			voice_id += item_type_id.ToString("D2");
			voice_id += "_";
			voice_id += "1";
		}
	
		TextManager.TextData data = GameSystem.instance.text_manager.GetTextData(text_kind, voice_id);

		return data.text;
	}

    public void SetTarktLog( BattleStateManager manager )
    {
		// Runs once until log_set is cleared through test(false).
		if( log_set)
		{
			return;
		}	

        DictionaryDialog Dialog_data = manager.battle_main.battle_system_control.dialog_controller_.GetDialog();
        CharacterControl talk_character = manager.battle_main.battle_system_control.dialog_controller_.GetTalkCharacter();

        List<CharacterControl> target_character_list = manager.battle_main.battle_system_control.dialog_controller_.GetTargetCharacter();

        // Leaving early does not set log_set, so a later call can try again.
        if( Dialog_data == null )
        {
            return;
        }

        if( talk_character == null )
        {
            return;
        }

        SetLog( talk_character, Dialog_data, 1, false );

        // 行動の取得 
        if( Dialog_data.request_consent_number != 0 )
        {
            // 行動取得なら
            DialogController.RequestActionID type = (DialogController.RequestActionID)(int)System.Enum.ToObject(typeof(DialogController.RequestActionID), Dialog_data.request_consent_number);
            // A nonzero request_consent_number is turned into a RequestActionID and removed from
            // the target characters.
            manager.RemoveAllRequestAction(target_character_list, type);
        }
            

        // 目標ターン数の減算
        manager.SubtractAllResidualTurn(manager.player_list, manager.enemy_list);

        // 目標ターン数
        if( Dialog_data.request_orde_number != 0 )
        {
            // 行動決定なら
            DialogController.RequestActionID type = (DialogController.RequestActionID)(int)System.Enum.ToObject(typeof(DialogController.RequestActionID), Dialog_data.request_orde_number);
            manager.SetRequestAction(talk_character, type);
        }

		log_set = true;

    }

	public void test( bool flag)
	{
		log_set = flag;
	}

	/// <summary>
	/// Maps 4 to 1 and every other value to 0.
	/// </summary>
	public int GetLogNumber(int target_kind)
	{
		int number = target_kind;

		switch(number)
		{
			case 4:
				return 1;
			default:
				return 0;
		}
	}

};
