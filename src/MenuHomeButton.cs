/*
 * Menu button that returns to the Home scene. It clears the stored mission id first and keeps the
 * home button in the same button group as this prefab.
 */
using UnityEngine;

public class MenuHomeButton : MenuPrefabBase
{
	[SerializeField]
	Common.UI.ButtonObj home_button_;

	public override void SetButtonGroup(ButtonState group)
	{
		base.SetButtonGroup(group);
		home_button_.state = group;
	}

	public void PushHome()
	{
		//闘技場のフロアデータ消しておく
		if(GameSystem.instance.data_system.quest_data_system.mission_id != 0)GameSystem.instance.data_system.quest_data_system.mission_id = 0;

		if(state_control_ != null)
		{
			state_control_.NextScene("Home", 1, 201);
		}
		else
		{
			// Without a state controller, every root object carrying a MenuStateController
			// receives the scene change request.
			foreach(var root in Utility.RootObjectsOfScene)
			{
				MenuStateController state = root.GetComponent<MenuStateController>();
				if(state != null)
				{
					state.NextScene("Home", 1, 201);
				}
			}
		}
	}
}
