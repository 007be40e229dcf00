/*
 * Exposes the inspector-assigned LoadingSceneCtrl through a read-only property; Awake and Start
 * are empty.
 */
using UnityEngine;

public class LoadingMain : MonoBehaviour
{
	[SerializeField] private LoadingSceneCtrl	loading_scene_ctrl_ = null;
	public          LoadingSceneCtrl			loading_scene_ctrl { get { return loading_scene_ctrl_; } }

	void Awake()
	{
	}


	void Start()
	{
	}
}
