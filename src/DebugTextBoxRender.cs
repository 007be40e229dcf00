/*
 * Shows a scrollable debug log in a UI label, where the text can be replaced, appended or reset.
 * Drags from a view controller, or button presses, shift the label's local y. Every text change is
 * skipped while the label's own object is inactive.
 */
using UnityEngine;
public class DebugTextBoxRender : MonoBehaviour {
	[SerializeField]
	private UILabel Text_;

	[SerializeField]
	private ViewController	view_control;
		
	// Use this for initialization
	void Start () {
		// 非アクティブに
		this.gameObject.SetActive(false);
		// These lines still run after the object has deactivated itself, so the drag handler and
		// the placeholder text are set up while it is hidden.
		view_control.OnDrag += ScrollText;
		Text_.text = "debug_log";
	}
	
	void OnEnable () {
	}
	
    // ログを表示
    public void SetText(string text) {
		if( Text_.gameObject.activeSelf) {
        	Text_.text = text.ToString();
		}
    }
    public void AddText(string text) {
		if( Text_.gameObject.activeSelf) {
        	Text_.text = Text_.text+ "\n" + text;
		}
    }
    public void ClearText() {
		if( Text_.gameObject.activeSelf )
		{
        	Text_.text = "debug_log";
		}
    }
	
	//ドラッグイベントの為
	void ScrollText( Vector2 drag_value ) {
		if( Text_.gameObject.activeSelf) {
			Vector3 v = Vector3.zero;
			v.x = Text_.gameObject.transform.localPosition.x;
			v.y = Text_.gameObject.transform.localPosition.y + drag_value.y;
			v.z = Text_.gameObject.transform.localPosition.z;
			Text_.gameObject.transform.localPosition = v;
		}
	}
	
	public void PushUpButton() {
		Vector3 v = Vector3.zero;
		v.x = Text_.gameObject.transform.localPosition.x;
		// Lowers local y by a fixed 200; PushDownButton raises it by 200 and PushDefaultButton
		// puts it back to 0.
		v.y = Text_.gameObject.transform.localPosition.y - 200;
		v.z = Text_.gameObject.transform.localPosition.z;

		Text_.gameObject.transform.localPosition = v;
	}
	
	public void PushDownButton() {
		Vector3 v = Vector3.zero;
		v.x = Text_.gameObject.transform.localPosition.x;
		v.y = Text_.gameObject.transform.localPosition.y + 200;
		v.z = Text_.gameObject.transform.localPosition.z;

		Text_.gameObject.transform.localPosition = v;
	}

	public void PushDefaultButton() {
		Vector3 v = Vector3.zero;
		v.x = Text_.gameObject.transform.localPosition.x;
		v.y = 0;
		v.z = Text_.gameObject.transform.localPosition.z;
		Text_.gameObject.transform.localPosition = v;	
	}
	
	public void PushClearButton() {
		string s = "debug_log\n";
		// Goes through SetText, so it does nothing while the label is inactive. Unlike ClearText,
		// the reset text ends with a newline.
		SetText(s);
	}
}
