/*
 * Fills one buff row of the battle condition list. It shows the remaining turns between the
 * localized "remaining" and "turn" texts. The condition name is looked up by its mark number
 * padded to five digits, followed by its power, with "%" added for POWER icons. The icon sprite is
 * chosen the same way.
 */
using UnityEngine;

public class BattleConditionInformationPlate : MonoBehaviour
{
	[SerializeField]
	private UILabel condition_buff_turn_label_text_;
	
	[SerializeField]
	private UILabel condition_name_label_text_;
	
	private BattleParam.BuffParameter? buff_param_;
	
	[SerializeField]
	private UISprite skill_icon_sprite;
	
	public void SetData(BattleParam.BuffParameter param, IconRenderType icon_type)
	{
		buff_param_ = param;

		string remaining_text = GameSystem.instance.text_manager.GetTextData("battle", "remaining").text;
		string turn_num = ((BattleParam.BuffParameter)buff_param_).BuffTurn.ToString();
		string turn_text = GameSystem.instance.text_manager.GetTextData("battle", "turn").text;
		condition_buff_turn_label_text_.text = remaining_text + turn_num + turn_text;
		
		string name = "condition_";
		// Example: mark 12 gives the text key "condition_00012" and the sprite
		// "condition_icon_00012".
		name += ((int)((BattleParam.BuffParameter)buff_param_).Condition_Mark).ToString("D5");

		if(name != string.Empty)
		{
			string power = ((BattleParam.BuffParameter)buff_param_).Condition_Power.ToString();
			if( icon_type == IconRenderType.POWER )
			{
				power += "%";
			}

			condition_name_label_text_.text = GameSystem.instance.text_manager.GetTextData("battle", name).text + power;
		}
		
		
		// スキルアイコンの更新
		string skill_name = "condition_icon_" + ((int)((BattleParam.BuffParameter)buff_param_).Condition_Mark).ToString("D5");

		skill_icon_sprite.spriteName = skill_name;
		skill_icon_sprite.gameObject.SetActive(true);
	}
}
