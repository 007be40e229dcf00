/*
 * Drives one character's floating HP gauge in the battle UI. Init is called once per character. It
 * links the character, caches both cameras, parents the gauge under the HP anchor, hides the
 * markers, and sets the name, colours and starting HP. In every LateUpdate the gauge moves to
 * Target's screen position and, while HP is above zero, refreshes the bar and hides the gauge when
 * the target is behind the main camera. Status icons are kept in buff_icons_ in display order, and
 * each icon's index sets both its slot and its depth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Battle.UI;

//! 第2図生成用アイコン ターゲットによってGameObjectを作ったり変えたりしてつかう
public class HPGaugeControl : BattleUIBase
{

	/*! @brief ScreenでのGaugeの座標を算出し、Gaugeを描画するのに必要
	 */
	public Transform Target;
	public CharacterControl character;
	//! SerializeField
	[SerializeField]
	private GameObject target_marker_object;
	[SerializeField]
	private GameObject gaugeObjectParent;
	[SerializeField]
	private UISprite main_attribute_sprite;
	[SerializeField]
	private UISprite main_attribute_outline_sprite;
	[SerializeField]
	private Transform buff_parent_;
	[SerializeField]
	private UISprite buff_icon_prefab_;
	[SerializeField]
	private LocalizeUILabel character_name_label_;
	[SerializeField]
	private Battle.UI.HpControl hpcontrol_;	//! HRのやつ
	[SerializeField]
	public ActionMarker target_circle_prefab_;
	[SerializeField]
	List<UIWidget> subtraction_depth_list_ = new List<UIWidget>();	//!< 敵&ボスのときにDepthを引いて、被ることがないようにする
	[SerializeField]
	public GameObject	debug_param;	//待機時のオブジェクトを非表示にしたいので用意
	[SerializeField]
	public GameObject actors_cursor;	//特技で移動したときのカーソルの出し入れ.
	[SerializeField]
	public UILabel debug_param_label_;	//デバッグ表示

	/// <summary>
	/// Captured in Init after the name text is set; until then it is clear, so alpha changes made
	/// before Init give a transparent name.
	/// </summary>
	private Color	name_default_color_ = Color.clear;	//!< HP名前の色
	/// <summary>
	/// List order is display order: the icon at index n sits in slot n and takes its depth from n,
	/// and a removal shifts every later icon down one slot.
	/// </summary>
	public List<BuffIconControl>		   buff_icons_;		//!< xアイコンの生存してるログ   状態異常追加のときにFESから生成する

	/// <summary>
	/// Width of the most recently created icon sprite, used as the spacing step for all icons; it
	/// is zero until the first SetBuffIcon.
	/// </summary>
	private int			buff_icon_size_;
	private Camera		mainCamera;
	private Camera		uiCamera;
	private Transform	tf_;

	#region HP関連関数；
	public void SetHP(float hp)
	{
		hpcontrol_.SetHP(hp);
		// Zero or less dims the name to half alpha and starts DeadWait, which later hides the
		// whole gauge.
		if (hp <= 0f) {
			SetHpGaugeCharacterNameAlpha(0.5f);
			StartCoroutine(DeadWait());
		}
	}

	private IEnumerator DeadWait()
	{
		// Polls each frame until hpcontrol_.is_end, then waits another half second before hiding
		// the gauge.
		while (!hpcontrol_.is_end) {
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		DisplayHPgauge(false);
	}
	#endregion

	#region 初期化処理:CharControlから呼び出し
	//！ 初期化処理
	public void Init (CharacterControl character){
		// character must be set first, because SetAttribute and SetDisableGameObject (through
		// SetCursorMarker) both read it.
		this.character = character;
		Target = character.tf_HpGauge_ ;
		uiCamera = ui_control.ui_camera;
		mainCamera = ui_control.battle_main.maya_camera.mayacamera;
		SetAttribute();
		tf_ = transform;
		// Reparenting under the HP anchor places the gauge in UI space; its position is then
		// rewritten every LateUpdate.
		tf_.parent = ui_control.hp_gauge_anchor.transform ;

		SetDisableGameObject();
		target_circle_prefab_.SetTarget(character);
		//! キャラ情報セット
		//! ボスか敵 ならレベル表記
		string character_name = character.CharaParam.CharacterName + " " + character.CharaParam.identifier;
		// Enemies and bosses get their level appended, so with level_ 5 "name id" becomes "name id
		// Lv.5", and they take the enemy colour set; all other kinds take the player colours.
		if( character.KIND == CharacterKind.kEnemy || character.KIND == CharacterKind.kBoss) {
			// 敵専用初期化処理
			SubtractionDepth();
			character_name +=  " Lv." + character.CharaParam.level_;
			//! 敵ゲージのカラー変更
			hpcontrol_.sprite_HP.gradientTop = ui_control.damage_sprite_manager.color_pallet.EnemyGaugeColor;
			hpcontrol_.sprite_HP.gradientBottom = ui_control.damage_sprite_manager.color_pallet.EnemyGaugeColorBottm;
			hpcontrol_.damegeColor = ui_control.damage_sprite_manager.color_pallet.EnemyGaugeDamageColor;
			hpcontrol_.recoverColor = ui_control.damage_sprite_manager.color_pallet.EnemyGaugeDamageColor;
		} else {
			hpcontrol_.sprite_HP.gradientTop = ui_control.damage_sprite_manager.color_pallet.PlayerGaugeColor;
			hpcontrol_.sprite_HP.gradientBottom = ui_control.damage_sprite_manager.color_pallet.PlayerGaugeColorBottm;
			hpcontrol_.damegeColor = ui_control.damage_sprite_manager.color_pallet.PlayerGaugeDamageColor;
			hpcontrol_.recoverColor = ui_control.damage_sprite_manager.color_pallet.PlayerGaugeDamageColor;
		}
		hpcontrol_.HpInitialization(character.CharaParam.max_hp_, character.CharaParam.hp_);
		character_name_label_.SetText(character_name);
		// Sampled after SetText and before the dead-state dimming below, so it holds the label's
		// full colour.
		name_default_color_ = character_name_label_.color;
		//! hpが0のものは半透明化させる
		if( character.CharaParam.dead) {
			SetHpGaugeCharacterNameAlpha(0.5f);
		}
		actors_cursor.SetActive(false);
	}

	//! デバッグ表示 ;
	public void SetDebugText ( CharacterControl target ){
		StringBuilder sb = new StringBuilder();

		// Each entry ends in a newline, so the label shows nine lines with one stat on each.
		string[] split_data = {
			string.Format("MHP:{0}\n", target.CharaParam.max_hp_ ),	//MHP
			string.Format("HP:{0}\n", target.CharaParam.hp_) ,			//CurrentHP
			string.Format("AT:{0}\n", target.CharaParam.attack_ ),	//Attack
			string.Format("DE:{0}\n", target.CharaParam.defense_ ),	//Deffence
			string.Format("SP:{0}\n", target.CharaParam.speed_ ) ,	//Speed
			string.Format("PE:{0}\n", target.CharaParam.penetration_ ),//Penetration
			string.Format("GA:{0}\n", target.CharaParam.guard_rate_ ),	//Guard Rate
			string.Format("CRR:{0}\n", target.CharaParam.critical_rate_ ),//critical chance
			string.Format("CRP:{0}\n", target.CharaParam.critical_power_ ) };	//critical overGrowth

		foreach (string str in split_data) {
			sb.Append(str);
		}
		debug_param_label_.text = sb.ToString();
	}

	//! Depthをさげる ;
	private void SubtractionDepth(){
		//! 敵 ボスゲージのタイプがあるので.　スキル、デバフアイコンのDepthと被らないように敵は-5する
		foreach( UIWidget widg in  subtraction_depth_list_)
		{
			// Runs on every Init of an enemy or boss, so a second Init lowers these depths by 10
			// in total.
			widg.depth += - 5 ;
		}
	}
	//! 非表示設定.生成時に行ってます;
	private void SetDisableGameObject(){
		//! ターゲットマーカーオブジェクト非表示
		SetCursorMarker (false);
		//! ターゲットサークルオブジェクト非表示
		target_circle_prefab_.gameObject.SetActive (false);

	}

	//! 出し入れ（本体側から行う）;
	public void SetTargetCircleMarker(bool active)
	{
		// SetHeight runs on every toggle, including when the circle is being hidden.
		target_circle_prefab_.gameObject.SetActive( active );
		target_circle_prefab_.SetHeight();
	}


	//---------------------------------------
	// ゲージ属性アイコンカラー設定
	//---------------------------------------
	void SetAttribute()
	{
		//属性なしなら灰色の四角 属性ありなら属性のアイコンをだす
		if (character.CharaParam.attribute_attack_ == Attribute.Non) {
			// With no attack attribute only the icon is hidden; the outline keeps whatever colour
			// it already had.
			main_attribute_sprite.gameObject.SetActive(false);
		} else {
			main_attribute_sprite.gameObject.SetActive(true);
			// The attribute's integer value is padded to two digits, so value 3 gives
			// "battle_elements_icon_03".
			string file_name = "battle_elements_icon_" + ((int)character.CharaParam.attribute_attack_).ToString("D2");
			//  ファイル名はアトラス名もいれないでね
			main_attribute_sprite.spriteName = file_name;
			main_attribute_outline_sprite.color = GetAttributeOutlineColor(character.CharaParam.attribute_attack_);
		}
	}

	//! カーソルオブジェクトの出し入れ;
	public void SetActorsCursor(bool flag)
	{
		actors_cursor.SetActive(flag);
	}

	//! 属性のコマンドのカラーを取得;
	Color32 GetAttributeOutlineColor(Attribute attribute_kind)
	{
		// Any attribute not listed here, including Non, falls back to opaque white.
		switch (attribute_kind) {
		case Attribute.Fire	:
			return new Color32(212,14	, 15	,255);	// HEX D40E0F

		case Attribute.Water:
			return new Color32(39 ,166	, 214	,255);	// HEX 27A6D6

		case Attribute.Wind	:
			return new Color32(40,230	, 81	,255);	// HEX 28E651

		case Attribute.Shine:
			return new Color32(239,204	, 13	,255);	// HEX EFCC0D

		case Attribute.Dark	:
			return new Color32(164,90	, 255	,255);	// HEX A45AFF

		default:
			return new Color32(255,255	, 255	,255);	// White	
		}
	}
	#region 攻撃対象の時に出て来るやつ（対象がわかりやすいのあるやつ　赤リング）
	//! 攻撃対象の時に出て来るやつ（対象がわかりやすいのあるやつ　赤リング）
	//! SwitchCursor(bool flag)から呼び出し
	//! CursorMarker（本体側から行われる　Battle.csとかButtonとかからalpha_control_.cs;
	public void SetCursorMarker(bool cursor_active)
	{
		// Kinds ordered at or after kEnemy in CharacterKind never show the marker, whatever the
		// caller passes, so this depends on the enum's order.
		if( character.KIND >= CharacterKind.kEnemy) {
			cursor_active = false;
		}
		target_marker_object.SetActive(cursor_active);
	}
	#endregion

	//! 名前のアルファ値  キャラの死亡時と攻撃不可能になったとき;
	public void SetHpGaugeCharacterNameAlpha(float alpha_value = 0f)
	{
		Color dest_color = name_default_color_;
		// An alpha of 0 means restore: the default colour is used unchanged, so passing 0 resets
		// the name rather than hiding it. Any other value keeps the RGB and replaces the alpha, so
		// 0.5 gives half transparency.
		if (alpha_value != 0f) {
			dest_color = new Color(name_default_color_.r, name_default_color_.g, name_default_color_.b, alpha_value);
		}
		character_name_label_.color = dest_color;
	}
	#endregion

	#region MARKER関連関数
	public void SetBuffIcon(ConditionKind icon_kind, int buff_enable_turn)
	{
		int icon_int = (int)icon_kind;
		// The icon's enum value is padded to five digits, so value 12 gives
		// "condition_icon_00012".
		string file_name = "condition_icon_" + icon_int.ToString("D5");

		UISprite spr = Instantiate(buff_icon_prefab_) as UISprite;
		spr.spriteName = file_name;
		// The prefab's BuffIconControl is appended last, so its list index is its slot.
		buff_icons_.Add(spr.GetComponent<BuffIconControl>());
		spr.transform.parent = buff_parent_;
		spr.transform.localScale = Vector3.one;
		// Each new icon overwrites the shared spacing step with its own width.
		buff_icon_size_ = spr.width;
		//消去される、したとき、Arrayが-にならないように予め-1する
		int icon_number = buff_icons_.Count - 1;
		// Later icons go deeper: slot 0 gets depth -8 and slot 2 gets -10.
		spr.depth = -8 - icon_number;
		buff_icons_[icon_number].SetIconPosition(GetIconPosition(icon_number));
		spr.gameObject.SetActive(true);

		//表記タイプを判別する
		IconRenderType check_type = ui_control.battle_main.battle_system_control.condition_manager_.CheckIconTypeBuffDebuff(icon_kind);
		string turn_number_text;
		//バフ デバフだったら　数字の後に%をつける
		if (check_type == IconRenderType.POWER) {
			// POWER icons show a percentage, so 30 becomes "30%"; other types show the bare turn
			// count.
			turn_number_text = buff_enable_turn.ToString();
			turn_number_text += "%";
		}
		else {//持続タイプ
			turn_number_text = buff_enable_turn.ToString();
		}

		SetBuffIconTurnText(icon_number, turn_number_text);
	}

	//! バフアイコンのターン数のText
	public void SetBuffIconTurnText(int target_icon_number, string string_render)
	{
		// target_icon_number is the current list index, and that index shifts after
		// RemoveBuffIcon.
		buff_icons_[target_icon_number].turn_number_label = string_render;

		//idleステート以外はアイコンのデプスを変更する
		int depth = 4;
		// For kinds ordered at or after kEnemy, the label goes to -7 minus the slot, one above its
		// sprite (slot 2: sprite -10, label -9). Other kinds keep the label at depth 4.
		if 	( character.KIND >= CharacterKind.kEnemy ) {
			//敵味方 どっちもCharaの下に表示させる
			depth = - 7 - target_icon_number;
		}

		buff_icons_[target_icon_number].SetDepth  = depth;
	}

	//! 状態異常アイコンの座標取得;
	Vector3 GetIconPosition(int icon_number)
	{
		// base param
		// initial position
		float half_icon = (float)buff_icon_size_;
		// Icons run left to right from x 18, each step being one icon width plus 2; with width 20,
		// slot 2 sits at x 62, y -10.
		Vector3 set_position = new Vector3(18 + icon_number * (half_icon + 2), -10f, 0f);
		return set_position;
	}

	//! 状態異常解除   スキルがおわったときに変動する;
	public void RemoveBuffIcon(int num)
	{
		//template Destroy
		GameObject obj = null;
		obj = buff_icons_[num].gameObject;
		// Removed before repositioning so that the loop below closes the gap and each later icon
		// moves down one slot.
		buff_icons_.RemoveAt(num);
		//!  消したらこのオブジェクトを消す;
		Destroy(obj);

		//Set new position
		for (int i = 0; i < buff_icons_.Count; i++) {
			buff_icons_[i].SetIconPosition(GetIconPosition(i));
		}
	}
	#endregion

	#region HPゲージの座標取得
	//!  MayaCamera取ってきて補正をかけて表示座標を取得し反映させる;
	void LateUpdate()
	{
		// LateUpdate runs after all Update calls, so the gauge follows Target's movement in this
		// frame; nothing happens until Init sets Target.
		if (Target != null) {
			SetHpGaugePosition();
			// At zero HP the bar is no longer refreshed here, so the death branch in SetHP only
			// fires from outside calls.
			if (character.CharaParam.hp_ > 0) {
				//! HP MP反映
				UpdateHpGauge();
			}
		}
	}

	//! 残りHP、MP反映
	public void DisplayHPgauge(bool flag)
	{
		// SetActive is only called when the state differs, so passing the same value every frame
		// costs nothing.
		if (gaugeObjectParent.activeSelf != flag) {
			gaugeObjectParent.SetActive(flag);
		}
	}

	void UpdateHpGauge()
	{
		// HP
		SetHP (character.CharaParam.hp_);
		// Visibility is only re-evaluated while the model is active in the hierarchy; otherwise
		// the gauge keeps its last state.
		if ( character.model_root_.gameObject.activeInHierarchy) {
			SetHpGaugeEnable();
		}
	}
	//! 座標位置
	void SetHpGaugePosition()
	{
		// Projects Target to screen pixels with the main camera, then back into world space
		// through the UI camera; z is pinned to 2.5 after the conversion.
		Vector3 scr = mainCamera.WorldToScreenPoint(Target.position);
		scr = uiCamera.ScreenToWorldPoint(scr);
		scr.z = 2.5f;
		tf_.position = scr;
	}

	//! 黒枠どかし
	void SetHpGaugeEnable()
	{
		// 黒追加
		if(mainCamera.transform.InverseTransformPoint(Target.position).z < 0.0f) {
			// A negative z in main-camera local space means the target is behind the camera, where
			// its screen projection does not match what is seen, so the gauge is hidden.
			DisplayHPgauge(false);
		}else{
			DisplayHPgauge(true);
		}
	}
	#endregion
}
