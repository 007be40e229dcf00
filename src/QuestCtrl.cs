using UnityEngine;

/// <summary>
/// Readies the quest scene's pools: CreateCtrl makes the tags the quest spawns into.
/// </summary>
public class QuestCtrl : MonoBehaviour
{
	public static readonly string[] kPoolTags = { "Quest", "QuestMenu", "Adventure", "BackGround" };

	private bool is_create_ = false;

	public bool is_create { get { return is_create_; } }

	public void CreateCtrl()
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		foreach (string tag in kPoolTags) pool_system.CreateTag(tag);
		is_create_ = true;
	}
}
