/*
 * Creates one SkillInformationWindow from window_prefab_ in Awake and parents it here. Open,
 * Close, SetWindow and SetNameText pass straight through to that window, so they need Awake to
 * have run.
 */
using UnityEngine;

public class BattleSkillInformation : BattleUIBase
{
	public Transform window_prefab_;
	private SkillInformationWindow skill_window_;

	public void Close()
	{
		skill_window_.Close();
	}
	public void Open( CharacterControl character )
	{
		skill_window_.Open(character);
	}
	public void SetWindow( CharacterControl character )
	{
		skill_window_.SetWindow(character);
	}
	public void SetNameText( CharacterControl character )
	{
		skill_window_.SetNameText(character);
	}

	private void Awake()
	{
		skill_window_ = (Instantiate(window_prefab_) as Transform).GetComponent<SkillInformationWindow>();
		skill_window_.transform.parent = this.transform;
	}

}
