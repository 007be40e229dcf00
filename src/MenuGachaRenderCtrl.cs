/*
 * Applies one render queue value to the material of every Renderer in this object's hierarchy, at
 * Start and again on any frame when the serialized reset_ flag is true.
 */
using UnityEngine;

public class MenuGachaRenderCtrl : MonoBehaviour
{
	[SerializeField]
	private bool reset_;
	[SerializeField]
	private int rQueue = 3200;

	void Start() {	
		setRenderQueue(transform);
	}

	void Update() {

		if (!reset_) {
			return;
		}

		// The flag is cleared before the walk, so one set of the flag causes exactly one pass.
		reset_ = false;

		setRenderQueue(transform);
	}

	void setRenderQueue(Transform in_transform){
		Renderer renderer = in_transform.gameObject.GetComponent<Renderer> ();
		if( renderer != null && renderer.material != null)
		{
			renderer.material.renderQueue = rQueue;
		}

		for (int i = 0; i < in_transform.childCount; i++) {
			setRenderQueue(in_transform.GetChild(i));
		}
	}

}
