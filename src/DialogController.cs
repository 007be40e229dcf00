/*
 * Picks at most one battle voice line per event (battle start, an attack, or a support skill) and
 * holds it for other code to read. Each Set*DialogText entry point first clears the previous
 * selection. It then turns each speaker and target pair into a numeric dialog id through the
 * SetSingle* rule methods and DialogIdBond, and hands parallel lists of speakers, ids and voice
 * types to SelectTalkCharacter. That method looks each id up in the dictionary data, shuffles the
 * candidates and sorts them by priority, rolls each one's chance in GetDialgTalkNum, then fills in
 * the chosen line's text and plays its voice. The choice stays in select_talk_list, read by the
 * Get* methods, until the next Set* call or Clearlist. The talk_voice_ field carries a voice type
 * out of the SetSingle* methods, so callers reset it before each call and read it right after.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A Unity component. Awake must run before any Set* call, because selection reads dictionary, text
/// and voice data through the game system reference cached there.
/// </summary>
public class  DialogController : MonoBehaviour {
	/// <summary>
	/// Candidate lines for the current event, rebuilt on every Set* call. GetDialgTalkNum reorders
	/// it in place, so an index into it is only meaningful right after that call.
	/// </summary>
	List<dialog_talk_param_data> talk_list = new List<dialog_talk_param_data>();
	/// <summary>
	/// Starts as an empty record, but Clearlist sets it to null. After the first Set* call, null
	/// means no line was chosen, and every getter checks for that.
	/// </summary>
	dialog_talk_param_data select_talk_list = new dialog_talk_param_data();
	/// <summary>
	/// Cached in Awake and null before it; SelectTalkCharacter and IncidenceRateCheck dereference
	/// it.
	/// </summary>
	private GameSystem game_system_;

	//会話が発生する確率
	//(基本は100パーセント発生する。セリフがトーク、ポエムになったら低い確率で発生する)
	int read_talk_probability = 100;

	/// <summary>
	/// Request ids grouped by hundreds: each group starts at a fixed number and later members count
	/// up from it, so kENEMY_KNOCK_DOWN is 101, kATTACK_BUFF 201 and kHEALING 401. They are cast to
	/// int for BattleStateManager.CheckRequestAction, so inserting a member inside a group
	/// renumbers every member after it in that group.
	/// </summary>
	public enum RequestActionID{
		//--------------要求動作掛け合い判定用ID---------------------
		kNON,
		kPLAYER_ACTION_IS_ATTACK_NONE = 100,	//自分が攻撃する。一番最初の一回のみ特殊攻撃。それ以降要求が出て特定条件を満たしていない限り無し。
		kENEMY_KNOCK_DOWN,						//敵がダウンしていたら
		kPLAYER_RECEIVE_IS_BUFF_NONE = 200,		//自分が味方のバフするときで、通常バフ以外はなし
		kATTACK_BUFF,							//攻撃バフ
		kDEFENSE_BUFF,							//防御バフ
		kSPEED_BUFF,							//敏捷バフ。以下、ほかのバフは必要になったら追加していく。
		kPLAYER_ACTION_IS_DEBUFF_NONE = 300, //自分が味方へ味方デバフ、または相手へ相手側デバフを使用したとき。pという基本のものは除いて特殊なものは無しにする
		kATTACK_DEBUFF,							//攻撃デバフ
		kDEFENSE_DEBUFF,						//防御デバフ
		kSPEED_DEBUFF,							//敏捷デバフ。以下、ほかのバフは必要になったら追加していく。
		kHEALING_NON_NONE = 400,				//特殊な効果のない、基本の回復スキルを使用したとき（ただし、パッシブスキルは含まない）
		kHEALING,								//回復スキルや、スキルで麻痺解除したとき（天国へのいざないカイガ）
		//----ここから下にIDを足してください----
		kMAX = 9999,
	}

	/// <summary>
	/// Talk keys become the lowest digits of a dialog id in DialogIdBond. Members without an
	/// explicit value count up from the previous one, so kHIT_POINT_PINCH_ENEMY is 402 and
	/// kOTHER_BATTLE_START is 501. A value above 9999 would carry into the digits DialogIdBond
	/// gives the enemy type. Inserting a member renumbers the ones after it, which changes the ids
	/// looked up in the dictionary data.
	/// </summary>
	public enum TALK_KEY_NUMBER{
		kNONE = 0,
		kPLAYER_RECEIVE_IS_ATTACK_UP = 1,			//攻撃上昇されたとき
		kPLAYER_RECEIVE_IS_DEFENSE_UP,	//DF上昇されたとき
		kPLAYER_RECEIVE_IS_SPEED_UP,	//敏捷上昇されたとき
		kPLAYER_RECEIVE_IS_ATTACK_UP_ACHIEVEMENT,			//要求を満たしたうえで攻撃上昇されたとき
		kPLAYER_RECEIVE_IS_DEFENSE_UP_ACHIEVEMENT,		//要求を満たしたうえでDF上昇されたとき
		kPLAYER_RECEIVE_IS_SPEED_UP_ACHIEVEMENT,		//要求を満たしたうえで敏捷上昇されたとき
		kPLAYER_ACTION_IS_ATTACK_DOWN,			//攻撃下降スキルを使用したとき
		kPLAYER_ACTION_IS_DEFENSE_DOWN,	//Df下降スキルを使用したとき
		kPLAYER_ACTION_IS_SPEED_DOWN,	//敏捷下降スキルを使用したとき
		kPLAYER_ACTION_IS_ATTACK_DOWN_ACHIEVEMENT,			//要求を満たしたうえで攻撃下降スキルを使用したとき
		kPLAYER_ACTION_IS_DEFENSE_DOWN_ACHIEVEMENT,		//要求を満たしたうえでDf下降スキルを使用したとき
		kPLAYER_ACTION_IS_SPEED_DOWN_ACHIEVEMENT,		//要求を満たしたうえで敏捷下降スキルを使用したとき

		kWEAPON_NONE = 100,						//基本被ダメージをうけたとき(素手含む)
		kWEAPON_ATTACK_ATTRIBUTE,				//属性攻撃なら
		kWEAPON_ATTACK_LARGE_SWORD,			//大剣攻撃を受けた際
		kWEAPON_ATTACK_SPEAR,					//槍攻撃を受けた際
		kWEAPON_ATTACK_KATANA,					//刀攻撃を受けた際
		kWEAPON_ATTACK_HAMMERR,				//ハンマー攻撃を受けた際
		kWEAPON_ATTACK_KNUCKLE,					//拳攻撃を受けた際
		kWEAPON_ATTACK_TWO_HAND_GUN,		//両手銃攻撃を受けた際

		kMY_SUB_ATTACK_SKILL_NONE = 200,//基本の通常攻撃をしたとき

		kRECEIVE_HP_RECOVERY_TO_PLAYER,	//自分に味方が回復スキルを使ったとき
		kRECEIVE_REVIVE_TO_PLAYER,		//自分に味方が天国へのいざないを使ったとき
		kRECEIVE_NO_GUARD_TO_PLAYER,		//自分に味方がガードして一切のダメージを受けなかったとき
		kRECEIVE_GUARD_IMPOSSIBLE_TO_PLAYER,	//自分に味方がガードしたが、常時怒羅弩武津摸だったとき
		kMy_SUB_SKILL_INVALID_CONDITION_CHANGE,			//自分または味方が無効にしたとき
		kMy_SUB_SKILL_,			//回復スキルまたは、天国へのいざないを使ったとき
		kACTION_STUN_SKILL_TO_ENEMY,	//自分が相手にスタンスキルを使ったとき
		kRECEIVE_CONDITION_RECOVERY_TO_PLAYER,	//自分に味方が状態異常回復スキルを使ったとき
		kRECEIVE_HP_RECOVERY_ACHIEVEMENT_TO_PLAYER,		//自分に自分のメソッドを満たした上のHP回復が使われたとき

		kENEMY_SKILL_NONE = 300,				//特殊な効果のない基本のスキルを使ったとき
		kENEMY_ACTION_SKILL_ATTACK_UP,			//攻撃上昇を使ったとき
		kENEMY_ACTION_SKILL_DEFENSE_UP,		//DF上昇を使ったとき
		kENEMY_ACTION_SKILL_SPEED_UP,			//敏捷上昇を使ったとき
		kENEMY_ACTION_SKILL_ATTACK_DOWN,		//攻撃下降を使ったとき
		kENEMY_ACTION_SKILL_DEFENSE_DOWN,		//DF下降を使ったとき
		kENEMY_ACTION_SKILL_SPEED_DOWN,		//敏捷下降を使ったとき
		kENEMY_ACTION_SKILL_CONDITION_CHANGE, //状態異常付与
		kENEMY_ACTION_SKILL_HEALING,			//回復スキルを使ったとき

		kHIT_POINT_Non = 400,
		kHIT_POINT_PINCH_PLAYER,					//自分がピンチだったら
		kHIT_POINT_PINCH_ENEMY,				//自分が倒した相手がピンチだったら
		kHIT_POINT_DEAD_PLAYER,				//自分が倒れそうになったとき
		kHIT_POINT_DESTROY_ENEMY,			//自分が相手撃破時
		kHIT_POINT_DESTROY_ENEMY_ACHIEVEMENT,	//自分が相手撃破時＆要求を満たしたら

		kOTHER_Non = 500,
		kOTHER_BATTLE_START,			//バトル開始時

		kLEAD_Non = 600,
		kLEAD_PLAYER_ACTION_TO_ENEMY,			//自分が相手に何かするとき
		kLEAD_PLAYER_RECEIVE_TO_ENEMY,		//自分が相手にうけたとき
		kLEAD_ENEMY_ACTION_SKILL_HEALING,			//敵が回復スキルを使ったとき
		kLEAD_BATTLE_START,				//キャラ毎に特徴
		kLEAD_PLAYER_ACTION_IS_BUFF,			//自分が攻撃、Df、敏捷上昇をしたとき

		kLEAD_PLAYER_ACTION_IS_DEBUFF,			//自分が攻撃、Df、敏捷下降をしたとき

		kLEAD_PLAYER_ACTION_IS_CONDITION_CHANGE,			//自分が状態異常付与をしたとき

		kLEAD_ENEMY_ACTION_IS_BUFF,			//敵が攻撃、Df、敏捷上昇をしたとき

		kLEAD_ENEMY_ACTION_IS_DEBUFF,			//敵が攻撃、Df、敏捷下降をしたとき

		kLEAD_ENEMY_ACTION_IS_CONDITION_CHANGE,			//自分が状態異常付与をしたとき
		//----ここから下にキーを足してください----
		kMAX = 9999
	}

	/// <summary>
	/// One candidate line: the speaker, the dictionary record found for its id, the shared target
	/// list and the voice to play. Serializable lets Unity serialize it and show it in the
	/// inspector.
	/// </summary>
	[System.Serializable]
	public class dialog_talk_param_data{
		public CharacterControl				talk_character;
		public DictionaryDialog		talk_dialog = new DictionaryDialog();
		public List<CharacterControl>	target_character = new List<CharacterControl>();
		public BattleVoiceManager.SOUNDTYPE		talk_voice_type;
	}

	/// <summary>
	/// Public scratch value. SetSingleAttakPlayer sets it to CHANCE on its pinch branches, and the
	/// Set*DialogText callers copy it into the voice list right after each rule call.
	/// </summary>
	public BattleVoiceManager.SOUNDTYPE talk_voice_;


	/// <summary>
	/// Caches the game system singleton for the selection and chance-roll code below.
	/// </summary>
	public void Awake(){
		game_system_ = GameSystem.instance;
	}

	/// <summary>
	/// Every Set* method calls this first, so an event that produces no line leaves the getters
	/// returning null rather than the previous event's line.
	/// </summary>
	public void Clearlist(){
		talk_list.Clear();
		select_talk_list = null;
	}

	/// <summary>
	/// Returns the chosen record, whose log_text SelectTalkCharacter has just filled in. Returns
	/// null when there were no targets, no rule matched, the talk option is off, or every chance
	/// roll failed.
	/// </summary>
	public DictionaryDialog GetDialog(){
		if (select_talk_list != null) {
			return select_talk_list.talk_dialog;
		}else{
			return null;
		}
	}

	/// <summary>
	/// The character who speaks the chosen line, or null when nothing was chosen. For enemy attacks
	/// this is the player being hit, not the attacker.
	/// </summary>
	public CharacterControl GetTalkCharacter(){
		if (select_talk_list != null) {
			return select_talk_list.talk_character;
		}else{
			return null;
		}
	}

	/// <summary>
	/// Returns the target_list reference passed to SelectTalkCharacter, shared by every candidate.
	/// It is the caller's list for attack and sub-skill events and a new empty list at battle
	/// start.
	/// </summary>
	public List<CharacterControl> GetTargetCharacter(){
		if (select_talk_list != null) {
			return select_talk_list.target_character;
		}else{
			return null;
		}
	}

	/// <summary>
	/// Falls back to BATTLE_VOICE_NON, not null, because the voice type is an enum.
	/// </summary>
	public BattleVoiceManager.SOUNDTYPE GetDialogVoiceType(){

		if (select_talk_list != null) {
			return select_talk_list.talk_voice_type;
		}else{
			return BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
		}
	}

	/// <summary>
	/// Battle start: every character in the list becomes a candidate with the same id and the
	/// BATTLE_START voice. Passing battle_start true makes SelectTalkCharacter build the text key
	/// with BattleStartTextKey. An empty list leaves nothing selected.
	/// </summary>
	public void SetDialogBattleStart(List<CharacterControl> character_list){
		Clearlist();
		if ( character_list.Count <= 0  ) {
			return;
		}

		List<long>      id = new List<long>();
		List<BattleVoiceManager.SOUNDTYPE> voice_type_list = new List<BattleVoiceManager.SOUNDTYPE>(); 
		// One id and one voice type per character, so index i in character_list, id and
		// voice_type_list refers to the same candidate.
		for (int i = 0; i < character_list.Count ; i++ ) {
			id.Add( DialogIdBond( DIALOG_LOG_TYPE_ID.kBATTLE_START,             //バトル開始
				TALK_KEY_NUMBER.kOTHER_BATTLE_START ) );
			voice_type_list.Add( BattleVoiceManager.SOUNDTYPE.BATTLE_START);
		}
		// Battle start lines have no targets, so each candidate gets this empty list.
		List<CharacterControl> target_list = new List<CharacterControl>();
		SelectTalkCharacter(character_list , id , target_list , true , voice_type_list );
	}

	/// <summary>
	/// Attack lines. When a player attacks, the attacker speaks; when an enemy attacks, the player
	/// being hit speaks. The skill's attackTarget chooses between the first target only and one
	/// candidate per target.
	/// </summary>
	public void SetAttackDialogText(CharacterControl action_character , List<CharacterControl> target_list ){
		Clearlist();
		//指定対象がいないときはただ帰る
		if ( target_list.Count <= 0  ) {
			return;
		}

		// Kept parallel: a candidate is added to all three lists only when its id is non-zero,
		// which SelectTalkCharacter relies on when it indexes them together.
		List<long>      id = new List<long>();
		List<CharacterControl> talk_character = new List<CharacterControl>();
		List<BattleVoiceManager.SOUNDTYPE> voice_type_list = new List<BattleVoiceManager.SOUNDTYPE>(); 

		long            dialog_id_ = 0;
		// CheckPlayer picks the rule set: SetSingleAttakPlayer for a player attacker,
		// SetSingleAttakEnemy for an enemy.
		if (action_character.CheckPlayer()) {
			switch (action_character.SelectSkill.attackTarget) 
			{
			case MotionTarget.Target : 
				// Reset before each rule call, because SetSingleAttakPlayer only writes
				// talk_voice_ on its pinch branches. Without the reset, a CHANCE voice from an
				// earlier event would be copied into this candidate.
				talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
				// Single-target skills use only the first target in the list.
				dialog_id_ = SetSingleAttakPlayer( action_character , target_list[0] );
				// Zero means no rule matched, and the event ends with nothing selected.
				if (dialog_id_ != 0) {
					talk_character.Add ( action_character );
					id.Add( dialog_id_ );
					voice_type_list.Add(talk_voice_);
					if ( talk_character.Count >= 1 && id.Count >= 1 ){
						SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list ); 
					}
				}
				break;
			case MotionTarget.DifferentRandom :						///ランダムかつ、生存者で固定対象とは異なる対象
			case MotionTarget.SecondaryEffect :						///別で決まる対象が存在する追加効果
			case MotionTarget.DifferentSide :						///固定対象と同じ陣営で、固定対象とは異なる対象
				// One candidate per target. For example, three targets of which only the second
				// gives a non-zero id leave one entry in each list.
				for ( int count = 0 ; count < target_list.Count ; count++ ){
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
					// The reset above runs on every iteration, so each target's voice is judged on
					// its own.
					dialog_id_ = SetSingleAttakPlayer( action_character , target_list[count] );
					if (dialog_id_ != 0) {
						talk_character.Add ( action_character );
						id.Add( dialog_id_ );
						voice_type_list.Add(talk_voice_);
					}
				}
				if ( talk_character.Count >= 1 && id.Count >= 1 ){
					SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
				}
				break;
			// Front-row and back-row target modes produce no attack line, and the list stays
			// cleared. MotionTarget values not named in this switch fall through it the same way.
			case MotionTarget.CurrentTarget	:						///常時追加の前衛列
				break;
			case MotionTarget.CurrentSide	:						///常時追加の後衛列
				break;
			}
		} else {
			switch (action_character.SelectSkill.attackTarget) 
			{
			case MotionTarget.Target : 
				talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
				// Enemy attacker: the rule is judged from the player target's side, and that
				// target becomes the speaker below.
				dialog_id_ = SetSingleAttakEnemy( action_character , target_list[0] );
				if (dialog_id_ != 0) {
					talk_character.Add (target_list[0]);
					id.Add( dialog_id_ );
					voice_type_list.Add(talk_voice_);
					if ( talk_character.Count >= 1 && id.Count >= 1 ){
						SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
					}
				}
				break;
			case MotionTarget.DifferentRandom :						///ランダムかつ、生存者で固定対象とは異なる対象
			case MotionTarget.SecondaryEffect :						///別で決まる対象が存在する追加効果
			case MotionTarget.DifferentSide :						///固定対象と同じ陣営で、固定対象とは異なる対象
				for ( int count = 0 ; count < target_list.Count ; count++ )
				{		
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
					dialog_id_ = SetSingleAttakEnemy( action_character , target_list[count] );
					if (dialog_id_ != 0) {
						// The hit player speaks, one candidate per target that produced an id.
						talk_character.Add (target_list[count]);
						id.Add( dialog_id_ );
						voice_type_list.Add(talk_voice_);
					}	

				}
				if ( talk_character.Count >= 1 && id.Count >= 1 ){
						SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
				}
				break;
			case MotionTarget.CurrentTarget	:						///常時追加の前衛列
				break;
			case MotionTarget.CurrentSide	:						///常時追加の後衛列
				break;
			}
		}
	}

	/// サブスキルの掛け合い
	public void SetSubSkillDialogText(CharacterControl action_character , List<CharacterControl> target_list ){
		// Same shape as SetAttackDialogText but with the sub-skill rules. Unlike attacks, a
		// player's front-row or back-row skill does produce lines, with each target as the
		// speaker.
		Clearlist();

		//指定対象がいないときはただ帰る
		if ( target_list.Count <= 0  ) {
			return;
		}

		List<long>      id = new List<long>();
		List<CharacterControl> talk_character = new List<CharacterControl>();
		List<BattleVoiceManager.SOUNDTYPE> voice_type_list = new List<BattleVoiceManager.SOUNDTYPE>(); 
		long            dialog_id_ = 0;

		if (action_character.CheckPlayer()) {
			switch (action_character.SelectSkill.attackTarget) 
			{
			case MotionTarget.Target : 
				talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
				// For player support skills, the actor speaks on single and scattered targets.
				dialog_id_ = SetSingleSubSkillPlayer( action_character , target_list[0] );
				if (dialog_id_ != 0) {
					talk_character.Add ( action_character );
					id.Add( dialog_id_ );
					voice_type_list.Add(talk_voice_);
					if ( talk_character.Count >= 1 && id.Count >= 1 ){
						SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
					}
				}
				break;
			case MotionTarget.DifferentRandom :						///ランダムかつ、生存者で固定対象とは異なる対象
			case MotionTarget.SecondaryEffect :						///別で決まる対象が存在する追加効果
			case MotionTarget.DifferentSide :						///固定対象と同じ陣営で、固定対象とは異なる対象
				for ( int count = 0 ; count < target_list.Count ; count++ ){
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
					dialog_id_ = SetSingleSubSkillPlayer( action_character , target_list[count] );
					if (dialog_id_ != 0) {
						talk_character.Add ( action_character );
						id.Add( dialog_id_ );
						voice_type_list.Add(talk_voice_);
					}
				}
				if ( talk_character.Count >= 1 && id.Count >= 1 ){
					SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
				}
				break;
			case MotionTarget.CurrentTarget	:						///常時追加の前衛列
			case MotionTarget.CurrentSide	:						///常時追加の後衛列
				// Row-wide player support: the rule runs for each target, and that target speaks
				// (see the Add on target_list[count]), for example an ally receiving a buff.
				for ( int count = 0 ; count < target_list.Count ; count++ ){
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
					dialog_id_ = SetSingleSubSkillPlayer( action_character , target_list[count] );
					if (dialog_id_ != 0) {
						talk_character.Add ( target_list[count] );
						id.Add( dialog_id_ );
						voice_type_list.Add(talk_voice_);
					}
				}
				if ( talk_character.Count >= 1 && id.Count >= 1 ){
					SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
				}
				break;
			}
		} else {
			switch (action_character.SelectSkill.attackTarget) 
			{
			case MotionTarget.Target : 
				talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
				// Enemy support skills make the targeted player the speaker, as with enemy
				// attacks.
				dialog_id_ = SetSingleSubSkillEnemy( action_character , target_list[0] );
				if (dialog_id_ != 0) {
					talk_character.Add ( target_list[0] );
					id.Add( dialog_id_ );
					voice_type_list.Add(talk_voice_);
					if ( talk_character.Count >= 1 && id.Count >= 1 ){
						SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
					}
				}
				break;
			case MotionTarget.DifferentRandom :						///ランダムかつ、生存者で固定対象とは異なる対象
			case MotionTarget.SecondaryEffect :						///別で決まる対象が存在する追加効果
			case MotionTarget.DifferentSide :						///固定対象と同じ陣営で、固定対象とは異なる対象
				for ( int count = 0 ; count < target_list.Count ; count++ ){		
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;
					dialog_id_ = SetSingleSubSkillEnemy( action_character , target_list[count] );
					if (dialog_id_ != 0) {
						talk_character.Add ( target_list[count] );
						id.Add( dialog_id_ );
						voice_type_list.Add(talk_voice_);
					}
				}
				if ( talk_character.Count >= 1 && id.Count >= 1 ){
					SelectTalkCharacter( talk_character , id , target_list , false , voice_type_list );
				}
				break;
			// Enemy row-wide support skills produce no line.
			case MotionTarget.CurrentTarget	:						///常時追加の前衛列
				break;
			case MotionTarget.CurrentSide	:						///常時追加の後衛列
				break;

			}
		}
	}

	/// <summary>
	/// Rules for a player hitting an enemy, checked in this order: the target is beaten this
	/// action, the target is in a pinch, then the attacker's own type. The first match returns its
	/// id, and 0 means none matched.
	/// </summary>
	private long SetSingleAttakPlayer(CharacterControl action_character ,CharacterControl target_character ){
		// The damage totals come from the battle system's damage controller, and the request and
		// pinch checks from the acting character's manager.
		BattleStateManager  manager     = action_character.GetManager;
		BattleSystemManager sys_manager = manager.battle_main.battle_system_control;
		long            dialog_id_ = 0;
		bool            request    = false;
		bool            is_enemy_pattarn    = false;

		int num = sys_manager.damage_controller_.GetDamageListCharacterNum(target_character);

		//敵の残りHPより攻撃している際のトータルダメージが大きかったら＝倒している
		if ( target_character.CharaParam.hp_ <= sys_manager.damage_controller_.damage_list[num].total_damage ){

			//要求条件Aを満たしているか
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kENEMY_KNOCK_DOWN );

			//倒した敵の発狂タイプまたは回復タイプだったらフラグを立てる
			if ( (target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_RECOVERY 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHARRY_KILL
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHOSHIBAMI )
				){
				// Only these three enemy types get their own line, keyed with the target's type;
				// every other type uses kCOMMON.
				is_enemy_pattarn = true;
			}

			//要求条件を満たしていれば実績所ありとする
			if ( request ){
				//倒した敵に発狂または回復タイプがいたら
				if (is_enemy_pattarn) {
					// Knock-down request met and the target is one of the special types:
					// achievement line keyed with the target's type.
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
						TALK_KEY_NUMBER.kHIT_POINT_DESTROY_ENEMY_ACHIEVEMENT ,
						target_character.CharaParam.enemy_parameter_type );
				}
				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kHIT_POINT_DESTROY_ENEMY_ACHIEVEMENT ,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
			// The target is beaten but the request is not met. For example, hp_ 120 against
			// total_damage 150 counts as beaten; with type kHARRY_KILL this returns
			// kHIT_POINT_DESTROY_ENEMY keyed with kHARRY_KILL, and with any other type it is keyed
			// with kCOMMON.
			if (is_enemy_pattarn) {			//倒した敵に発狂または回復タイプがいたら
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kHIT_POINT_DESTROY_ENEMY ,
					target_character.CharaParam.enemy_parameter_type );
			}else{
				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kHIT_POINT_DESTROY_ENEMY ,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
		}else if ( manager.PinchHpCheck( target_character ) ) {		//回復によってHPが減る前にピンチ or ピンチの敵があったら
			//要求条件Aを満たしているか
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kENEMY_KNOCK_DOWN );

			//倒した敵の発狂タイプまたは回復タイプだったらフラグを立てる
			if ( (target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_RECOVERY 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHARRY_KILL
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHOSHIBAMI )
				){
				// Same type test as the beaten branch, now applied to a target in a pinch.
				is_enemy_pattarn = true;
			}

			//要求条件を満たしていなければ実績所なしとする
			if ( !request ) {
				// The pinch lines set the CHANCE voice, which the caller reads from talk_voice_
				// right after this returns.
				talk_voice_ = BattleVoiceManager.SOUNDTYPE.CHANCE;
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kHIT_POINT_PINCH_ENEMY ,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}else{
				//発狂、回復タイプが存在する場合はそれ専用の会話
				if (is_enemy_pattarn) {		//倒した敵に発狂または回復タイプがいたら
					// Request met and a special type: the pinch line is keyed with the target's
					// type.
					talk_voice_ = BattleVoiceManager.SOUNDTYPE.CHANCE;
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
						TALK_KEY_NUMBER.kHIT_POINT_PINCH_ENEMY ,
						target_character.CharaParam.enemy_parameter_type );
				}
			}
		}

		//敵の行動パターン
		if ( ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_DEFENSE_POWER
			|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_GUARD
			|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEF )
			){
			// This point is reached when the target is neither beaten nor in a pinch, or when it
			// is in a pinch with the request met and a type not listed above. In that second case
			// request is already true, so the lead line below is returned keyed with the
			// attacker's type even if that type is not one of these three.
			request = true;
		}
		if (request) {
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
				TALK_KEY_NUMBER.kLEAD_PLAYER_ACTION_TO_ENEMY , 
				action_character.CharaParam.enemy_parameter_type  );

		}
		// Still 0 when no branch matched, so the caller adds no candidate.
		return dialog_id_;

	}

	/// <summary>
	/// Rules for an enemy hitting a player. target_character is the player, who becomes the
	/// speaker, and action_character is the enemy. Checks run in this order: the player is beaten,
	/// the player is in a pinch, a condition was added, then the enemy's type.
	/// </summary>
	private long SetSingleAttakEnemy(CharacterControl action_character ,CharacterControl target_character  ){
		BattleStateManager  manager     = action_character.GetManager;
		BattleSystemManager sys_manager = manager.battle_main.battle_system_control;
		long            dialog_id_ = 0;

		// Index of the player's entry in the damage list, used for both the total damage and the
		// added-condition list.
		int num = sys_manager.damage_controller_.GetDamageListCharacterNum(target_character);

		//自分の残りHPより攻撃している際のトータルダメージが大きかったら＝自分が倒される
		if ( target_character.CharaParam.hp_ <= sys_manager.damage_controller_.damage_list[num].total_damage ){
			// The player is beaten when hp_ is at most the total damage, so hp_ 80 against 80
			// damage already takes this line.
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY, 
				TALK_KEY_NUMBER.kHIT_POINT_DEAD_PLAYER,
				ENEMY_PARAMETER_TYPE.kCOMMON );

		}else if ( manager.PinchHpCheck( target_character ) ){
			//要求条件Aを満たしているか(回復)
			bool request = manager.CheckRequestAction( target_character , (int)RequestActionID.kHEALING );
			//要求を満たさなかったらtalk変更して終わり
			if ( !request ) {
				// In a pinch with the healing request not met. If the request is met, the code
				// falls through to the condition and type checks.
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY, 
					TALK_KEY_NUMBER.kHIT_POINT_PINCH_PLAYER,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
		}

		//相手の行動で返す
		if ( action_character.SelectSkill.UseCnditionParam.Count >= 1 && sys_manager.damage_controller_.damage_list[num].add_condition_list.Count > 0 ) {
			// 付与するバッドステータス（攻撃ターンが短くなるは無し）
			ConditionKind condition_id = action_character.SelectSkill.UseCnditionParam[0].condition_id;

			//攻撃デバフなら
			if ( condition_id == ConditionKind.kATTACK_DOWN 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) {
				// Only the skill's first condition entry is examined, and only when the damage
				// entry shows a condition was actually added this hit.
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_ATTACK_DOWN , 
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}else if ( condition_id == ConditionKind.kDEFENSE_DOWN 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_DEFENSE_DOWN , 
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}else if ( condition_id == ConditionKind.kSPEED_DOWN 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_SPEED_DOWN , 
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}else if ( (condition_id == ConditionKind.kPOISON 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add)
				|| (condition_id == ConditionKind.kBURN 
					&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add)
				|| (condition_id == ConditionKind.kCURSE 
					&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add)
				|| (condition_id == ConditionKind.kSTUN 
					&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add)
				|| (condition_id == ConditionKind.kWEAKENING 
					&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add)
				) {
				//状態異常付与攻撃をした行動パターンの敵が技を出すと
				if ( ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kCONDITION_CHANGER
					|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_CONDITION )
					){
					// An ailment from a condition-focused enemy type gets a lead line keyed with
					// that enemy's type; any other enemy gets the common line below.
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY, 
						TALK_KEY_NUMBER.kLEAD_ENEMY_ACTION_IS_CONDITION_CHANGE,
						action_character.CharaParam.enemy_parameter_type );

				}else{
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
						TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_CONDITION_CHANGE , 
						ENEMY_PARAMETER_TYPE.kCOMMON );
				}

			}
		}

		//敵の行動パターン
		if ( ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_ATTACK_POWER
			|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_SPEED_POWER
			|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_ATK
			|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_SPEED )
			) {
			// Offensive enemy types get a lead line keyed with their type. This also catches a
			// non-lethal hit whose condition matched none of the branches above.
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
				TALK_KEY_NUMBER.kLEAD_PLAYER_RECEIVE_TO_ENEMY,
				action_character.CharaParam.enemy_parameter_type );
		}

		// 0 when nothing matched, so no candidate is added.
		return dialog_id_;

	}

	/// <summary>
	/// Rules for a player's support skill. The branch order matters: pure heals first, then a
	/// no-condition skip, then buffs and debuffs on the first condition entry, then revive, heals
	/// that carry a condition, always-guard, stun, and condition removal. A skill that both raises
	/// attack and heals therefore gets the buff line.
	/// </summary>
	private long SetSingleSubSkillPlayer(CharacterControl action_character ,CharacterControl target_character ){
		// Only the manager is needed here; these rules do not read damage totals.
		BattleStateManager  manager     = action_character.GetManager;
		long            dialog_id_ = 0;

		bool            request    = false;
		bool            is_enemy_pattarn    = false;

		//回復スキル
		if ( action_character.SelectSkill.UseCnditionParam.Count == 0 && action_character.SelectSkill.Healing_Hp >= 1){

			//要求条件Aを満たしているか(回復)
			if ( manager.CheckRequestAction( target_character , (int)RequestActionID.kHEALING ) ){
				// The achievement heal line is keyed with the target's type; the plain heal line
				// uses kCOMMON.
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING, 
					TALK_KEY_NUMBER.kRECEIVE_HP_RECOVERY_ACHIEVEMENT_TO_PLAYER,
					target_character.CharaParam.enemy_parameter_type );
			}else{
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING,
					TALK_KEY_NUMBER.kRECEIVE_HP_RECOVERY_TO_PLAYER , 
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

		}else if ( action_character.SelectSkill.UseCnditionParam.Count == 0 ) {
			// With no condition entry and no healing there is nothing to say. This also guarantees
			// that every UseCnditionParam[0] read below has an entry.
			return dialog_id_; //キーなし
		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kATTACK_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //攻撃上昇

			//要求条件Aを満たしているか(攻撃バフ)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kATTACK_BUFF );

			// The types that get their own buff line differ per branch; for the attack buff they
			// are the defensive types plus kBOSS_DEBUFF.
			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_DEFENSE_POWER 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_GUARD
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEF
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEBUFF
				) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					// Buff lines use the receive-player-to-player log type, because the ally
					// receiving the buff is the one addressed.
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
						TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_ATTACK_UP_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_ATTACK_UP_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_ATTACK_UP,
					target_character.CharaParam.enemy_parameter_type );
			}

			// Plain attack-buff line, used when the request is not met and the target is not one
			// of the listed types.
			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
				TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_ATTACK_UP,
				ENEMY_PARAMETER_TYPE.kCOMMON );


		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kDEFENSE_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { //DF上昇

			//要求条件Aを満たしているか(防御バフ)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kDEFENSE_BUFF );


			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_DEFENSE_POWER
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_GUARD
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEF
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEBUFF
				) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
						TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_DEFENSE_UP_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_DEFENSE_UP_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_DEFENSE_UP,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
				TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_DEFENSE_UP,
				ENEMY_PARAMETER_TYPE.kCOMMON );


		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kSPEED_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { //敏捷上昇

			//要求条件Aを満たしているか(敏捷バフ)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kSPEED_BUFF );


			// The speed buff checks a different set of types, including kBOSS_SPEED and
			// kBOSS_RECOVERY.
			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_SPEED_POWER 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_SPEED
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_RECOVERY
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEBUFF
			) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
						TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_SPEED_UP_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_SPEED_UP_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
					TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_SPEED_UP,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
				TALK_KEY_NUMBER.kPLAYER_RECEIVE_IS_SPEED_UP,
				ENEMY_PARAMETER_TYPE.kCOMMON );


		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kATTACK_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { //攻撃下降

			//要求条件Aを満たしているか(攻撃下降)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kATTACK_DEBUFF );


			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_ATTACK_POWER 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_ATK
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEBUFF
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_BUFF
				) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					// Debuff lines switch to the player-to-enemy log type, since the target is an
					// enemy.
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
						TALK_KEY_NUMBER.kPLAYER_ACTION_IS_ATTACK_DOWN_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_ATTACK_DOWN_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_ATTACK_DOWN,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
				TALK_KEY_NUMBER.kPLAYER_ACTION_IS_ATTACK_DOWN,
				ENEMY_PARAMETER_TYPE.kCOMMON );

		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kDEFENSE_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { //Df下降

			//要求条件Aを満たしているか(Df下降)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kDEFENSE_DEBUFF );


			// The defense and speed debuff branches check the same three types.
			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_DEFENSE_POWER 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEF
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_BUFF
				) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
						TALK_KEY_NUMBER.kPLAYER_ACTION_IS_DEFENSE_DOWN_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_DEFENSE_DOWN_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_DEFENSE_DOWN,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
				TALK_KEY_NUMBER.kPLAYER_ACTION_IS_DEFENSE_DOWN,
				ENEMY_PARAMETER_TYPE.kCOMMON );

		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kSPEED_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { //敏捷下降

			//要求条件Aを満たしているか(敏捷下降)
			request = manager.CheckRequestAction( target_character ,(int)RequestActionID.kSPEED_DEBUFF );


			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_DEFENSE_POWER 
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_DEF
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_BUFF
				) {
				is_enemy_pattarn = true;
			}	

			//要求条件を満たしていれば特定の味方用実績所アリとする
			if ( request ){
				if ( is_enemy_pattarn ){
					return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
						TALK_KEY_NUMBER.kPLAYER_ACTION_IS_SPEED_DOWN_ACHIEVEMENT,
						target_character.CharaParam.enemy_parameter_type );
				}

				return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_SPEED_DOWN_ACHIEVEMENT,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

			//通常会話
			if ( is_enemy_pattarn ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
					TALK_KEY_NUMBER.kPLAYER_ACTION_IS_SPEED_DOWN,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond(DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
				TALK_KEY_NUMBER.kPLAYER_ACTION_IS_SPEED_DOWN,
				ENEMY_PARAMETER_TYPE.kCOMMON );

			//状態異常回復
		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kDEAD 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Remove ) { 
			// Removing kDEAD takes the condition recovery line.
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING,
				TALK_KEY_NUMBER.kRECEIVE_CONDITION_RECOVERY_TO_PLAYER,
				ENEMY_PARAMETER_TYPE.kCOMMON );
		}

		// Reached by heals whose first condition entry matched none of the branches above.
		if ( action_character.SelectSkill.Healing_Hp >= 1){
			//要求条件Aを満たしているか(回復)
			if ( manager.CheckRequestAction( target_character ,(int)RequestActionID.kHEALING ) ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING, 
					TALK_KEY_NUMBER.kRECEIVE_HP_RECOVERY_ACHIEVEMENT_TO_PLAYER,
					target_character.CharaParam.enemy_parameter_type );
			}else{
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING,
					TALK_KEY_NUMBER.kRECEIVE_HP_RECOVERY_TO_PLAYER , 
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}

		}

		

		// Always-guard matches whatever the use_purpose is. Both results use the same key and
		// differ only in whether the kBOSS_ATK type is carried.
		if (action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kGUARD_ALWAYS) { //常時ガードスキル
			if ( target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_ATK ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER,
					TALK_KEY_NUMBER.kRECEIVE_GUARD_IMPOSSIBLE_TO_PLAYER,
					target_character.CharaParam.enemy_parameter_type );
			}else{
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_PLAYER, 
					TALK_KEY_NUMBER.kRECEIVE_GUARD_IMPOSSIBLE_TO_PLAYER,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
		}

		// Stun added to an enemy. Three types get their own keyed line.
		if (action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kSTUN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add  ) { 
			if (target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kCONDITION_CHANGER
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_RECOVERY
				|| target_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_CONDITION
				) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kACTION_STUN_SKILL_TO_ENEMY,
					target_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_PLAYER_TO_ENEMY, 
				TALK_KEY_NUMBER.kACTION_STUN_SKILL_TO_ENEMY,
				ENEMY_PARAMETER_TYPE.kCOMMON );

		}

		//状態異常回復
		ConditionKind condition_id = action_character.SelectSkill.UseCnditionParam[0].condition_id ;

		// Removing any of these ailments or debuffs from an ally takes the recovery line. Stun
		// removal ends up here because the stun branch above only matches Add.
		if (action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Remove ){ 
			//状態異常対象が存在する時
			if ( condition_id == ConditionKind.kPOISON 
				|| condition_id == ConditionKind.kBURN 
				|| condition_id == ConditionKind.kCURSE 
				|| condition_id == ConditionKind.kSTUN 
				|| condition_id == ConditionKind.kWEAKENING 
				||condition_id == ConditionKind.kATTACK_DOWN 
				|| condition_id == ConditionKind.kDEFENSE_DOWN 
				|| condition_id == ConditionKind.kSPEED_DOWN
				) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_SKILL_HEALING,
					TALK_KEY_NUMBER.kRECEIVE_CONDITION_RECOVERY_TO_PLAYER,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
		}
		// 0 for any skill the branches above did not match, such as a non-healing skill whose
		// first condition is not listed.
		return dialog_id_; //キーなし
	}

	/// <summary>
	/// Lines for an enemy's support skill. The condition checks run only when the skill carries at
	/// least one condition entry; a skill without one goes straight to the heal check.
	/// </summary>
	private long SetSingleSubSkillEnemy(CharacterControl action_character ,CharacterControl target_character ){
		// target_character is the player. The request checks below use the buff request ids on
		// that player.
		BattleStateManager  manager      = action_character.GetManager;
		long            dialog_id_ = 0;

		bool            request    = false;

		// Every condition branch reads only the first entry. If none returns, control drops to the
		// heal check after this block.
		if ( action_character.SelectSkill.UseCnditionParam.Count >= 1 ) {
		ConditionKind skill_condition_id = action_character.SelectSkill.UseCnditionParam[0].condition_id;

		//相手の行動で返す
		if ( (skill_condition_id == ConditionKind.kATTACK_UP && action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| (skill_condition_id == ConditionKind.kDEFENSE_UP && action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| ( skill_condition_id == ConditionKind.kSPEED_UP 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) ) {
			// A kBOSS_BUFF enemy using any of the three buffs gets its lead line, which takes
			// precedence over the plain buff lines below.
			if ( ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_BUFF ) ){
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY, 
					TALK_KEY_NUMBER.kLEAD_ENEMY_ACTION_IS_BUFF,
					action_character.CharaParam.enemy_parameter_type );
			}
		}

		//攻撃上昇 --------------------------
		if ( skill_condition_id == ConditionKind.kATTACK_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //攻撃上昇
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY,
				TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_ATTACK_UP , 
				ENEMY_PARAMETER_TYPE.kCOMMON );
		}else if ( skill_condition_id == ConditionKind.kDEFENSE_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //DF上昇
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY,
				TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_DEFENSE_UP , 
				ENEMY_PARAMETER_TYPE.kCOMMON );
		}else if ( skill_condition_id == ConditionKind.kSPEED_UP 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //敏捷上昇
			// The speed buff passes the actor's type, while the attack and defense buffs use
			// kCOMMON.
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY,
				TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_SPEED_UP , 
				action_character.CharaParam.enemy_parameter_type );
		}
		//相手の行動時--------------------------
		//攻撃下降
		if ( skill_condition_id == ConditionKind.kATTACK_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //攻撃下降
			//要求条件Aを満たしているか(攻撃バフ)
			request = manager.CheckRequestAction( target_character , (int)RequestActionID.kATTACK_BUFF );

			// When the player's matching buff request is met, no debuff line is returned. Control
			// continues past the ailment check, which cannot match this condition, to the heal
			// check.
			if (!request ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_ATTACK_DOWN,
					ENEMY_PARAMETER_TYPE.kCOMMON );
			}
		}else if ( skill_condition_id == ConditionKind.kDEFENSE_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //DF下降

			//要求条件Aを満たしているか(防御バフ)
			request = manager.CheckRequestAction( target_character ,(int)RequestActionID.kDEFENSE_BUFF );

			if (!request ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_DEFENSE_DOWN,
					ENEMY_PARAMETER_TYPE.kCOMMON  );
			}
		}else if ( action_character.SelectSkill.UseCnditionParam[0].condition_id == ConditionKind.kSPEED_DOWN 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) { //敏捷下降

			//要求条件Aを満たしているか(敏捷バフ)
			request = manager.CheckRequestAction( target_character ,(int)RequestActionID.kSPEED_BUFF );

			if (!request ) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY,
					TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_SPEED_DOWN,
					ENEMY_PARAMETER_TYPE.kCOMMON  );
			}
		}

		//状態異常付与攻撃
		if ( ( skill_condition_id == ConditionKind.kPOISON 
			&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| ( skill_condition_id == ConditionKind.kBURN 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| ( skill_condition_id == ConditionKind.kCURSE 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| ( skill_condition_id == ConditionKind.kSTUN 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add )
			|| ( skill_condition_id == ConditionKind.kWEAKENING 
				&& action_character.SelectSkill.UseCnditionParam[0].use_purpose == UsePurposeType.Add ) ) {
			//状態異常付与攻撃をした行動パターンの敵が技を出すと
			if ( ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kCONDITION_CHANGER
				|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_CONDITION )
				){
				// A condition-focused enemy using an ailment gets a lead line keyed with its own
				// type.
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY, 
					TALK_KEY_NUMBER.kLEAD_ENEMY_ACTION_IS_CONDITION_CHANGE,
					action_character.CharaParam.enemy_parameter_type );
			}

			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kRECEIVE_PLAYER_TO_ENEMY, 
				TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_CONDITION_CHANGE , 
				ENEMY_PARAMETER_TYPE.kCOMMON );
		}
		}

		// Reached when the skill has no condition entry or the condition branches returned
		// nothing. Recovery-type enemies get a lead line keyed with their type.
		if ( action_character.SelectSkill.Healing_Hp >= 1){
			if ( action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kHIGH_RECOVERY
				|| action_character.CharaParam.enemy_parameter_type == ENEMY_PARAMETER_TYPE.kBOSS_RECOVERY
				) {
				return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY, 
					TALK_KEY_NUMBER.kLEAD_ENEMY_ACTION_SKILL_HEALING,
					action_character.CharaParam.enemy_parameter_type );
			}
			return dialog_id_ = DialogIdBond( DIALOG_LOG_TYPE_ID.kACTION_ENEMY_TO_ENEMY, 
				TALK_KEY_NUMBER.kENEMY_ACTION_SKILL_HEALING , 
				ENEMY_PARAMETER_TYPE.kCOMMON );
		}


		// 0 when the skill neither matched a condition rule nor heals.
		return dialog_id_; //キーなし
	}

	/// <summary>
	/// Precondition: id and voice_type are at least as long as character_list, since all three are
	/// read at the same index. The Set* callers keep them in step.
	/// </summary>
	private void SelectTalkCharacter( List<CharacterControl> character_list , List<long> id , List<CharacterControl> target_list, bool battle_start , List<BattleVoiceManager.SOUNDTYPE> voice_type){
		//キャラ分回しキャラ番号を作成する
		List<string>    id_str = new List<string>();
		for (int idx = 0 ; idx < id.Count ; idx++) {
			// D7 pads to at least seven digits. An id from DialogIdBond such as 273020404 already
			// has nine digits and is left as is.
			id_str.Add( id[idx].ToString("D7") );
		}

		// Dictionary records are looked up by these id strings.
		DictionaryDataSystem dict = game_system_.data_system.dictionary_data_system;

		//キャラ分回しリスト追加
		for ( int chara_num = 0 ; chara_num < character_list.Count ; chara_num++ ) {
			// A lookup may give null. Such entries stay in the list until the checks further down.
			DictionaryDialog ret = dict.GetDialogData(id_str[chara_num]);
			var param = new dialog_talk_param_data();
			param.talk_dialog    = ret;
			param.talk_character = character_list[chara_num];
			// Every candidate holds the same list reference, not a copy.
			param.target_character = target_list;
			// Indexed by speaker position, relying on the parallel-list precondition.
			param.talk_voice_type = voice_type[chara_num];
			talk_list.Add( param );
	
		}

		// With the battle talk option off, candidates are built but none is selected, so the
		// getters return null.
		if ( !GameSystem.instance.data_system.user_param.show_battle_talk ) {	//オプションで掛け合いがオフの場合は終了
			return;
		}

		//掛け合いがない場合は終了
		if ( talk_list.Count <= 0  )
			return;

		// nullまたは会話の一番最初が
		if ((talk_list [0].talk_dialog == null) || (talk_list[0].talk_character == null)) {
			// A null dialog or speaker on the first entry ends the event, even if later entries
			// have records.
			return;
		}
		// Null records must go before GetDialgTalkNum, whose priority comparer reads
		// talk_dialog.talk_priority.
		talk_list.RemoveAll( p => p.talk_dialog == null );

		//どのキャラが発言しているか
		var num = GetDialgTalkNum();
		// -1 means every chance roll failed or no entry was eligible.
		if ( num <= -1 ){
			return ;
		}

		// num indexes the list as GetDialgTalkNum just reordered it.
		select_talk_list = talk_list[ num ];

		//掛け合い選択処理

		string key = string.Empty;

		if ( battle_start ) {//開始用dialog
			// Battle start and other events differ only in the head digit the key builder inserts.
			key = BattleStartTextKey( select_talk_list.talk_dialog.dialog_id , select_talk_list.talk_character.CharaParam.CharacterModelID );
		} else {
			key = talk_text_key( select_talk_list.talk_dialog.dialog_id , select_talk_list.talk_character.CharaParam.CharacterModelID );
		}

		TextManager.TextData td = null;

		//文言　キャラのtd
		string td_name = "battle_dialog_textdata_" + select_talk_list.talk_character.CharacterModelID.ToString("D3") + "_" + game_system_.text_manager.locale_id;
		// td_name joins the per-character text table name with a three-digit model id and the
		// locale, for example model 7 gives "battle_dialog_textdata_007_" plus the locale id.
		td = game_system_.text_manager.GetTextData( td_name , key );

		// The lookup is repeated only to test for null. The text itself comes from td above, and a
		// missing entry leaves the "…!" text on the record instead.
		if (game_system_.text_manager.GetTextData( td_name, key) == null) {
			string ellipsis = "…!";	//!当番の仕様変更にて常時！
			select_talk_list.talk_dialog.log_text = ellipsis;
		} else {
			select_talk_list.talk_dialog.log_text = td.text;
		}

		// The voice is played immediately with the model id as four digits, for example 7 becomes
		// "0007".
		game_system_.data_system.battle_data_system.voice_manager.Play(
			select_talk_list.talk_voice_type,
			select_talk_list.talk_character.CharaParam.CharacterModelID.ToString("D4") );

    }

	/// <summary>
	/// Range with int arguments excludes the upper bound, so the result is 0 to 99.
	/// </summary>
	private int random_num(){
		int rnd = UnityEngine.Random.Range( 0 , 100 );
		return rnd;
	}

	/// <summary>
	/// Reorders talk_list and returns the index of the first candidate whose chance roll passes, or
	/// -1 if none passes.
	/// </summary>
	public int GetDialgTalkNum(){

		//攻撃優先度をランダムに。
		talk_list.Sort (
			delegate (dialog_talk_param_data a, dialog_talk_param_data b){
				// A comparer that returns the difference of two fresh random numbers gives no
				// consistent ordering; it only scrambles the list before the priority sort.
				return random_num() - random_num();
			}
		);

		talk_list.Sort (
			delegate (dialog_talk_param_data a, dialog_talk_param_data b) {
				// Ascending talk_priority, so lower values are tried first: priorities 3, 1, 2
				// become 1, 2, 3. List.Sort is not stable, so the order among equal priorities is
				// not fixed by the previous sort.
				return a.talk_dialog.talk_priority - b.talk_dialog.talk_priority;
			}
		);	// ここでリストのソート

		for (int count = 0; count < talk_list.Count ; count++) {		//リストの中から抽選
			bool incidence = false;
			// Only candidates whose speaker's SimpleKind casts to 0 are rolled. Every other
			// candidate keeps incidence false and can never be chosen.
			if ((int)(talk_list[count].talk_character.SimpleKind()) == 0) {	//発生確率は敵処理なしに。
				incidence = IncidenceRateCheck(talk_list[count]);
			}
			if (incidence)  {
				// The first eligible candidate to pass wins, so a low-priority line is reached
				// only after every earlier one fails its roll.
				return count;
			}
		}
		return -1;
	}

	/// <summary>
	/// Rolls whether a candidate speaks, using a percentage chance taken from the speaker's
	/// character dictionary or the fixed 100.
	/// </summary>
	public bool IncidenceRateCheck( dialog_talk_param_data param){

		//0〜99の乱数抽選。
		int rnd_param = UnityEngine.Random.Range( 0 , 100 );
		// The roll becomes 1 to 100, so a chance of 100 always passes and a chance of 0 never
		// does.
		rnd_param ++;


		DictionaryCharacter characer_param =  game_system_.data_system.dictionary_data_system.GetCharacterDictionary( param.talk_character.CharaParam.OriginalCharacterID );
		if ( characer_param == null ) {
			// A speaker with no character dictionary never talks.
			return false;
		}

		int num = 0;
		// Reads the fourth character of dialog_id. Substring throws if dialog_id has fewer than
		// four characters, and int.Parse throws if that character is not a digit.
		string talk_genre = param.talk_dialog.dialog_id.Substring(3, 1);

		//ゲノムのgenre_num[デフォ0 or 掛け合いかセリフか] トーク||ポエムなら 0 or 0 トーク、ポエム ≠ 掛け合い、セリフ
		if ( int.Parse(talk_genre) != 6) {
			// log_type_ starts at 1 for this table, so log_type_ 1 reads dialog_type_num[0].
			num = characer_param.dialog_type_num[(int)(param.talk_dialog.log_type_) - 1];
		} else {
			// A genre of 6 uses read_talk_probability, 100, so it always passes.
			num = read_talk_probability;	//const
		}

		// With num 30, rolls 1 to 30 pass, which gives a 30 percent chance.
		bool ret = (rnd_param <= num);
		return ret;
	}


	/// <summary>
	/// Returns BATTLE_VOICE_NON whatever speaker is passed.
	/// </summary>
	public  BattleVoiceManager.SOUNDTYPE SetVoiceCharacter( CharacterControl talk_character){

		BattleVoiceManager.SOUNDTYPE ret_voice_type = BattleVoiceManager.SOUNDTYPE.BATTLE_VOICE_NON;

		return ret_voice_type;
	}
	/// <summary>
	/// Packs three fields into one decimal number: a fixed base, the log type in the millions, the
	/// enemy type in the ten-thousands and the talk key in the ones. For example, types casting to
	/// 3 and 2 with key 404 give 270000000 + 3000000 + 20000 + 404 = 273020404.
	/// </summary>
	public long DialogIdBond(DIALOG_LOG_TYPE_ID dialog_type , 
		TALK_KEY_NUMBER unique , 
		ENEMY_PARAMETER_TYPE enemy_param_type = ENEMY_PARAMETER_TYPE.kCOMMON ){
		long id = 0;

		id = id + 270000000;

		// The 1000000L and 10000L literals make these products long.
		id = id + (((int)dialog_type)*1000000L);
		id = id + ((int)enemy_param_type*10000L);
		// The talk key fills the lowest four digits, so it must stay at or below 9999
		// (TALK_KEY_NUMBER.kMAX) to keep it out of the enemy-type digits.
		id = id + ((int)unique*1);

        return id;

	}
	/// <summary>
	/// Builds the text key for a normal line from the dictionary record's dialog_id and the
	/// speaker's model id. For example, "273020404" with model 7 gives "302040410007".
	/// </summary>
	public string talk_text_key( string dialog_id , int character_id){

		string result = string.Empty;

		// Head digit 1 marks a normal line; BattleStartTextKey uses 2.
		int talk_head = 1;        //ポエムヘッド
		int line_num  = 0; //文言番号　ファイルによって違うのでどちらにしてもビルドが必要な

		result += dialog_id;

		// Drops the first two characters. Remove throws if dialog_id is shorter than two
		// characters.
		result = result.Remove( 0 , 2 );
		result += talk_head.ToString("D1");
		result += line_num .ToString("D1");
		// D3 pads the model id to three digits, so 7 becomes "007"; ids of 1000 or more keep all
		// their digits and lengthen the key.
		result += character_id.ToString("D3"); //keyが3桁から //発声文言

		return result;
	}


	// 掛け合いをバトル開始時にしますキー
	public string BattleStartTextKey( string dialog_id , int character_id){
		// Same layout as talk_text_key but with head digit 2, so "273020404" with model 7 gives
		// "302040420007".
		string result = string.Empty;

		int talk_head = 2;        //ポエムヘッド
		int line_num  = 0; //文言番号　ファイルによって違う

		result += dialog_id;

		result = result.Remove( 0 , 2 );
		result += talk_head.ToString("D1");
		result += line_num .ToString("D1");
		result += character_id.ToString("D3"); //keyが3桁から //発声文言

		return result;
	}

	//debug
	public string BattleStartTextDummyKey( int character_id){
		// A fixed prefix with the three-digit model id appended, giving a key that does not depend
		// on any dialog record.
		string result = "000040200";
		result += character_id.ToString("D3"); //keyが3桁から //発声文言
		return result;
	}

	/// <summary>
	/// When the debug dialog flag is on, writes one row per candidate (speaker name, dialog id and
	/// priority) to the debug text box. It reads talk_dialog on every entry, so it needs the null
	/// records already removed.
	/// </summary>
	private void debug_talk_log( BattleStateManager mnaager ){
		if ( mnaager.battle_main.battle_debug_system.GetDebugDialogRenderFlag() ) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
 
            string s = "-------------掛け合い抽選リスト--------------\n";
            sb.Append(s);
            for (int i = 0; i < talk_list.Count; i++)
            {
                var debug_text = new string[]{   "会話者["      + talk_list[i].talk_character.CharaParam.CharacterName  +"] "
                    ,"掛け合い管理ID[ " + talk_list[i].talk_dialog.dialog_id + " ]"
                    ,"発生優先度["      + talk_list[i].talk_dialog.talk_priority  + " ]\n"
                };
                foreach (var t in debug_text)
                {
                    sb.Append(t);
                }
            }
            GameSystem.instance.debug_text_box_render.AddText(sb.ToString());
        }
    }

    /// <summary>
    /// Writes the chosen line's speaker, id, priority and text to the debug text box when the debug
    /// flag is on. It dereferences select_talk_list, so it needs a line to have been selected.
    /// </summary>
    private void debug_select_log( BattleStateManager mnaager ){


        if ( mnaager.battle_main.battle_debug_system.GetDebugDialogRenderFlag() )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            var debug_text = new string[]{
             string.Format("-------------選択掛け合い--------------\n")
            ,string.Format("会話者[{0}] ",select_talk_list.talk_character.CharaParam.CharacterName)
            ,string.Format("掛け合い管理ID[ {0} ]",select_talk_list.talk_dialog.dialog_id)
            ,string.Format("優先度[{0} ]\n",select_talk_list.talk_dialog.talk_priority)
            ,string.Format("テキスト[ {0} ]",select_talk_list.talk_dialog.log_text)
            };
            foreach (var t in debug_text)
            {
                sb.Append(t);
            }
            GameSystem.instance.debug_text_box_render.AddText(sb.ToString());
		}
    }
}
