/*
 * Shows one party character in the strategy menus: a pooled character icon, an HP gauge, a
 * gray-out overlay for a fallen unit and a weapon attribute mark. SetCharacter builds the display
 * once from dictionary lookups and keeps the data for long taps. UpdateHP starts a coroutine that
 * tweens HP from the data's current value to the battle parameter's HP. Each tween step writes the
 * value back into that same data object through UpGauge and redraws the gauge. Buttons are
 * switched off while it runs, and the stored callback fires one second after the tween ends.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuStrategyCharacterIcon : MonoBehaviour {
	// マスタパネル用で使っています。構造的に良くないです。
	public System.Action<StrategyCharacterData> long_tap_call_back_ = null;

	//こちらはユニットアイコン
	[SerializeField]
	//これ指定するだけで、あとはmenu_charactericonが行う。
    private Transform icon_trans_;

	//HPゲージ
	[SerializeField]
	private UISprite hp_gauge_;

	// リーダー殺す
	[SerializeField]
	protected UISprite leader_;
	
	//グレーアウトするguiTex
	[SerializeField]
	private GameObject gray_out_;

	//HPゲージの横幅
	[SerializeField]
	private float hp_gauge_width_;

	//ステータス変更時のゲージアニメーション
	[SerializeField]
	private VolumAnimation animation_;

	[SerializeField]
	private UISprite main_attribute_sprite;

	/// <summary>
	/// data_ is the object being animated by HPGaugeAnimation and rewritten by UpGauge;
	/// character_data_ is what SetCharacter stored for long taps.
	/// </summary>
	private StrategyCharacterData data_;
	private StrategyEndHPGaugeCallBack call_back_;
	private StrategyCharacterData character_data_;

	/// <summary>
	/// Used as the play speed of every HP tween; being static, one value is shared by all icons.
	/// </summary>
	private static float animation_max_speed_ = 3.0f;

	/// <summary>
	/// デストロイ時呼び出し
	/// DataReloadを利用しているため
	/// もしほかの方法で処理を変えるならばこちらを削除
	/// </summary>
	void Despawn()
	{
		// Once cleared, a long tap does nothing until the field is assigned again.
		long_tap_call_back_ = null;
	}

	/// <summary>
	/// キャラクターのセットアップを行います
	/// </summary>
	public void SetCharacter(StrategyCharacterData data)
	{
		character_data_ = data;
		DataSystem data_system = GameSystem.instance.data_system;

		//データ取得
		DictionaryCostume dictionary_costume = data_system.dictionary_data_system.GetCostumeDictionary(data.costume_.id);
		DictionaryCharacter dictionary_character = data_system.dictionary_data_system.GetCharacterDictionary(dictionary_costume.character_id_);
		Transform trans = null;
		MenuCharacterIcon icon = null;

		Debug.Log(dictionary_character.icon_name);

		// Every call spawns a fresh icon and parents it here; this method despawns nothing, so a
		// second call adds a second icon.
		trans = GameSystem.instance.pool_system.Spawn("Menu", icon_trans_, Vector3.zero, Quaternion.identity, null);
		trans.SetParent(transform);
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		icon = trans.GetComponent<MenuCharacterIcon>();
		icon.SetIcon(dictionary_character.id,false);
		trans.GetComponent<Common.UI.ButtonObj>().enabled = false;

		//hpゲージのセット
		SetHPGauge(data);

		//攻撃属性のセット
		DictionaryWeapon dictionary_weapon = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary(data.weapon_.id);

		// At zero or negative HP the overlay is shown and the width is forced to 0, replacing what
		// SetHPGauge just set (which would be negative for negative HP).
		if(data.now_hp_ <= 0)
		{
			gray_out_.SetActive(true);
			hp_gauge_.width = 0;
		}
		else
		{
			gray_out_.SetActive(false);
		}

		if(dictionary_weapon.attribute == DictionaryWeapon.ATTRIBUTE.kNONE)
		{
			//NONEならば非アクティブ
			main_attribute_sprite.gameObject.SetActive(false);
		}else{
			//NONEでないならば各属性に対応
			main_attribute_sprite.gameObject.SetActive(true);
			// The enum value is padded to two digits, e.g. attribute value 3 gives
			// "battle_elements_icon_03".
			string sprite_name = "battle_elements_icon_" + ((int)dictionary_weapon.attribute).ToString("D2");
			main_attribute_sprite.spriteName = sprite_name;
		}

		// The leader marker is hidden on every setup and nothing in this class shows it again.
		leader_.gameObject.SetActive(false);
	}

	//hpゲージの横幅を更新します
	/// <summary>
	/// HPゲージのゲージを設定する
	/// </summary>
	/// <param name="data">戦略キャラクターのデータ</param>
	public void SetHPGauge(StrategyCharacterData data)
	{
		// Width scales with the HP ratio and is truncated by the int cast, e.g. 300/1000 HP with a
		// full width of 200 gives 0.3 × 200 = 60.
		float per = (float)data.now_hp_ / (float)data.max_hp_;
		hp_gauge_.width = (int)(hp_gauge_width_ * per);
	}

	//HPアニメーションを行います
	/// <summary>
	/// HPゲージが更新されたときに呼ぶと、ゲージアップの演出をしてくれます
	/// </summary>
	/// <param name="data">変更後の戦略キャラのデータ</param>
	/// <param name="value">変更&回復量</param>
	/// <param name="param_">変更後の戦闘キャラのパラメータデータ</param>
	/// <param name="call_back">演出後に呼び出すデリゲート</param>
	/// <param name="effect">戦闘中に付けていた回復エフェクトPrefabのTransform</param>
	public void UpdateHP(StrategyCharacterData data, int value, BattleParam.CharacterParam param_, StrategyEndHPGaugeCallBack call_back, Transform effect)
	{
		// Kept in a field rather than passed down, so a second UpdateHP before the first ends
		// replaces the callback that the earlier coroutine will call.
		call_back_ = call_back;
		StartCoroutine(HPGaugeAnimation(data, value, param_, effect));
	}

	/// <summary>
	/// HPゲージアニメーションを妥当する
	/// </summary>
	/// <returns>The gauge animation.</returns>
	/// <param name="data">戦略キャラクターのデータ</param>
	/// <param name="value">戦闘パラメータに設定する値（減らしたい値）</param>
    /// <param name="param_">戦闘パラメータ</param>
    /// <param name="effect">エフェクト</param>
	IEnumerator HPGaugeAnimation(StrategyCharacterData data, int value, BattleParam.CharacterParam param_, Transform effect)
	{
		PoolSystem system = GameSystem.instance.pool_system;
		Transform trans = null;

		data_=data;
		// Each tween tick goes to UpGauge, which writes into the caller's data object, so its
		// now_hp_ ends at the tween's final value.
		animation_.OnTween = UpGauge;
		animation_.param_start_ = data.now_hp_;
		animation_.param_end_ = param_.hp_;
		animation_.playSpeed = animation_max_speed_;

		// Input is turned off for the animation; this coroutine does not turn it back on.
		GameSystem.instance.button_system.state = ButtonState.Off;

		if (effect != null)
		{
		// The effect is spawned from the pool, then moved under the gauge so it sits at the
		// gauge's origin; RenderFrontThanNGUI is added to it on each spawn.
		trans = system.Spawn("Menu", effect, Vector3.zero, Quaternion.identity, transform);
		trans.SetParent(hp_gauge_.transform);
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.gameObject.AddComponent<RenderFrontThanNGUI>();
		}
		animation_.play();

		// Skips one frame after play() before the first isEnd check.
		yield return null;

		while(true)
		{
			if (animation_.isEnd())
			{
				break;
			}

			yield return null;
		}
		
		// One-second hold after the gauge stops, before the callback runs.
		yield return new WaitForSeconds(1f);
		if(call_back_!=null){
			call_back_();
		}
		
	}

	/// <summary>
	/// HPゲージアニメーションの処理関数
	/// </summary>
	/// <param name="value">Value.</param>
	void UpGauge(float value)
	{
		data_.now_hp_=(int)value;
		SetHPGauge(data_);
	}

	/// <summary>
	/// 使われているか分からないが
	/// グレーアウトするところ。
	/// </summary>
	public void DownIcon()
	{
		gray_out_.SetActive(true);
		hp_gauge_.width = 0;
	}

	/// <summary>
	/// 使われているか分からないが
	/// 使われていそうな匂いがすごい
	/// </summary>
	public void TapIcon()
	{
	}

	public void LongTapIcon() {
		if (long_tap_call_back_ != null) {
			long_tap_call_back_(character_data_);
		}
	}

}
