/*
 * Links a slider to this object's camera field of view: Start seeds the slider from it, and
 * ZoomCamera applies the slider value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour {
    
    public Slider slider;
    public Camera cam;

    void Start()
    {
        this.cam = this.GetComponent<Camera>();
        this.slider.value = this.GetComponent<Camera>().fieldOfView;
    }

    public void ZoomCamera()
    {
        this.cam.fieldOfView = this.slider.value;
    }
}
