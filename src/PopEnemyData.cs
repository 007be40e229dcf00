/*
 * Fills an enemy entry for display: SetData sets the label to a fixed text and spawns an icon from
 * the Mission pool as a child, 150 units to the left, at panel depth 42.
 */
using UnityEngine;

public class PopEnemyData : MonoBehaviour {
	[SerializeField]
	private GameObject icon_;
	[SerializeField]
	private UILabel name_;

	/// <summary>
	/// 敵データの設定する
	/// </summary>
	[SerializeField]
	public void SetData() {
		name_.text = "enemy";

		GameObject create = GameSystem.instance.pool_system.Spawn("Mission", icon_.transform, Vector3.zero, Quaternion.identity).gameObject;

		create.transform.parent = this.transform;
		create.transform.localPosition = new Vector3(-150.0f, 0.0f, 0.0f);
		create.transform.localScale = Vector3.one;

		UIPanel panel = create.GetComponent<UIPanel>();
		panel.depth = 42;
	}
}
