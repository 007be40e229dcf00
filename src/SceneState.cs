/// <summary>
/// Leaves a game scene: setScene goes to the named scene, or with an empty name to the scene set
/// as next (SceneCtrl.setNextScene). A value type, so a scene main's default value works as it is.
/// </summary>
public struct SceneState
{
	/// <summary>
	/// The scene asked for last.
	/// </summary>
	public string requested_scene;

	public void setScene(string scene_name)
	{
		SceneCtrl scene_ctrl = GameSystem.instance.scene_ctrl;
		if (string.IsNullOrEmpty(scene_name))
		{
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
