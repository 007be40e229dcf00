/*
 * Shows buff and debuff name labels above a character once the battle camera has pulled back.
 * SetTextSprite raises buffname_text_flag and starts a coroutine. The coroutine waits, then
 * SetBuffNameText picks the text, colour and prefab, spawns a label from damage_pool and hooks
 * BuffNamelabelEnd to the camera's OnChanege event. BuffNamelabelEnd lowers the flag and despawns
 * every listed label. main is copied from ui_control in Start, so ui_control must already be set,
 * which BattleUILoad does.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle.UI;
using PathologicalGames;
using System.Collections;
public class BuffNameSpriteManager : BattleDamageBase {
	/// <summary>BuffGUI名前用</summary>
	[SerializeField] Transform buffname_label_prefab_;
	/// <summary>DebuffGUI名前用</summary>
	[SerializeField] Transform debuffname_label_prefab_;
	/// <summary>
	/// Supplies the attack, miss, removal and healing colours used below.
	/// </summary>
	[SerializeField] BuffNameTextColor color_pallet;
	/// <summary>ダメージ用(BuffGUI)</summary>
	private List<BattleUIBuffnameLabel> buffname_label_list_ = new List<BattleUIBuffnameLabel>();
	[SerializeField]
	protected Transform adjustTransform;

	//Buffに関するやつ
	//State勝手に遷移してタイミング取れなかったので保険
	bool buffname_text_flag_ = false;
	
	//Start関数
	protected override void Start()
	{
		//メインを検索して格納
		{
			main = this.ui_control.battle_main;
		}
		
		//基底処理
		base.Start();
	}

	/// <summary>
	/// True from SetTextSprite until BuffNamelabelEnd, including the waiting time before any label
	/// appears.
	/// </summary>
	public bool buffname_text_flag {
		get {
			return buffname_text_flag_;
		}
	}
	/// 攻撃系Bufのテキスト表示
	/// ターゲット、条件種別(conditiondよりも分かりやすくなるよう、主務プログラマが蒙昧を啓蒙して考えたやつ
	public void SetTextSprite(CharacterControl target, ConditionKind condition_kind, UsePurposeType use_purpose_type, BuffDebuffDetection buffDebuff, int ordinal_number, float display_delay_time)
	{
		//バフのテキスト表示開始
		buffname_text_flag_ = true;
		// Each call runs its own coroutine, so several labels can be pending at once with
		// different ordinal numbers.
		StartCoroutine(DisplayBuffNameTextCoroutine(target, condition_kind,use_purpose_type, buffDebuff, ordinal_number, display_delay_time));
	}
	
	private IEnumerator DisplayBuffNameTextCoroutine(CharacterControl target, ConditionKind condition_kind,UsePurposeType use_purpose_type,  BuffDebuffDetection buffDebuff, int ordinal_number = 0, float display_delay_time = 0f){
		// プレイヤーカメラ引きが2個被ると、InDetailとOutの両方の結果を足して割った時間が来るので、2回被った時にOutのタイミングになるようにする
		float camera_wait_time = target.GetManager.battle_main.maya_camera.GetCameraAnimTime(true) * 0.5f  + display_delay_time;
		target.GetManager.battle_main.maya_camera.WaitStart(camera_wait_time + 0.5f);//カメラウェイトを控えているターゲットがいないかチェック 
		yield return new WaitForSeconds(camera_wait_time);//カメラの引きが終わるのを待つ
		
		SetBuffNameText(target, condition_kind,use_purpose_type, buffDebuff, ordinal_number);
	}
	
	private void SetBuffNameText(CharacterControl target, ConditionKind condition_kind,UsePurposeType use_purpose_type,  BuffDebuffDetection buffDebuff, int ordinal_number)//全判定で使うのでBuffDebuffDetection渡さなくていい気もするけど、わざわざ位置補正したいと言っていたので渡したままにしてある
	{//テキスト出力
		
		//表示文字列格納用(とりあえず空文字で代用)
		string buff_text = string.Empty;
		//
		bool debuff_flag = false;
		//文字格納用色データ
		Color col = Color.white;
		Color bcol = Color.white;	// 子のほうはだめだった
		// なるべく使われるprefab少なくしたい
		//バフ識別用文字列
		string buff_string = "condition_";
		
		//シーン上の文字列を分類用に取得
		int value = (int)(condition_kind);
		
		// BUFF builds a key such as condition_00012 for value 12 and uses the attack colour. NONE
		// leaves the key empty, so the text stays empty. Any other type builds the key, uses the
		// miss colour and selects the debuff prefab.
		BuffDeBuffType buff_type = target.GetManager.battle_main.battle_system_control.condition_manager_.CheckTypeBuffDebuff(condition_kind);
		//バフならバフ名表示カラーを上書き
		if(buff_type == BuffDeBuffType.BUFF){
			buff_string += value.ToString("D5");
			col = color_pallet.AttackColor;	
		}else
		if(buff_type == BuffDeBuffType.NONE){
			//kSTANDBY__ではなくkNULLなどが出てきたら空文字が入るように(ユーザーが見ない物)
			buff_string = string.Empty;
			col = color_pallet.BuffAddMissColor;
			debuff_flag = false;
		}else{
			buff_string += value.ToString("D5");
			col = color_pallet.BuffAddMissColor;
			debuff_flag = true;
		}
		
		//何かバフデバフのシーン記述があれば記載データと代入
		if(buff_string != string.Empty){
			// Looked up only when a key was built. An empty key leaves buff_text empty.
			buff_text = GameSystem.instance.text_manager.GetTextData("battle", buff_string).text;
		}
		
		//BuffDebuffDetection判別
		if(condition_kind == ConditionKind.kBUFF_DETECT){
			// Only GUARD replaces the text; other detection values keep the looked-up text.
			switch (buffDebuff) {
				case BuffDebuffDetection.GUARD:
				buff_text = "ガード";
				break;
			}
		}
		
		//使用タイプ識別
		if(use_purpose_type == UsePurposeType.Remove){
			// A removal appends the removal suffix and uses the removal colour as the second
			// colour. Removing kDEAD shows the resuscitation text in the healing colour instead.
			// Both cases force the buff prefab.
			if(condition_kind != ConditionKind.kDEAD ){//蘇生以外
				buff_text += "解除";
				debuff_flag = false;
				bcol = color_pallet.BuffRemoveColor;
			}else{//蘇生
				buff_text = GameSystem.instance.text_manager.GetTextData("battle", "condition_resuscitation").text;
				debuff_flag = false;
				bcol = color_pallet.HealingColor;
			}
		}
		
		//表示文字列が決まったら生成
		BattleUIBuffnameLabel buffname_label;

		// バフまたはデバフの判定
		Transform label;
		if ( debuff_flag == false ) {
			label = buffname_label_prefab_;
		} else {
			label = debuffname_label_prefab_;
		}
		
		// Spawned from the serialized pool and re-parented under adjustTransform.
		Transform tf = damage_pool.Spawn( label );
		buffname_label = tf.GetComponent<BattleUIBuffnameLabel>();
		//ダメージ配列に格納
		buffname_label_list_.Add(buffname_label);
		tf.parent = adjustTransform;
		tf.localScale = Vector3.one;;
		buffname_label.main_ = main;
		// Labels stack downward in screen pixels: ordinal 0 gives 0, 1 gives -30 and 2 gives -60.
		buffname_label.add_pos_offset = Vector3.up * ((ordinal_number )*-30);
		
		//ダメージUIの基準を、対象にする
		buffname_label.SetTarget (target.tf_HpGauge_);
		//副作用オンオフ付きテキスト描画に使うためコピーをする？(なんか重そう)
		buffname_label.target_buff_name_sprite.Text = buff_text;
		//色付きテキスト入力
		buffname_label.target_buff_name_sprite.setColor(col,bcol);//（通常文字色、副作用文字色）
		// Cleanup is triggered by the camera's OnChanege event rather than by a timer.
		target.GetManager.battle_main.maya_camera.OnChanege += BuffNamelabelEnd;//★カメラ戻りきりタイミングがずれてるんだよね★

		buffname_label.target_buff_name_sprite.SetScale(1.0f,1.2f);//文字を横向きに伸ばす
		
		//ここから自分で反応しに行くのだが、stateだとここで勝手に遷移したり、Startよんだりするため、(UIのcenterState前につくと)咄嗟のstate遷移にタイミング取れず、取れるかどうか試打
		buffname_label.target_buff_name_sprite.reset();//ラベルイベント初期化
		buffname_label.target_buff_name_sprite.play();//ラベル再生
	}
	
	
	/// <summary> ダメージ表示イベントが終わったら呼ばれる </summary>
	public void BuffNamelabelEnd() {//ここで呼ばれるから、呼ばれるタイミングが重要
		//表示が終わったので、使用済みの数字は消す
		buffname_text_flag_ = false;
		
		// Despawns every label shown so far, whichever target it followed, and then empties the
		// list.
		foreach ( var label in buffname_label_list_ ) {
			damage_pool.Despawn( label.transform );
		}
		buffname_label_list_.Clear();
	}
	
	/// <summary> バフを表示するフラグが立っていたか </summary>
	private bool BuffCheck( ConditionKind condition_kind )
	{
		bool buff_flag = false;
		// True only for the listed kinds; every other kind falls to default and returns false.
		switch ( condition_kind ) {
		case ConditionKind.kDEFENSE_DAMAGE_INVALID:
		case ConditionKind.kSHIELD: 
		case ConditionKind.kGUARD_ALWAYS:
		case ConditionKind.kGUTS:
		case ConditionKind.kAUTO_HEALING:
		case ConditionKind.kREVIVAL_RESERVE:
		case ConditionKind.kATTACK_UP: 
		case ConditionKind.kDEFENSE_UP: 
		case ConditionKind.kSPEED_UP: 
		case ConditionKind.kCRITICAL_RATE_UP: 
		case ConditionKind.kCRITICAL_POWER_UP: 
		case ConditionKind.kATTACK_DAMAGE_UP:
		case ConditionKind.kDEFENSE_DAMAGE_DOWN: 
		case ConditionKind.kDEFENSE_CRITICAL_RATE_DOWN:
		case ConditionKind.kDEBUFF_INVALID:
			buff_flag = true;
			break;
		default:
			break;
		}
		return buff_flag;
	}
}
