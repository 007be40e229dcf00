using UnityEngine;

/// <summary>
/// The quest result scene: the result, pay and retry panels (spawned by QuestResultStateCtrl
/// from the prefabs here under UICenter), the background and the scene flow.
/// </summary>
public class QuestResultMain : MonoBehaviour
{
	public GameObject prefab_mission_result;
	public GameObject prefab_mission_pay;
	public GameObject prefab_mission_retry;

	public GameObject UICenter;
	public GameObject result_bg;

	public MissionResultCtrl mission_result_ctrl;
	public MissionPayCtrl mission_pay_ctrl;
	public MissionRetryCtrl mission_retry_ctrl;

	[SerializeField]
	private MissonResultScene misson_result_scene_;

	public MissonResultScene misson_result_scene
	{
		get
		{
			if (misson_result_scene_ == null) misson_result_scene_ = GetComponentInChildren<MissonResultScene>(true);
			return misson_result_scene_;
		}
	}

	void Awake()
	{
		GameSystem.instance.pool_system.CreateTag("QuestResult");
		// The reward icons (StrategyItemIcon) spawn their icons under "Menu".
		GameSystem.instance.pool_system.CreateTag("Menu");
		if (result_bg != null) result_bg.SetActive(false);
	}
}
