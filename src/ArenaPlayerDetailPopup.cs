using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup that opens on start and on each later enable, and sends "OK" to its menu state once the OK
/// close finishes.
/// </summary>
public class ArenaPlayerDetailPopup : PopupBase {
	[SerializeField]
	private MenuPrefabBase menu_base_;
	
	private bool is_start;

	public void Start() {
		// Flattened on Y before opening, so it starts from zero height.
		transform.localScale = new Vector3(1.0f,0.0f,1.0f);
		Open();
		
		is_start = true;
	}
	
	void OnEnable() {
		// Unity calls OnEnable before the first Start, so the flag keeps Open from running twice
		// on the first showing.
		if(is_start) {
			Open();
		}
	}
	
	public void PushOKButton() {
		Close(OKButtonCallBack);
	}
	
	private void OKButtonCallBack() {
		menu_base_.NextState("OK");
	}
}
