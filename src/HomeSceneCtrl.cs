using UnityEngine;

/// <summary>
/// The home event scene's references: the room camera and the model of the character whose
/// event plays.
/// </summary>
public class HomeSceneCtrl : MonoBehaviour
{
	public HomeRoomCamera home_camera_;

	public ModelControl model_ctrl_;
}
