/*
 * Shows one skill slot. SetText fills in the name, the flavor text, the icon and the wait-turn
 * count for a master id and level, and makes the plate clickable only when a callback is given.
 * SetEmpty shows the empty face with a grey plate and an unlock hint, and turns clicking off.
 * PushIcon passes the id and level stored by the last SetText to the stored callback.
 */
using UnityEngine;

public class BattleSkillInformationPlate : MonoBehaviour
{
	[SerializeField] private Common.UI.ButtonObj button_obj_;


	[SerializeField]
	private UILabel skill_name_label_text_;
	
	[SerializeField]
	private MenuCommonIcon skill_icon;
	
	[SerializeField]
	private UILabel information_text;

	[SerializeField]
	private UILabel wait_time;

	[SerializeField]
	private GameObject wait_obj_;

	[SerializeField]
	private UILabel unlock_text_;
	
	[SerializeField]
	private GameObject skill_enpty;
	
	[SerializeField]
	private GameObject skill_fill;

	[SerializeField]
	private UISprite skill_prate;

	[SerializeField] private BoxCollider box_collider_;

	SkillInfoCallBack call_back_;
	
	int skill_id_;
	int skill_level_;

	public void SetText(int master_id, int level = 1, SkillInfoCallBack call_back = null, ButtonState button_state = ButtonState.Popup)
	{
		Debug.Log("SetText_" + skill_id_.ToString() + "____" + skill_level_.ToString());

		// The callback and collider are cleared first, so a plate reused without a callback cannot
		// be clicked.
		call_back_ = null;
		box_collider_.enabled = false;	

		button_obj_.state = button_state;

		if( call_back != null)
		{

			box_collider_.enabled = true;
			call_back_ = call_back;
		}
		
		skill_enpty.SetActive(true);
		skill_fill.SetActive(false);

		skill_id_ = master_id;
		skill_level_ = level;

		skill_prate.color = new Color(1f, 1f, 1f, 1f);

		// アイコンの変更
		SetIcon(master_id);

		// スキル名の更新
		skill_name_label_text_.text = Utility.GetName(master_id);
		
		// スキル説明の変更.
		information_text.text = Utility.GetFlavor(master_id, level);

		// 再行動可能待機ターン数
		SkillStatus skill_status = new SkillStatus(1,1,master_id, level);
		// The wait row is hidden when the base wait is 0; otherwise it shows the grown wait for
		// this level.
		if(skill_status.base_wait_time == 0)
		{
			wait_obj_.SetActive(false);
		}
		else
		{
			wait_obj_.SetActive(true);
			wait_time.text = skill_status.grown_wait_time.ToString();
		}
	}

	public void SetEmpty(int unlock_rarity = -1)
	{
		// -1 shows the literal "Empty"; any other value is put into the localized unlock-by-rarity
		// format.
		if( unlock_rarity != -1 )
		{
			// 開放レアリティを表示する。
			unlock_text_.text = string.Format(GameSystem.instance.text_manager.GetTextData("memoria_unlock_by_rarity").text, unlock_rarity);
		}
		else
		{
			unlock_text_.text = "Empty";
		}

		skill_enpty.SetActive(false);
		skill_fill.SetActive(true);	

		// An empty plate cannot be clicked; call_back_ keeps whatever the last SetText stored.
		box_collider_.enabled = false;

		skill_prate.color = new Color(0.5803922f, 0.5803922f, 0.5803922f, 1f);
	}

	private void SetIcon(int skill_id)
	{
		skill_icon.enabled = true;
		skill_icon.SetIcon(skill_id, false);
	}

	/// <summary>
	/// Does nothing until SetText has received a callback.
	/// </summary>
	void PushIcon()
	{
		if( call_back_ != null)
		{
			call_back_(skill_id_,skill_level_);
		}
	}
}
