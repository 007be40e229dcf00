/*
 * Plays the reveal sequence for a newly obtained costume or weapon. StartEffect reads master data
 * for the id, picks effect and background variants by rarity, spawns the capsule and background,
 * and starts WaitOpenCapsule. WaitOpenCapsule then drives the steps: the capsule wait, an optional
 * still sequence (fade, load the still and model, show the name, wait for a tap, shrink the
 * still), the camera animations, the card and star effects, and the character motion. Taps go
 * through OnClick to Skip, which uses new_get_step_ to end the current timed step early or, in the
 * last steps, rush the animations, stop sounds and run the callback. Pooled objects share the
 * "GetNewMemoria" tag, so OnDespawned can return them all at once and destroy the instantiated
 * ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Throughout the class, item_kind_ 2 goes through costume data and item_kind_ 3 goes through
/// weapon data; any other kind is rejected in StartEffect.
/// </summary>
public class MenuGetNewMemoria : MonoBehaviour {
	// カプセル開封：レア版
	private const string se_capsule_open_rare_ = "se_mm_0018";
	// カプセル開封：ノーマル版
	private const string se_capsule_open_normal_ = "se_mm_0016";
	// スチル開放：全画面
	private const string se_still_light_ = "se_mm_0028";
	// スチル開放：小エフェクト
	private const string se_still_small_ = "se_mm_0029";

	/// <summary>
	/// 演出順
	/// </summary>
	private enum NewGetStep {
		/// <summary>
		/// Keep this order: Skip tests new_get_step_ &gt;= RarityAnim, so RarityAnim and ModelWait
		/// must stay last.
		/// </summary>
		Open,			// カプセルを開く
		StillEffect,	// スチルエフェクト演出
		StillWait,		// スチルをフェードアウトしてからタップを待つ
		StillEnd,		// タップ後
		RarityAnim,		// レア度アニメ再生中
		ModelWait,		// 3Dモデルのモーション終了後にタップ受付
	};
	/// <summary>
	/// Skip reads this to choose its branch, and WaitOpenCapsule and StateBeforeStill advance it.
	/// </summary>
	private NewGetStep	new_get_step_ = NewGetStep.Open;
	// スキップか(Statusの遷移はまたぎません)
	private bool		is_tap_ = false;

	/// <summary>
	/// WaitOpenCapsule polls this flag. StateOpenCapsule sets it after its timer, or
	/// SkipOpenCapsule sets it on a tap. The Coroutine handle is kept so the skip can stop the
	/// timer.
	/// </summary>
	private bool 							state_open_capsule_end_ = false;
	private Coroutine						state_open_capsule_ = null;
	/// <summary>
	/// Works the same way as the capsule pair, but for StateBeforeStill and SkipBeforeStill.
	/// </summary>
	private bool 							state_before_still_end_ = false;
	private Coroutine						state_before_still_ = null;

	/// <summary>
	/// 演出用エフェクト
	/// </summary>
	[SerializeField]
	private Transform[]	ef_card_front_;
	/// <summary>
	/// Spawned from ef_card_front_[effect_index_], so the front and back arrays need at least three
	/// entries.
	/// </summary>
	private Transform 	ef_card_front_tf_;
	[SerializeField]
	private Transform[]	ef_card_back_;
	private Transform 	ef_card_back_tf_;
	[SerializeField]
	private Transform[]	ef_star_;
	/// <summary>
	/// Spawned from ef_star_[rare_ - 1], so a rarity of 5 needs index 4 and the array needs five
	/// entries.
	/// </summary>
	private Transform	ef_star_tf_;
	// スチルの枠を生やすエフェクト
	[SerializeField]
	private Transform	ef_still_line_;
	private Transform	ef_still_line_tf_;
	// スチル登場時に周囲に散らばる星のエフェクト
	[SerializeField]
	private Transform	ef_still_small_;
	private Transform	ef_still_small_tf_;
	// スチルを広げるエフェクト
	[SerializeField]
	private Transform	ef_still_scale_;
	private Transform	ef_still_scale_tf_;
	/// <summary>
	/// NewGetStep.StillEnd copies the scale of this animated node onto still_parent_ each frame.
	/// </summary>
	private Transform	still_scale_base_;		// ef_still_scale_内でobjを広げて演出する

	[SerializeField]
	private Transform	still_label_tf_;	// スチルの名称

	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	private Transform[]	capsule_open_ef_;
	/// <summary>
	/// Created with Instantiate, not with the pool, so OnDespawned destroys it directly.
	/// </summary>
	private Transform 	capsule_open_tf_;
	/// <summary>
	/// Pooled under the "GetNewMemoria" tag, so DespawnAll returns it.
	/// </summary>
	private Transform		menu_back_tf_;
	[SerializeField]
	private Transform		menu_back_parent_;
	[SerializeField]
	private Transform		menu_back_prefab_;

	// スチルフェードイン・アウト
	[SerializeField]
	private MenuFade		menu_fade_fill_;
	[SerializeField]
	private BoxCollider 	menu_fade_col_;
	[SerializeField]
	private UISprite 		menu_fade_sprite_;
	/// <summary>
	/// Assigned in OnSpawned and again in StartEffect; OnDespawned needs one of them to have run
	/// first.
	/// </summary>
	PoolSystem		pool_;

	/// <summary>
	/// スチル関係
	/// </summary>
	[SerializeField]
	private GameObject	still_parent_;
	[SerializeField]
	private Transform	still_prefab_;
	/// <summary>
	/// Pooled still instance, despawned once the shrink loop in WaitOpenCapsule ends.
	/// </summary>
	private Transform	still_tf_;

	/// <summary>
	/// アイテムの名前
	/// </summary>
	[SerializeField]
	private GameObject	costume_name_;
	[SerializeField]
	private UILabel		costume_character_name_text_;
	[SerializeField]
	private UILabel		costume_name_text_;
	[SerializeField]
	private Transform	costume_rare_tf_;// レア度星表示用の座標用
	[SerializeField]
	private GameObject	weapon_name_;
	[SerializeField]
	private UILabel		weapon_name_text_;
	[SerializeField]
	private Transform	weapon_rare_tf_;// レア度星表示用の座標用

	/// <summary>
	/// 演出制御用
	/// </summary>
	[SerializeField]
	private Animator new_get_anim_;		// カプセルのアニメータ
	[SerializeField]
	private Animator new_get_bg_anim_;  // 背景のアニメータ

	/// <summary>
	/// 記憶ID
	/// </summary>
	private CostumeCategory category_ = CostumeCategory.General;
	/// <summary>
	/// マスターID
	/// </summary>
	private int		effect_index_ = 0;
	/// <summary>
	/// item_kind_ is the master id divided by 10000000; rare_ picks the sounds, effects, background
	/// and star variant.
	/// </summary>
	private int		item_id_ = 0;
	private int		item_kind_ = 0;
	private int		rare_ = 0;
	private int		character_id_ = 0;
	private string	item_name_ = "";
	private string	character_name_ = "";

	/// <summary>
	/// スチルへの参照を持つ変数
	/// </summary>
	private bool				still_get_ = false;
	private int					still_id_ = 0;
	/// <summary>
	/// The LoadStillEnd callback clears this flag, and StateBeforeStill waits on it.
	/// </summary>
	private bool				is_still_loading { get; set; }
	private StillController		still_ = null;
	/// <summary>
	/// Filled by SetStillSprite; when true, LoadStill reuses already_still_tex_ instead of loading
	/// the still by still_id_.
	/// </summary>
	private bool						still_already_load_ = false;
	private UITexture			already_still_tex_ = null;

	/// <summary>
	/// 武器やキャラクターのオブジェクトをロードする用
	/// </summary>
	private	CharacterResourcesManager			character_resouces_;	// キャラクター
	private ModelPrefabLoader					model_prefab_loader_;	// 武器種
	/// <summary>
	/// Set for the whole run of LoadModel, and both reveal paths wait on it.
	/// </summary>
	private bool								is_model_loading { get; set; }
	private DictionaryDataSystem				dic_data_system;

	/// <summary>
	/// モデルの管理オブジェクト
	/// </summary>
	[SerializeField]
	private Transform							model_root_;
	private Transform 							model_;
	/// <summary>
	/// Weapon pieces made with Instantiate; OnDespawned destroys each one and clears the list.
	/// </summary>
	private List<Transform>						weapon_models_ = new List<Transform>();
	[SerializeField]
	private Camera								ui_camera_;
	[SerializeField]
	private Camera								model_camera_;
	[SerializeField]
	private Camera								front_camera_;
	[SerializeField]
	private Transform							front_effect_root_;
	[SerializeField]
	private Transform							back_effect_root_;

	/// <summary>
	/// Invoked by Skip in the finishing steps, or right away by StartEffect when the id is neither
	/// kind.
	/// </summary>
	private Action call_back_;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake() {
	}

	/// <summary>
	/// プールシステムにスポーンされたたときに呼ばれる.
	/// </summary>
	private void OnSpawned() {
		// Creates the pool tag that every Spawn and Despawn call in this class uses.
		pool_ = GameSystem.instance.pool_system;
		pool_.CreateTag("GetNewMemoria");
	}

	/// <summary>
	/// プールシステムにデスポーンされたときに呼ばれる.
	/// </summary>
	private void OnDespawned() {
		// Returns every pooled background, effect and still under the tag; the capsule, the weapon
		// pieces and model_ were made with Instantiate and are destroyed below.
		pool_.DespawnAll("GetNewMemoria");
		this.new_get_anim_.enabled = false;
		this.new_get_bg_anim_.enabled = false;
		menu_fade_fill_.reset( false );
		GameSystem.instance.loading.end();
		costume_name_.gameObject.SetActive( false );
		weapon_name_.gameObject.SetActive( false );

		// The capsule is only ever scaled to zero by SkipOpenCapsule, so it is removed here.
		if(capsule_open_tf_ != null) {
			Destroy(capsule_open_tf_.gameObject);
		}
		if(character_resouces_ != null){
			character_resouces_.CharacterDespawn();
			character_resouces_ = null;
		}

		foreach(var m in weapon_models_){
			GameObject.Destroy(m.gameObject);
		}
		weapon_models_.Clear();

		if( model_prefab_loader_ != null) {
			model_prefab_loader_ = null;
		}

		if( model_ != null ) {
			GameObject.Destroy( model_.gameObject );
		}
		// Cleared so that a later StartEffect builds a new model under model_root_.
		model_ = null;
	}

    /// <summary>
    /// Loads the "sound_menu" sound list from "se/"; ReleaseSe clears the same list.
    /// </summary>
    public void LoadSe(){
        GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu");
    }

    public void ReleaseSe(){
        GameSystem.instance.sound_ctrl.SoundDataClear("sound_menu");
    }



	/// <summary>
	/// ガチャ用のメニュー遷移処理
	/// Finish or Skipまでを担当
	/// トランザクション周りの処理はしない
	/// </summary>
	/// 
	/// <param name="iteminfo">記憶情報.</param>
	public void StartEffect(int in_master_id, Action call_back){
		// Reveal with no still; still_get_ ends up false for costumes.
		StartEffect(in_master_id, false, call_back);
	}
	public void StartEffect(int in_master_id, bool in_get_still, Action call_back){

		this.transform.localPosition = Vector3.right * 5000.0f;

		// Resets the step so that the first taps reach SkipOpenCapsule.
		new_get_step_ = NewGetStep.Open;
		call_back_ = call_back;
		pool_ = GameSystem.instance.pool_system;
		dic_data_system = GameSystem.instance.data_system.dictionary_data_system;

		item_id_ = in_master_id;
		// Integer division gives the kind, e.g. 20001234 / 10000000 = 2 (costume) and 30000005 /
		// 10000000 = 3 (weapon).
		item_kind_ = in_master_id / 10000000;
		if (item_kind_ == 2) {
			DictionaryCostume l_dic_costume = dic_data_system.GetCostumeDictionary (in_master_id);
			rare_ = l_dic_costume.rare;
			character_id_ = l_dic_costume.character_id_;
			category_ = l_dic_costume.category_;

			// コスチューム名称取得
			TextManager.TextData l_text_data = null;
			string l_text_data_key = "character_cos_name_";
			l_text_data_key += in_master_id.ToString();
			l_text_data = GameSystem.instance.text_manager.GetTextData(l_text_data_key);
			item_name_ = l_text_data.text;

			// キャラクタ―名称取得
			TextManager.TextData l_text_data2 = null;
			string l_text_data_key2 = "character_full_name_";
			// Only the part of the id below 10000000 goes in, padded to two digits, e.g.
			// character_id_ 10000007 gives the key "character_full_name_07". If no text is found,
			// character_name_ keeps its previous value.
			l_text_data_key2 += (character_id_ % 10000000).ToString("D2");
			l_text_data2 = GameSystem.instance.text_manager.GetTextData(l_text_data_key2);
			if(l_text_data2 != null) {
				character_name_ = l_text_data2.text;
			}
		} else if (item_kind_ == 3) {
			DictionaryWeapon l_dic_weapon = dic_data_system.GetWeaponDictionary (in_master_id);
			rare_ = l_dic_weapon.rare;
			// 武器名称取得
			TextManager.TextData l_text_data = null;
			string l_text_data_key = "character_wp_name_";
			l_text_data_key += in_master_id.ToString();
			l_text_data = GameSystem.instance.text_manager.GetTextData(l_text_data_key);
			item_name_ = l_text_data.text;
		} else {
			// Not a costume or weapon: nothing is spawned, WaitOpenCapsule never starts, and the
			// callback runs at once.
			Debug.LogWarning("MenuGetNewMemoria not memoria master_id " + in_master_id);

			// 記憶ではないので閉じる
			this.rare_ = 1;
			this.item_name_ = string.Empty;

			if(this.call_back_ != null) {
				call_back_();
			}
			return;
		}

		// エフェクトを決める
		if (rare_ == 5) {
			effect_index_ = 2;
		} else if (rare_ == 4) {
			effect_index_ = 1;
		} else {
			effect_index_ = 0;
		}
		// スチルが再生できるか
		if (item_kind_ == 2) {
			if (in_get_still) {
				still_get_ = true;
				// The still id comes from the costume set entry keyed by the same master id.
				DictionaryCostumeset l_costume_set = dic_data_system.GetCostumesetDictionary (in_master_id);
				still_id_ = l_costume_set.still_id;
			} else {
				still_get_ = false;
				still_id_ = 0;
			}
		}

		PlaySEGachaOpenCapsuleFlash (rare_);

		// カプセル演出
		capsule_open_tf_ = Instantiate(capsule_open_ef_[ effect_index_ ]);
		capsule_open_tf_.parent = back_effect_root_;
		capsule_open_tf_.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		capsule_open_tf_.localScale = Vector3.one;

		// 背景
		int l_bg_index = 0;
		if(rare_ == 5){
			l_bg_index = 3;
		}
		else if (rare_ == 4){
			l_bg_index = 2;
		}
		else if (rare_ == 3){
			l_bg_index = 1;
		}

		// The background gets a UIPanel at depth 2 if it lacks one, and its whole hierarchy is
		// moved to the Background layer.
		menu_back_tf_ = pool_.Spawn("GetNewMemoria", menu_back_prefab_, new Vector3(), new Quaternion(), menu_back_parent_);
		menu_back_tf_.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		menu_back_tf_.localScale = Vector3.one;
		if(!menu_back_tf_.gameObject.GetComponent<UIPanel>()){
			menu_back_tf_.gameObject.AddComponent<UIPanel>();
		}
		GetNewMemoriaBackGround l_texture = menu_back_tf_.GetComponent<GetNewMemoriaBackGround>();
		l_texture.SetTextureName(l_bg_index);
		menu_back_tf_.gameObject.GetComponent<UIPanel>().depth = 2;
		SetLayerWithChild(menu_back_tf_, LayerMask.NameToLayer("Background"));

		// The name frames, still label and still stay hidden until a later step turns them on.
		SetBgFrameActive(false);
		still_label_tf_.gameObject.SetActive(false);
		still_parent_.SetActive(false);

		// Everything after this point is timed by WaitOpenCapsule and the coroutines it starts.
		StartCoroutine(WaitOpenCapsule());
	}




	/// <summary>
	/// スチル名表示、完了のステート前に登録しておく
	/// </summary>
	public void SetStillSprite(bool load, UITexture texture) {
		// Must be called before the still sequence reaches LoadStill to take effect; only
		// mainTexture is read from the texture that is passed in.
		this.still_already_load_ = load;
		this.already_still_tex_  = texture;
	}
	/// <summary>
	/// モデルを事前に読み込み済み
	/// </summary>
	public void SetModelAlreadyLoad(bool load) {
	}


	/// <summary>
	/// 背景と名称を表示
	/// </summary>
	private void SetBgActive(bool active) {
		// menu_back_tf_ is set in StartEffect, so this needs StartEffect to have run first.
		menu_back_tf_.gameObject.SetActive(active);
		SetBgFrameActive(active);
	}
	private void SetBgFrameActive(bool active) {
		// Both frames are hidden first, so at most one shows; any kind other than 2 or 3 leaves
		// both hidden.
		costume_name_.gameObject.SetActive( false );
		weapon_name_.gameObject.SetActive( false );
		if (this.item_kind_ == 2) {
			costume_name_.gameObject.SetActive( active );
		} else if (this.item_kind_ == 3) {
			weapon_name_.gameObject.SetActive( active );
		}
	}

	/// <summary>
	/// カプセルを開封するまでのウェイト
	/// </summary>
	private IEnumerator WaitOpenCapsule() {
		// 背景、カプセル、星を演出
		state_open_capsule_ = StartCoroutine(StateOpenCapsule ());
		while (!state_open_capsule_end_) {
			yield return null;
		}

		// アニメーションを開始
		new_get_anim_.enabled = true;
		new_get_anim_.speed = 0;
		new_get_bg_anim_.enabled = true;
		new_get_bg_anim_.speed = 0;

		// Only costumes started with in_get_still take the still path.
		if (CheckGetStill ()) {
			// スチル表示前のステート
			state_before_still_ = StartCoroutine (StateBeforeStill ());
			while(!state_before_still_end_) {
				yield return null;
			}

			// is_tap_ is cleared before waiting, so a tap made during the still fade does not
			// count here; Skip does nothing else in StillWait or StillEnd.
			new_get_step_ = NewGetStep.StillWait;
			is_tap_ = false;
			while (!is_tap_) {
				yield return null;
			}
			// Cleared again so that this tap is not seen by later steps.
			is_tap_ = false;

			new_get_step_ = NewGetStep.StillEnd;
			still_label_tf_.gameObject.SetActive (false);
			still_.SetBlackBack(false);

			GameSystem.instance.sound_ctrl.PlaySE(se_still_small_);
			ef_still_small_tf_ = pool_.Spawn ("GetNewMemoria", ef_still_small_, new Vector3 (), new Quaternion (), front_effect_root_);
			ef_still_small_tf_.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			ef_still_small_tf_.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			SetLayerWithChild (ef_still_small_tf_, LayerMask.NameToLayer ("UISUb"));

			ef_still_scale_tf_ = pool_.Spawn ("GetNewMemoria", ef_still_scale_, new Vector3 (), new Quaternion (), front_effect_root_);
			ef_still_scale_tf_.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			ef_still_scale_tf_.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			// If this child path is missing, the following lines have no node to read.
			still_scale_base_ = ef_still_scale_tf_.Find("body/g_still_scale");
			if(still_scale_base_ == null){
				Debug.Log("still_scale_base_ null");
			}
			still_scale_base_.localScale = Vector3.one;
				
			// The still follows the effect's shrinking node each frame. If that node's x scale
			// never drops to 0.0001 or below, this loop does not end.
			while (still_scale_base_.localScale.x > 0.0001f) {
				var s = still_scale_base_.localScale;
				still_parent_.transform.localScale = new Vector3(s.x , s.y, s.z);
				yield return null;
			}

			// Once shrunk, the still and both effects go back to the pool and still_parent_ is
			// hidden.
			if (still_tf_ != null) {
				pool_.Despawn ("GetNewMemoria", still_tf_, 0.0f);
				still_tf_ = null;
			}
			if (ef_still_small_tf_ != null) {
				pool_.Despawn ("GetNewMemoria", ef_still_small_tf_, 0.0f);
				ef_still_small_tf_ = null;
			}
			if (ef_still_scale_tf_ != null) {
				pool_.Despawn ("GetNewMemoria", ef_still_scale_tf_, 0.0f);
				ef_still_scale_tf_ = null;
			}
			still_parent_.SetActive(false);
		} else {
			// スチルのないアイテムのためここで前景部分演出の開始
			StartCoroutine(LoadModel());
			while (is_model_loading) { yield return null; }
			SetBgActive(true);
			ShowItemName();
		}

		// LoadModel turns the model camera off when it ends, so it is turned back on here before
		// the camera animations start.
		model_camera_.gameObject.SetActive(true);
		new_get_anim_.enabled = true;
		new_get_anim_.Play("cam_newget");
		new_get_anim_.speed = 1;
		new_get_bg_anim_.enabled = true;
		new_get_bg_anim_.Play("cam_newget_bg");
		new_get_bg_anim_.speed = 1;

		// The camera animations run for one second before the rarity effects appear.
		yield return new WaitForSeconds(1.0f);

		// NewItemAnime waits a frame before spawning anything, so the step moves to ModelWait
		// before the effects exist.
		new_get_step_ = NewGetStep.RarityAnim;

		StartCoroutine(NewItemAnime());

		new_get_step_ = NewGetStep.ModelWait;


		if (item_kind_ == 2) {
			// Costume reveals only; this uses character_resouces_ created by LoadModel.
			SetCharacterMotion();
		}

	}

	/// <summary>
	/// カプセルを開ける演出の制御
	/// </summary>
	private IEnumerator StateOpenCapsule() {
		state_open_capsule_end_ = false;

		// カプセル開く演出
		yield return new WaitForSeconds(1.1f);
		state_open_capsule_end_ = true;
	}
	private void SkipOpenCapsule() {
		if( state_open_capsule_ != null ) StopCoroutine(state_open_capsule_);
		if (capsule_open_tf_ != null) {
			// The capsule is hidden by scale, not removed; OnDespawned destroys it.
			capsule_open_tf_.localScale = Vector3.zero;
		}
		state_open_capsule_end_ = true;
	}


	/// <summary>
	/// スチルを開く演出の制御
	/// </summary>
	private IEnumerator StateBeforeStill() {
		state_before_still_end_ = false;

		// 画面フェードアウト
		menu_fade_fill_.gameObject.SetActive(true);
		Color fade_color = Color.white;
		// Fades to white at once and turns on the fade sprite in the same color.
		menu_fade_fill_.fade_out( fade_color , 0);
		menu_fade_sprite_.gameObject.SetActive(true);
		menu_fade_sprite_.color = fade_color;
		menu_fade_col_.enabled = false;
		// The first wait gives the fade time to start; after that the loop waits until is_fade is
		// false.
		yield return new WaitForSeconds(0.3f);
		while (menu_fade_fill_.is_fade) {
			yield return null;
		}
		// still_parent_ is reset to full scale because a previous reveal's shrink loop may have
		// left it near zero.
		still_parent_.SetActive(true);
		still_parent_.transform.localScale = Vector3.one;

		// スチル読み込み
		StartCoroutine( LoadStill() );
		while (is_still_loading) { yield return null; }

		// モデル読み込み
		StartCoroutine(LoadModel());
		while (is_model_loading) { yield return null; }

		// Until this point the step is still Open, so taps during the fade and loading only reach
		// SkipOpenCapsule.
		new_get_step_ = NewGetStep.StillEffect;

		// 画面フォトイン
		menu_fade_fill_.fade_in();
		SetBgActive(true);

		ShowItemName();

		// 文字演出
		still_label_tf_.gameObject.SetActive(true);
		// The still's name label stays on screen for 1.6 seconds before the frame effect starts.
		yield return new WaitForSeconds(1.6f);

		menu_fade_fill_.gameObject.SetActive(false);

		// スチル
		GameSystem.instance.sound_ctrl.PlaySE(se_still_light_);
		// The frame-line effect is moved to the UISUb layer, and the step ends one second later.
		ef_still_line_tf_ = pool_.Spawn("GetNewMemoria", ef_still_line_, new Vector3(), new Quaternion(), front_effect_root_);
		ef_still_line_tf_.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		ef_still_line_tf_.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		SetLayerWithChild(ef_still_line_tf_, LayerMask.NameToLayer("UISUb"));
		yield return new WaitForSeconds(1.0f);

		state_before_still_end_ = true;
	}
	private void SkipBeforeStill() {
		// Stopping here skips whatever steps are left, including the frame-line effect if it has
		// not spawned yet; WaitOpenCapsule then goes on to StillWait.
		if( state_before_still_ != null ) StopCoroutine(state_before_still_);

		menu_fade_fill_.gameObject.SetActive(false);
		ShowItemName();

		state_before_still_end_ = true;
	}

	/// <summary>
	/// Shows the frame that matches item_kind_ and fills it with the names StartEffect read.
	/// </summary>
	private void ShowItemName() {
		this.costume_name_.gameObject.SetActive( false );
		this.weapon_name_.gameObject.SetActive( false );
		if (this.item_kind_ == 2) {
			this.costume_name_.gameObject.SetActive( true );
			this.costume_name_text_.text = this.item_name_;
			this.costume_character_name_text_.text = this.character_name_;
		} else if (this.item_kind_ == 3) {
			this.weapon_name_.gameObject.SetActive( true );
			this.weapon_name_text_.text = this.item_name_;
		}
	}

	/// <summary>
	/// キャラクターのレアリティにあった演出モーションを設定
	/// </summary>
	private void SetCharacterMotion() {
		ResourcesDataSystem l_resource_data_system = GameSystem.instance.data_system.resources_data_system;

		ResourcesAvatar l_resource_avatar = l_resource_data_system.GetCharacterAvatarDictionary(character_id_);

		string l_anim_name = "idle";
		int l_eye = 0;				// 目パチ(瞬き)モーション
		int l_half_closed_eye = 0;  // 半開きの目モーション
		int l_mouth = 0;			// 口パク(ﾓｺﾞﾓｺ)モーション

		// The reaction comes from the character's avatar resources for the costume's category_;
		// any value other than Like, Normal or Hate falls to the touch motion.
		CharacterReaction l_reaction = l_resource_avatar.GetCharacterReaction(category_);

		switch(l_reaction) {
		case CharacterReaction.Like:
			l_anim_name = "happy";
			l_eye = 104;
			l_half_closed_eye = 204;
			l_mouth = 304;
			break;
		case CharacterReaction.Normal:
			l_anim_name = "reply";
			l_eye = 103;
			l_half_closed_eye = 203;
			l_mouth = 303;
			break;
		case CharacterReaction.Hate:
			l_anim_name = "think";
			l_eye = 112;
			l_half_closed_eye = 212;
			l_mouth = 312;
			break;
		default:
			l_anim_name = "touch";
			l_eye = 108;
			l_half_closed_eye = 208;
			l_mouth = 308;
			break;
		}

		// Plays the body animation, then crossfades the eye, half-closed-eye and mouth face
		// motions, each over 0.1 seconds.
		character_resouces_.motion_control.AnimatorPlay(l_anim_name, true);
		character_resouces_.motion_control.FaceCrossFade(l_eye, 0.1f);
		character_resouces_.motion_control.FaceCrossFade(l_half_closed_eye, 0.1f);
		character_resouces_.motion_control.FaceCrossFade(l_mouth, 0.1f);
	}

	/// <summary>
	/// スチルが再生できるアイテムか
	/// </summary>
	private bool CheckGetStill() {
		// A weapon never shows a still, even if still_get_ is left true from an earlier costume.
		if (item_kind_ == 2 && still_get_) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// アイテム獲得時の演出
	/// </summary>
	private IEnumerator NewItemAnime() {
		yield return null;

		// カードのエフェクト
		ef_card_front_tf_ = pool_.Spawn("GetNewMemoria", ef_card_front_[effect_index_], new Vector3(), new Quaternion(), front_effect_root_);
		ef_card_front_tf_.localPosition = Vector3.zero;

		ef_card_back_tf_ = pool_.Spawn("GetNewMemoria", ef_card_back_[effect_index_], new Vector3(), new Quaternion(), back_effect_root_);
		ef_card_back_tf_.localPosition = new Vector3( 0.0f, 0.0f, 1.0f );

		// 背景の星のエフェクト
		ef_star_tf_ = pool_.Spawn("GetNewMemoria", ef_star_[rare_ - 1], new Vector3(), new Quaternion(), front_effect_root_);

		// 該当部分のレアリティ値からレア枠のワールド座標を求める
		if (item_kind_ == 2) {
			// Maps the UI rarity anchor to the screen and then into the front camera's world, so
			// the stars land over that anchor. The screen z is the anchor's distance from the UI
			// camera.
			Vector3 pos = ui_camera_.WorldToScreenPoint(costume_rare_tf_.position);
			pos = front_camera_.ScreenToWorldPoint(pos);
			ef_star_tf_.position = pos;
		} else if (item_kind_ == 3) {
			Vector3 pos = ui_camera_.WorldToScreenPoint(weapon_rare_tf_.position);
			pos = front_camera_.ScreenToWorldPoint(pos);
			ef_star_tf_.position = pos;
		}
		ef_star_tf_.localScale = Vector3.one;

		// Cancels the parents' scale on x and y, e.g. a lossyScale of 0.5 gives a localScale of 2,
		// so the world size becomes 1; z keeps a local scale of 1.
		Vector3 scale = Vector3.one;
		scale.x = scale.x / ef_star_tf_.lossyScale.x;
		scale.y = scale.y / ef_star_tf_.lossyScale.y;
		ef_star_tf_.localScale = scale;
		ef_star_tf_.eulerAngles = new Vector3(0, 0, 10);
	}


	/// <summary>
	/// スキップ or 次へ
	/// </summary>
	private void OnClick() {
		// is_tap_ is set before Skip runs, so the tap-wait in WaitOpenCapsule sees it as well.
		is_tap_ = true;
		Skip ();
	}

	/// <summary>
	/// スキップ処理
	/// </summary>
	private void Skip() {
		if(new_get_step_ == NewGetStep.Open) {
			SkipOpenCapsule();
		} else if(new_get_step_ == NewGetStep.StillEffect) {
			SkipBeforeStill();
		} else if(new_get_step_ >= NewGetStep.RarityAnim || !CheckGetStill()) {
			model_camera_.gameObject.SetActive(true);
			// Speed 100 pushes both camera animations to their end almost at once.
			new_get_anim_.speed = 100;
			new_get_bg_anim_.speed = 100;

            // Stops the capsule and still sounds along with other menu sound ids.
            GameSystem.instance.sound_ctrl.StopSE (se_capsule_open_rare_);
            GameSystem.instance.sound_ctrl.StopSE (se_capsule_open_normal_);
            GameSystem.instance.sound_ctrl.StopSE (se_still_light_);
            GameSystem.instance.sound_ctrl.StopSE (se_still_small_);
			GameSystem.instance.sound_ctrl.StopSE ("se_mm_0015");
			GameSystem.instance.sound_ctrl.StopSE ("se_mm_0020");
			GameSystem.instance.sound_ctrl.StopSE ("se_mm_0021");
			GameSystem.instance.sound_ctrl.StopSE ("se_mm_0022");
			GameSystem.instance.sound_ctrl.StopSE ("se_mm_0023");

			if(call_back_ != null) {
				call_back_();
			}
		}
	}

	/// <summary>
	/// スチルプレハブを取得
	/// </summary>
	private IEnumerator LoadStill() {
		// The flag is set before spawning; the LoadStillEnd callback is the only thing that clears
		// it.
		is_still_loading = true;
		still_tf_ = pool_.Spawn("GetNewMemoria", still_prefab_, new Vector3(), new Quaternion(), still_parent_.transform);
		still_tf_.parent = still_parent_.transform;
		still_tf_.localPosition = Vector3.zero;
		still_tf_.localScale = Vector3.one;
		still_ = still_tf_.GetComponent<StillController>();
		if( !still_already_load_ ) {
			// スチル用テクスチャ読み込み
			still_.SetAssetName(still_id_, LoadStillEnd);
		} else {
			// The texture reuses the preloaded one and the flag is cleared at once; StillAnim also
			// gets LoadStillEnd as its callback.
			still_.texture.mainTexture = already_still_tex_.mainTexture;
			this.LoadStillEnd();
			still_.StillAnim(LoadStillEnd);
		}

		yield return null;
	}

	private void LoadStillEnd() {
		this.is_still_loading = false;
	}

	/// <summary>
	/// 3Dモデルの表示
	/// </summary>
	private IEnumerator LoadModel() {

		is_model_loading = true;

		if (item_kind_ == 2) {
			// キャラクター
			// モデル作成
			DictionaryDataSystem l_dic_data_system = GameSystem.instance.data_system.dictionary_data_system;
			DictionaryCostume l_costume = l_dic_data_system.GetCostumeDictionary (item_id_);
			// A fresh holder is created under model_root_; SetParent with false keeps its local
			// transform at identity.
			model_ = new GameObject("CharacterModel").transform;
			model_.SetParent(model_root_, false);
			character_resouces_ = model_.gameObject.AddComponent<CharacterResourcesManager>();
			// The avatar parameters come from the costume set keyed by the costume's avatar_id_,
			// not by the master id.
			AvatarParam avatar_set_data = l_dic_data_system.GetCostumesetDictionary(l_costume.avatar_id_).GetAvatarParam();
			StartCoroutine(character_resouces_.loadCoroutine(avatar_set_data, CharacterResourcesManager.ControlType.Normal, null));
			// Waits on is_load because loadCoroutine runs on its own coroutine.
			while(!character_resouces_.is_load) {
				yield return null;
			}

			character_resouces_.CharacterInitialize(CharacterResourcesManager.ControlType.Normal, false, false);

			// モデルの位置、回転、スケールを設定する
			float l_model_pos_x = 0.0f;
			float l_model_pos_y = -0.8f;
			float l_model_pos_z = -0.7f;
			// Fixed offsets place the body in front of the model camera at unit scale; spring
			// bones are reset after the move.
			character_resouces_.body_tf.localPosition = new Vector3(l_model_pos_x, l_model_pos_y, l_model_pos_z);
			character_resouces_.body_tf.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			character_resouces_.SpringBonePositionReset();
			SetLayerWithChild(character_resouces_.body_tf, LayerMask.NameToLayer("Character"));
			// The shadow is made fully transparent.
			character_resouces_.ShadowCtrl.shadow_alpha = 0.0f;

		} else if (item_kind_ == 3) {
			// 武器
			AvatarEquipment avatar_equipment = Instantiate( GameSystem.instance.data_system.resources_data_system.GetWeaponAvaterData(item_id_));
			DictionaryDataSystem l_dic_data_system = GameSystem.instance.data_system.dictionary_data_system;
			DictionaryWeapon l_dic_weapon = l_dic_data_system.GetWeaponDictionary (item_id_);

			// モデル作成
			model_ = new GameObject("WpModel").transform;
			model_.SetParent(model_root_, false);
			model_prefab_loader_ = model_.gameObject.AddComponent<ModelPrefabLoader>();
			// Waits on is_loading before the weapon pieces are created.
			StartCoroutine(model_prefab_loader_.LoadAvatarModel(avatar_equipment));
			while(model_prefab_loader_.is_loading) {
				yield return null;
			}

			{
				// Counts the pieces, so that paired weapons (Knuckle, TwoHandGun) use one pose for
				// the first piece and another for every later piece.
				int l_equip_count = 0;
				foreach( SetObject obj_param in avatar_equipment.setObjectList ){
					Transform set_trs = Instantiate(obj_param.set_gameobject).transform;
					// Each piece waits one frame after it is created.
					yield return null;

					// モデルの位置、回転、スケールを設定する
					float l_model_pos_x = 0.0f;
					float l_model_pos_y = -0.2f;
					float l_model_pos_z = -1.0f;
					// This multiplier is applied after the switch, e.g. Katana 0.6 × 1.7 = 1.02
					// and LargeSword 0.3 × 1.7 = 0.51.
					float model_scale = 1.7f;
					set_trs.parent = model_prefab_loader_.transform;

					switch(l_dic_weapon.weapon_kind){
						// 両手剣.
						case Weapon.Katana :
							set_trs.localPosition = new Vector3(l_model_pos_x, l_model_pos_y, l_model_pos_z);
							set_trs.localScale = new Vector3(0.6f, 0.6f, 0.6f);
							set_trs.eulerAngles = new Vector3(70, 90, 0);
							break;

						// 槍.
						case Weapon.Spear :
							set_trs.localPosition = new Vector3(l_model_pos_x, l_model_pos_y + 0.2f, l_model_pos_z);
							set_trs.localScale = new Vector3(0.4f, 0.4f, 0.4f);
							set_trs.eulerAngles = new Vector3(70, 90, 0);
							break;

						// その他(ﾊﾝﾏｰ)
						case Weapon.Hammer :
							set_trs.localPosition = new Vector3(l_model_pos_x, l_model_pos_y + 0.05f, l_model_pos_z);
							set_trs.localScale = new Vector3(0.4f, 0.4f, 0.4f);
							set_trs.eulerAngles = new Vector3(70, 90, 0);
							break;

						// 武者籠手
						case Weapon.Knuckle :
							if( l_equip_count == 0 ) {
								set_trs.localPosition = new Vector3(l_model_pos_x + 0.15f, l_model_pos_y + 0.4f, l_model_pos_z);
								set_trs.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								set_trs.eulerAngles = new Vector3(0.0f, 120, -45);
							} else {
								set_trs.localPosition = new Vector3(l_model_pos_x, l_model_pos_y + 0.4f, l_model_pos_z);
								set_trs.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								set_trs.eulerAngles = new Vector3(0.0f, -50, 40);
							}
							break;

						// 銃.
						case Weapon.TwoHandGun :
							if( l_equip_count == 0 ) {
								set_trs.localPosition = new Vector3(l_model_pos_x - 0.1f, l_model_pos_y + 0.1f, l_model_pos_z - 0.05f);
								set_trs.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								set_trs.eulerAngles = new Vector3(20, -60, 0);
							} else {
								set_trs.localPosition = new Vector3(l_model_pos_x + 0.1f, l_model_pos_y + 0.1f, l_model_pos_z + 0.05f);
								set_trs.localScale = new Vector3(1.0f, 1.0f, 1.0f);
								set_trs.eulerAngles = new Vector3(20, 120, 0);
							}

							break;

						// その他(大剣)
						case Weapon.LargeSword :
						// LargeSword and any kind not listed above share this pose.
						default:
							set_trs.localPosition = new Vector3(l_model_pos_x, l_model_pos_y + 0.1f, l_model_pos_z);
							set_trs.localScale = new Vector3(0.3f, 0.3f, 0.3f);
							set_trs.eulerAngles = new Vector3(70, 90, 0);
							break;
					}
					set_trs.localScale = new Vector3(set_trs.localScale.x * model_scale, set_trs.localScale.y * model_scale, set_trs.localScale.z * model_scale);

					//モデルの出力もとをメニューカメラだけに向ける
					SetLayerWithChild(set_trs, LayerMask.NameToLayer("Character"));

					// シェーダの変換
					Utility.FindSetShader(set_trs);
					// Kept so OnDespawned can destroy each piece.
					weapon_models_.Add(set_trs);
					l_equip_count++;
				}
			}
		} else {
			Debug.LogWarning("Invalid Type");
		}

		// Turned off here on every path; WaitOpenCapsule or Skip turns it back on.
		model_camera_.gameObject.SetActive(false);

		// Cleared only at the very end, so both callers wait until every weapon piece is placed.
		is_model_loading = false;
		yield return null;
	}

	/// <summary>
	/// 子含めて強制的に特定のレイヤーにする
	/// </summary>
	private void SetLayerWithChild(Transform in_start, int in_layer){
		// Sets the layer on this object, then recurses into every child so the whole subtree
		// shares it.
		in_start.gameObject.layer = in_layer;
		foreach (Transform l_getFloor in in_start) {
			SetLayerWithChild(l_getFloor, in_layer);
		}
	}





	/// <summary>
	/// SE : カプセル開封
	/// </summary>
	private void PlaySEGachaOpenCapsuleFlash( int in_rarity ) {
		// Rarity 5 or higher plays the rare capsule sound; every other value plays the normal one.
		if( in_rarity >= 5 ) {
			GameSystem.instance.sound_ctrl.PlaySE( se_capsule_open_rare_ );
		} else {
			GameSystem.instance.sound_ctrl.PlaySE( se_capsule_open_normal_ );
		}
	}
}
