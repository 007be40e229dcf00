/*
 * Base controller whose CreateWindow spawns the inspector-assigned window prefab from the shared
 * pool under its own transform, places it at local (0, -400, 0) at unit scale, and keeps its
 * MenuSelectWindow component in window_.
 */
using UnityEngine;

//装備変更のドラッグアンドドロップコントローラー
public class DragDropControllerBase : MonoBehaviour
{
	//----------------メモリリークが出るのでインスペクターから指定----------
	[SerializeField]
	protected Transform window_prefab_;

	protected MenuSelectWindow window_;
	protected PoolSystem pool_system_;

	public DragDropControllerBase ()
	{
	}
	
	public void CreateWindow()
	{
		pool_system_ = GameSystem.instance.pool_system;
		// Registers the "DragDrop" pool tag that the Spawn call below uses.
		pool_system_.CreateTag( "DragDrop" );

		Transform window_ = GameSystem.instance.pool_system.Spawn ("DragDrop", window_prefab_, new Vector3 (0, 0, 0), new Quaternion (), transform);
		window_.localScale = new Vector3 (1, 1, 1);
		window_.localPosition = new Vector3 (0, -400, 0);
		// The local window_ hides the field, so this.window_ is needed to store the component on
		// the field.
		this.window_ = window_.GetComponent<MenuSelectWindow> ();
	}
}
