/*
 * Adds a profile window to the status bar. The first press spawns a PlayerDetailWindow under the
 * UICenter object at panel depth 300. Its end callback despawns the window and clears the
 * reference, so the next press can open a new one.
 */
using UnityEngine;

//MenuStatusBarで冒険者ランクまで取得。それをクラス化
public class MenuHomeStatus : MenuStatusBar
{
	[SerializeField]
	private Transform profile_window_prefab_;

	private PlayerDetailWindow profile_window_;

	public void PushProfileButton()
	{
		// A press while a window is already open does nothing.
		if(profile_window_ == null)
		{
			GameSystem gameSystem = GameSystem.instance;	
			Transform menu = gameSystem.pool_system.Spawn("Menu", profile_window_prefab_, Vector3.zero, Quaternion.identity, GameObject.Find("UICenter").transform);
			
			menu.localPosition  = Vector3.zero;
			menu.localScale = Vector3.one;

			menu.GetComponent<UIPanel>().depth = 300;
			profile_window_ = menu.GetComponent<PlayerDetailWindow>();
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0006");
			profile_window_.Open(null, GameSystem.instance.data_system.user_param.friend_id);
			profile_window_.end_call_back_ += ProfileCloseCallBack;

			profile_window_.new_name_call_back_ = SetName;
		}
	}

	private void ProfileCloseCallBack()
	{
		GameSystem gameSystem = GameSystem.instance;
		//poolの回収
		gameSystem.pool_system.Despawn("Menu", profile_window_.transform);

		//格納場所をnullに
		profile_window_ = null;
	}
}
