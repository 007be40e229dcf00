/// <summary>
/// Leaves a game scene: setScene goes to the named scene, or with an empty name to the next scene
/// of the running quest (QuestDataSystem.scene_list: the entry after the current scene's, from
/// scene_count on: Quest, Battle, Quest ... and the result), else to the scene set as next
/// (SceneCtrl.setNextScene). A value type, so a scene main's default value works as it is.
/// </summary>
public struct SceneState
{
	/// <summary>
	/// The scene asked for last.
	/// </summary>
	public string requested_scene;

	public void setScene(string scene_name)
	{
		GameSystem game_system = GameSystem.instance;
		SceneCtrl scene_ctrl = game_system.scene_ctrl;
		if (string.IsNullOrEmpty(scene_name))
		{
			QuestDataSystem quest_data_system = game_system.data_system.quest_data_system;
			// The list's entry of the scene that ends (a quest entered at its "Quest" has passed over a
			// story before it), then the one after it.
			string current = scene_ctrl.current_scene.name_;
			int index = quest_data_system.scene_list.IndexOf(current, quest_data_system.scene_count);
			if (index >= 0) quest_data_system.scene_count = index;
			if (quest_data_system.scene_count + 1 < quest_data_system.scene_list.Count)
			{
				quest_data_system.scene_count++;
				requested_scene = quest_data_system.scene_list[quest_data_system.scene_count];
				scene_ctrl.setScene(requested_scene);
				return;
			}
			requested_scene = scene_ctrl.next_scene.name_;
			scene_ctrl.nextScene();
		}
		else
		{
			requested_scene = scene_name;
			scene_ctrl.setScene(scene_name);
		}
	}
}
