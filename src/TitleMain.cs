/*
 * Caches GameSystem.instance in Awake, then while enabled registers two debug flags whose
 * callbacks set GameSystem's FPS and memory switches. OnDisable removes them by the same labels,
 * so the strings must match.
 */
using UnityEngine;

public class TitleMain : MonoBehaviour
{
	[SerializeField]
	private TitleSceneCtrl		title_scene_ctrl_;
	public TitleSceneCtrl		title_scene_ctrl		{ get { return title_scene_ctrl_; } }

	private GameSystem			game_system_;

	void Awake()
	{
		game_system_ = GameSystem.instance;
	}

	void Start()
	{
	}

	void OnEnable()
	{
		game_system_.debug_input_system.SetCallBackDebugFlag("[1]FPS_ON", FPS_ON);
		game_system_.debug_input_system.SetCallBackDebugFlag("[2]MEMORY_ON", MEMORY_ON);
	}

	void OnDisable()
	{
		game_system_.debug_input_system.DeleteDebugFlag("[1]FPS_ON");
		game_system_.debug_input_system.DeleteDebugFlag("[2]MEMORY_ON");
	}

	public void FPS_ON(bool flag)
	{
		game_system_.FPS_on = flag;
	}

	public void MEMORY_ON(bool flag)
	{
		game_system_.memory_on = flag;
	}
}
