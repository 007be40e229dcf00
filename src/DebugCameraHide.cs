/*
 * Lets the debug flag "[0]CAMERA_HIDE" move this object's camera to depth -999 and back to its
 * starting depth. OnEnable registers the callback and reads the flag, Start applies it, and
 * OnDisable removes the flag.
 */
using UnityEngine;

public class DebugCameraHide : MonoBehaviour
{
  Camera target_camera;
  LayerMask default_mask;
  float default_depth;

  public bool active = true;

  void Start()
  {
    target_camera = this.GetComponent<Camera>();
    default_depth = target_camera.depth;
    MaskChange(active);
  }

  void OnEnable()
  {
    GameSystem.instance.debug_input_system.SetCallBackDebugFlag("[0]CAMERA_HIDE", MaskChange);
    active = GameSystem.instance.debug_input_system.GetDebugFlag("[0]CAMERA_HIDE");
  }

  void OnDisable()
  {
    if(GameSystem.instance != null)
      GameSystem.instance.debug_input_system.DeleteDebugFlag("[0]CAMERA_HIDE");
  }

  void MaskChange(bool hide)
  {
    if (hide == false)
    {
      this.target_camera.depth = default_depth;
    }
    else
    {
      this.target_camera.depth = -999;
    }
  }
}
