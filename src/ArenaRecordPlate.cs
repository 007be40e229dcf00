/*
 * Fills one arena history plate from an ArenaRecordData. SetPlate caches the record and two
 * callbacks, spawns costume and weapon icons from the pool under their parents, works out revenge
 * and defense flags from the record, and passes them to the private setters that write the labels
 * and toggle the button parts. PushEnemy and PushDetail later pass this plate and the cached list
 * index back to whichever callback was supplied, so SetPlate must run before either of them.
 */
using UnityEngine;


public class ArenaRecordPlate : MenuPrefabBase {
	private ArenaRecordPlateCallBack call_back_;
	private ArenaRecordPlateCallBack detail_call_back_;
	/// <summary>
	/// Index supplied by the owning list and returned unchanged to both callbacks, so the owner can
	/// tell which plate was pressed.
	/// </summary>
	private int  list_id_;
	private ArenaRecordData data_;

	private PoolSystem pool_;

	[SerializeField] private Transform costume_parent_;
	[SerializeField] private Transform weapon_parent_;

	[SerializeField] private Transform common_icon_prefab_;

	[SerializeField] private UILabel name_text_;
	[SerializeField] private UILabel rank_text_;
	[SerializeField] private UILabel score_text_;
	[SerializeField] private UILabel result_text_;
	[SerializeField] private UILabel reward_text_;

	[SerializeField] private GameObject button_obj_;
	[SerializeField] private BoxCollider button_col_;
	[SerializeField] private GameObject button_clear_obj_;
	[SerializeField] private UILabel button_clear_text_;
	[SerializeField] private GameObject button_normal_obj_;
	[SerializeField] private UILabel cost_text_;


	public ArenaRecordData gacha_data_{ get { return data_; }}


	/// <summary>
	/// Sets the plate.
	/// </summary>
	public void SetPlate(int list_id, ArenaRecordData data, 
	                     ArenaRecordPlateCallBack call_back, ArenaRecordPlateCallBack detail_call_back){
		pool_ = GameSystem.instance.pool_system;

		call_back_ = call_back;
		detail_call_back_ = detail_call_back;

		data_      = data;
		list_id_   =  list_id;

		bool flg_revenge             = false;
		bool flg_revenge_win         = false;
		bool flg_defense             = false;

		// revenge_ of 0 means no revenge, 1 means a won revenge, and any larger value, e.g. 2,
		// means a lost one.
		if(data_.revenge_ >= 1){
			flg_revenge = true;
			if(data_.revenge_ == 1){
				flg_revenge_win =true;
			}else{
				flg_revenge_win =false;
			}
		}

		// defense_result_ of 0 counts as a successful defense and any other value as a failed one;
		// this flag only picks the text when there was no revenge.
		if(data_.defense_result_ == 0){
			flg_defense = true;
		}

		Transform tf = null;
		tf = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, costume_parent_);
		tf.localScale = Vector3.one;
		tf.localPosition = Vector3.zero;
		MenuCommonIcon costume_icon = tf.GetComponent<MenuCommonIcon>();
		costume_icon.SetIcon(data_.armor_id_, false);
		// A pooled icon can come back with the drag component still attached, so it is added only
		// when missing, which avoids stacking a second copy.
		if(costume_icon.gameObject.GetComponent<MenuDragScrollView>() == null){
			costume_icon.gameObject.AddComponent<MenuDragScrollView>();
		}

		Transform tf_weapon = null;
		tf_weapon = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, weapon_parent_);
		tf_weapon.localScale = Vector3.one;
		tf_weapon.localPosition = Vector3.zero;
		MenuCommonIcon weapon_icon = tf_weapon.GetComponent<MenuCommonIcon>();
		weapon_icon.SetIcon(data_.weapon_id_, false);
		if(weapon_icon.gameObject.GetComponent<MenuDragScrollView>() == null){
			weapon_icon.gameObject.AddComponent<MenuDragScrollView>();
		}

		SetName(data_.name_);
		SetRank(data_.lv_);
		SetScore(data_.score_);
		SetResult(flg_revenge, flg_revenge_win, flg_defense, 0);
		SetReward(data_.medal_);
		SetRevenge(flg_revenge, flg_revenge_win);
		// The cost is fixed at 1 here, so the label always reads -1.
		SetCost(1);	

		// This runs after SetRevenge, so button_obj_ ends up inactive whatever state SetRevenge
		// chose.
		this.button_obj_.SetActive(false);
	}

	/// <summary>
	/// 敵詳細画面を開く.
	/// </summary>
	public void PushEnemy(){
		if(call_back_ != null){
			call_back_(this, list_id_);
		}
	}

	/// <summary>
	/// 詳細を開く.
	/// </summary>
	public void PushDetail(){
		if(detail_call_back_ != null){
			detail_call_back_(this, list_id_);
		}
	}

	private void SetName(string in_name){
		this.name_text_.text = in_name;
	}

	private void SetRank(int in_rank){
		this.rank_text_.text = in_rank.ToString();
	}

	private void SetScore(int in_score){
		this.score_text_.text = in_score.ToString();
	}

	/// <summary>
	/// Revenge entries get black text keyed by win or loss, and other entries get red text keyed by
	/// the defense flag. For example, revenge_=0 and defense_result_=0 gives red
	/// arena_record_def_ok.
	/// </summary>
	private void SetResult(bool in_revenge, bool in_revenge_win, bool in_defense, int in_time){
		TextManager tex_mana = GameSystem.instance.text_manager;
		string result_text = string.Empty;

		if(in_revenge){
			if(in_revenge_win){
				this.result_text_.color = new Color(0f, 0f, 0f);
				result_text = tex_mana.GetTextData("arena_record_revenge_ok").text;
			}else{
				this.result_text_.color = new Color(0f, 0f, 0f);
				result_text = tex_mana.GetTextData("arena_record_revenge_ng").text;
			}
		}else{
			this.result_text_.color = new Color(1f, 0f, 0f);
			if(in_defense){
				result_text = tex_mana.GetTextData("arena_record_def_ok").text;
			}else{
				result_text = tex_mana.GetTextData("arena_record_def_ng").text;
			}
		}

		this.result_text_.text = result_text;
	}

	private void SetReward(int in_reward){
		this.reward_text_.text = string.Empty + in_reward.ToString();
	}

	/// <summary>
	/// A revenge entry shows the cleared object with the win or loss label and disables the
	/// collider so it cannot be pressed. Otherwise the normal object shows and the collider is
	/// re-enabled, which undoes an earlier revenge setup if SetPlate runs again.
	/// </summary>
	private void SetRevenge(bool in_revenge, bool in_win){
		if(in_revenge){
			this.button_clear_obj_.SetActive(true);
			if(in_win){
				this.button_clear_text_.text = "リベンジ\n成功";
			}else{
				this.button_clear_text_.text = "リベンジ\n失敗";
			}
			this.button_normal_obj_.SetActive(false);
			this.button_col_.enabled = false;
		}else{
			this.button_clear_obj_.SetActive(false);
			this.button_normal_obj_.SetActive(true);
			this.button_col_.enabled = true;

		}
	}

	private void SetCost(int in_cost){
		this.cost_text_.text = "-" + in_cost.ToString();
	}
	
}
