/*
 * Sets a rarity label and a name label to fixed text when started, and hands out both labels
 * through getters so other code can fill them.
 */
using UnityEngine;


public class EvolutionInformationData : MonoBehaviour {

	[SerializeField]
	private UILabel rarity_label_;
	[SerializeField]
	private UILabel name_label_;
	private void Start () 
	{
				// スキル表示データ作成
		SkillSetSkillInfoData ();
	}
	
	// スキル表示データ作成
	public void SkillSetSkillInfoData () 
	{
		rarity_label_.text = "1";
		name_label_.text = "ああああああああああ";
	}

	public UILabel GetNumberLabel()
	{
		return rarity_label_;
	}

	public UILabel GetSkillLabel()
	{
		return name_label_;
	}
}
