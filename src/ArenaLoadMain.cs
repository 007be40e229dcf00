using UnityEngine;

/// <summary>
/// The arena loading scene; ArenaLoadStateCtrl runs its flow. It readies the arena pool.
/// </summary>
public class ArenaLoadMain : MonoBehaviour
{
	[SerializeField]
	private ArenaLoadStateCtrl state_ctrl_;

	public ArenaLoadStateCtrl state_ctrl { get { return state_ctrl_; } }

	void Awake()
	{
		GameSystem.instance.pool_system.CreateTag("Arena");
	}
}
