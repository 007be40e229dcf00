/*
 * Shows one synthesis recipe. SetPlateData spawns a material icon and a result icon from the pool,
 * fills the name and count labels from the player's items, and enables the synthesis button only
 * when enough material is held. TextRevise refreshes the counts and the button state later. A
 * press hands the recipe, the plate's local position and the plate itself to the stored callback.
 * Awake must run before SetPlateData, because it caches the user parameters that every count
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynthesisPlate : MonoBehaviour
{
	//コールバッククラス
	PushButtonCallBack call_back_ = null;
	//ゲームシステム
	private GameSystem game_system_ = null;
	//ユーザーパラメータ(主にアイテム判別で使用)
	private UserParam user_param_ = null;
	//プール
	private PoolSystem pool_ = null;
	//データ
	protected RecipeData data_ = null;
	//アイテムパラメータ
	private UserItemParam item_param_ = null;

	//テキストキー
	private string base_text_key_ = string.Empty;

	//生成した画像アイコンの生成リスト
	List<Transform> spawn_list_ = new List<Transform>();

	//合成ボタンが押せるかどうか
	public bool Synthesis_flag_ = true;

	//素材画像生成場所
	[SerializeField]
	private Transform spawn_common_icon_ = null;
	//素材画像アイコンの親
	[SerializeField]
	private Transform material_icon_parent_ = null;
	//結果画像アイコンの親
	[SerializeField]
	private Transform result_icon_parent_ = null;
	//アイテム名
	[Space(10)]
	[SerializeField]
	private UILabel result_item_name_ = null;
	[SerializeField]
	private UILabel result_create_count_ = null;
	[SerializeField]
	private UILabel result_item_count_ = null;
	//素材アイテム名
	[SerializeField]
	private UILabel material_item_name_ = null;
	//素材アイテム数
	[SerializeField]
	private UILabel material_item_count_ = null;
	//ボタン表示アイテム使用専用数
	[Space(10)]
	[SerializeField]
	private UILabel button_item_count_ = null;
	//ボタンオブジェクト
	[SerializeField]
	private Common.UI.ButtonObj button_obj_ = null;
	//ボタン当たり判定
	[SerializeField]
	private BoxCollider button_collider_ = null;

	void Awake()
	{
		//ゲームシステム取得
		game_system_ = GameSystem.instance;
		//ユーザーパラメータ取得
		user_param_ = game_system_.data_system.user_param;
		//テキストキー取得
		base_text_key_ = "item_name_";
	}

	//プレート情報を外部から取得
	public void SetPlateData(RecipeData data, PushButtonCallBack call_back)
	{
		// The previous icons are despawned before the new ones are spawned, so a plate reused for
		// another recipe holds only the two icons added here.
		data_ = data;
		call_back_ = call_back;
		//プールシステムの取得
		pool_ = game_system_.pool_system;

		//画像生成
		//前回生成した画像を消す
		DespawnedIcon();
		//ボタンが押せないように
		Synthesis_flag_ = false;
		//画像生成
		Transform trans_ = null;
		//素材画像生成と設定
		trans_ = pool_.Spawn("Menu", spawn_common_icon_, Vector3.zero, Quaternion.identity, material_icon_parent_);
		// Both icons are scaled to 125 by 125 with their text hidden. The material icon is drawn
		// at depth 20 and the result icon at depth 8.
		trans_.localPosition = new Vector3(135, 12, 0);
		trans_.localScale = Vector3.one;
		MenuCommonIcon icon = trans_.GetComponent<MenuCommonIcon>();
		icon.SetIconScale(125, 125);
		icon.SetIconDepth(20);
		icon.icon_text_.enabled = false;
		icon.SetIcon(data.material_id_, false);
		spawn_list_.Add(trans_);
		//結果画像生成と設定
		trans_ = pool_.Spawn("Menu", spawn_common_icon_, Vector3.zero, Quaternion.identity, result_icon_parent_);
		trans_.localPosition = new Vector3(-469, 12, 0);
		trans_.localScale = Vector3.one;
		icon = trans_.GetComponent<MenuCommonIcon>();
		icon.SetIconScale(125, 125);
		icon.SetIconDepth(8);
		icon.icon_text_.enabled = false;
		icon.SetIcon(data.result_id_, false);
		spawn_list_.Add(trans_);

		//テキスト生成
		TextManager text_manager = game_system_.text_manager;
		//素材名を取得する
		foreach(UserItemParam param in user_param_.item_list)
		{
			//アイテムのタイプが同一の時値を処理する
			if(data.material_id_ == param.id)
			{
				//テキストキー生成
				string key = base_text_key_ + data_.material_id_.ToString();
				//アイテム名を設定する
				material_item_name_.text = text_manager.GetTextData(key).text;
				//所持アイテムを設定する
				//所有アイテム数テキスト
				item_param_ = user_param_.get_item_data(data.material_id_);
				material_item_count_.text = LimitOfNumber(item_param_.item_count);
				//処理を抜ける
				break;
			}
		}
		//結果を取得する
		foreach(UserItemParam param in user_param_.item_list)
		{
			//アイテムのタイプが同一の時値を処理する
			if(data.result_id_ == param.id)
			{
				//テキストキー生成
				string key = base_text_key_ + data_.result_id_.ToString();
				//アイテム名を設定する
				result_item_name_.text = text_manager.GetTextData(key).text;
				//所持アイテムを設定する
				result_item_count_.text = LimitOfNumber(user_param_.get_item_data(data.result_id_).item_count);
				//生成数を設定する
				result_create_count_.text = LimitOfNumber(data.result_num_);
				//処理を抜ける
				break;
			}
		}

		//アイテムボタン用素材数設定
		button_item_count_.text = data.material_num_.ToString();

		//ボタンの挙動を変える
		SetButtonInactive();
	}

	//上限の数だけ表示
	private string LimitOfNumber(int number)
	{
		string text = string.Empty;

		// Caps the display at six digits. 1234567 gives "999,999+", 12345 gives "12,345" with the
		// culture's group separator, and zero or any negative value gives "0".
		if(number > 999999)
			{
				text = "999,999+";
			}
		else
			if(number > 0)
			{
				text = number.ToString("#,0");
			}
			else
			{
				text = "0";
			}

		return text;
	}

	//外部からのテキスト再表示
	public void TextRevise()
	{
		//素材所持アイテム表示
		material_item_count_.text = LimitOfNumber(user_param_.get_item_data(data_.material_id_).item_count);
		//結果所持アイテム表示
		result_item_count_.text = LimitOfNumber(user_param_.get_item_data(data_.result_id_).item_count);

		//ボタンの挙動を変える
		SetButtonInactive();
	}

	//製作用素材と製作情報によって押せるかどうかを決める
	private void SetButtonInactive()
	{
		//所持アイテム数が指定のボタン使用数以上のとき
		if(data_.material_num_ <= user_param_.get_item_data(data_.material_id_).item_count)
		{
			//ボタンが押せるように
			Synthesis_flag_ = true;
			// Needing 3 with 5 held enables the button and shows the count in black. With 2 held,
			// the button is disabled, the count turns red and the button collider is switched off.
			button_obj_.function_state = true;
			material_item_count_.color = Color.black;
			button_collider_.enabled = true;
		}
		else
		{
			//ボタンが押せないように
			Synthesis_flag_ = false;
			button_obj_.function_state = false;
			material_item_count_.color = Color.red;
			button_collider_.enabled = false;
		}
	}

	public void SetPlateCollider(bool value)
	{
		// Toggles only the collider; Synthesis_flag_ and the button's function state stay as they
		// are.
		button_collider_.enabled = value;
	}

	//ボタンが押された時
	public void PushButton()
	{
		//ボタンでのコールバックがあるかどうか
		if(call_back_ != null)
		{
			call_back_(data_, transform.localPosition, this);
		}
	}

	private void DespawnedIcon()
	{
		// Uses pool_, which SetPlateData assigns before its first call to this method.
		foreach(Transform trans in spawn_list_)
		{
			//生成した素材画像を消す
			pool_.Despawn("Menu", trans);
		}
		//消した画像を生成リストから消す
		spawn_list_.Clear();
	}
}
