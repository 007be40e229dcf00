/*
 * Shows one rank bracket of the arena reward table. SetPlate writes the rank border text and fills
 * up to two reward slots from the reward entries, the first as the main reward and the second as
 * the sub reward. A slot hides itself when given master id 0, and an empty main slot shows the
 * nothing object instead. Icons come from the pool once per slot and are reused, and PushButton
 * and PushDetail forward presses to the callbacks stored by SetPlate.
 */
using UnityEngine;


public class ArenaRewardPlate : MenuPrefabBase {
	private ArenaRewardPlateCallBack call_back_;
	private ArenaRewardPlateCallBack detail_call_back_;
	private PoolSystem pool_;
	private ArenaRewardData data_;
	private Transform main_icon_tf_;
	private Transform sub_icon_tf_;

	[SerializeField] private Transform reward_main_parent_;
	[SerializeField] private Transform reward_sub_parent_;

	[SerializeField] private Transform common_icon_prefab_;

	[SerializeField] private UILabel rank_border_text_;
	[SerializeField] private UILabel reward_main_name_text_;
	[SerializeField] private UILabel reward_main_number_text_;
	[SerializeField] private UILabel reward_sub_name_text_;
	[SerializeField] private UILabel reward_sub_number_text_;
	[SerializeField] private GameObject nothing_obj_;

	public ArenaRewardData gacha_data_{ get { return data_; }}


	/// <summary>
	/// Sets the plate.
	/// </summary>
	public void SetPlate(int in_index, ArenaRewardData data, 
	                     ArenaRewardPlateCallBack call_back, ArenaRewardPlateCallBack detail_call_back){
		call_back_ = call_back;
		detail_call_back_ = detail_call_back;
		data_      = data;
		// Entries past the second are not shown, and a missing entry passes id 0, which hides that
		// slot. For example, a single entry fills the main slot and hides the sub slot.
		int count = data_.reward_.Count;

		this.SetBorder(data_.border_top_, data_.border_bottom_);

		if(count > 0){
			this.SetMainReward(data_.reward_[0].master_id_, data_.reward_[0].number_);
		}else{
			this.SetMainReward(0, 0);
		}

		if(count > 1){
			this.SetSubReward(data_.reward_[1].master_id_, data_.reward_[1].number_);
		}else{
			this.SetSubReward(0, 0);
		}


	}
	
	/// <summary>
	/// Forwards the caller's number unchanged, whereas PushDetail always sends 0.
	/// </summary>
	public void PushButton(int number){
		if(call_back_ != null){
			call_back_(this, number);
		}
	}

	/// <summary>
	/// 詳細を開く.
	/// </summary>
	public void PushDetail(){
		if(detail_call_back_ != null){
			detail_call_back_(this, 0);
		}
	}

	private void SetClass(int in_num){

	}

	private void SetBorder(int in_top, int in_bottom){
		// Equal bounds mean a single rank, e.g. 3 and 3 fill arena_rank with 3. Otherwise
		// arena_reward_border gets both bounds, e.g. 4 and 10.
		if(in_top == in_bottom){
			string text = GameSystem.instance.text_manager.GetTextData("arena_rank").text;
			this.rank_border_text_.text = string.Format(text, in_top);
		}else{
			string text = GameSystem.instance.text_manager.GetTextData("arena_reward_border").text;
			this.rank_border_text_.text = string.Format(text, in_top, in_bottom);
		}
	}


	private void SetMainReward(int in_master_id, int in_number){

		// Id 0 means no reward: the slot's icon and labels are hidden, the nothing object is
		// shown, and the method returns before any icon is spawned.
		if(in_master_id == 0){
			this.reward_main_parent_.gameObject.SetActive(false);
			this.reward_main_name_text_.gameObject.SetActive(false);
			this.reward_main_number_text_.gameObject.SetActive(false);
			this.nothing_obj_.SetActive(true);
			return;
		}else{
			this.reward_main_parent_.gameObject.SetActive(true);
			this.reward_main_name_text_.gameObject.SetActive(true);
			this.reward_main_number_text_.gameObject.SetActive(true);
			this.nothing_obj_.SetActive(false);
		}

		// The icon under reward_main_parent_ is spawned once and reused on later calls.
		pool_     = GameSystem.instance.pool_system;
		Transform tf = null;
		if(main_icon_tf_ == null){
			main_icon_tf_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, this.reward_main_parent_);
		}
		tf = main_icon_tf_;
		tf.localScale    = Vector3.one;
		tf.localPosition = Vector3.zero;
		MenuCommonIcon icon = tf.GetComponent<MenuCommonIcon>();

		icon.SetIcon(in_master_id, false);

		string item_name = Utility.GetName(in_master_id);

		this.reward_main_name_text_.text = item_name;
		// The count is prefixed with a multiplication sign, e.g. 5 shows ×5.
		this.reward_main_number_text_.text = "×"+in_number.ToString();

	}

	private void SetSubReward(int in_master_id, int in_number){
		
		if(in_master_id == 0){
			this.reward_sub_parent_.gameObject.SetActive(false);
			this.reward_sub_name_text_.gameObject.SetActive(false);
			this.reward_sub_number_text_.gameObject.SetActive(false);

			// With no sub reward, the main slot's icon, name and count move to fixed x offsets of
			// 60, 180 and 270 so the single reward is laid out alone.
			this.reward_main_parent_.transform.localPosition = new Vector3(60f, 0f, 0f);
			this.reward_main_name_text_.transform.localPosition = new Vector3(180f, 0f, 0f);
			this.reward_main_number_text_.transform.localPosition = new Vector3(270f, 0f, 0f);
			return;
		}else{
			this.reward_sub_parent_.gameObject.SetActive(true);
			this.reward_sub_name_text_.gameObject.SetActive(true);
			this.reward_sub_number_text_.gameObject.SetActive(true);
		}

		pool_     = GameSystem.instance.pool_system;
		Transform tf = null;
		// The sub slot reuses its icon the same way; it is spawned only on the first call that has
		// a sub reward.
		if(sub_icon_tf_ == null){
			sub_icon_tf_ = pool_.Spawn("Menu", common_icon_prefab_, Vector3.zero, Quaternion.identity, this.reward_sub_parent_);
		}
		tf = sub_icon_tf_;
		tf.localScale    = Vector3.one;
		tf.localPosition = Vector3.zero;
		MenuCommonIcon icon = tf.GetComponent<MenuCommonIcon>();
		
		icon.SetIcon(in_master_id, false);
		
		string item_name = Utility.GetName(in_master_id);
		
		this.reward_sub_name_text_.text = item_name;
		this.reward_sub_number_text_.text = "×"+in_number.ToString();

	}
	
}
