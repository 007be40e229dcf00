/*
 * Exposes the inspector-assigned InitSceneCtrl through a read-only property; Awake is empty.
 */
using UnityEngine;

public class InitMain : MonoBehaviour
{
	[SerializeField] private InitSceneCtrl	init_scene_ctrl_ = null;
	public          InitSceneCtrl			init_scene_ctrl { get { return init_scene_ctrl_; } }

	void Awake()
	{
	}
}
