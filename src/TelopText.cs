/*
 * Scrolls a UILabel horizontally in a four-step loop driven by Step and WaitTime. It slides in
 * from the right over one second, holds for two seconds, scrolls left, then waits one second at
 * the right before starting over. Reset records the label's start x and sizes the label to its
 * printed width. It must run before Update can move anything.
 */
using UnityEngine;

// 左右にスクロールするテキスト.
public class TelopText : MonoBehaviour {
	[SerializeField]
	GameObject LabelObject;
	[SerializeField]
	float	LeftPos;
	[SerializeField]
	float	RightPos;

	UILabel	Label;
	int		Step;
	float	WaitTime;
	float	StartPos;


	private void Start() {
		Reset();
	}

	// Update is called once per frame
	void Update () {
		float	PositionX;
		float	Time;
		float	MovePos;

		PositionX = 0.0f;

		if (Label == null) {
			MonoBehaviour.print("*** erroer");
			return;
		}

		switch (Step) {
			case 0:	// サイドから出てくる.
				Time = 1.0f;
				WaitTime += UnityEngine.Time.deltaTime;
				if (WaitTime > Time) {
					WaitTime = Time;
				}

				// With StartPos 0, printed width 200 and RightPos 300, MovePos is 400, so x goes
				// from 500 down to 100 over the second.
				MovePos = RightPos + Label.printedSize.x / 2.0f;

				PositionX = StartPos + Label.printedSize.x / 2.0f + MovePos - MovePos * WaitTime / Time;
				if (WaitTime >= Time) {
					WaitTime = 0.0f;
					++Step;
				}
				break;

			case 1:
				PositionX = StartPos + Label.printedSize.x / 2.0f;
				WaitTime += UnityEngine.Time.deltaTime;
				if (WaitTime > 2.0f) {
					WaitTime = 0.0f;
					++Step;
				}
				break;

			case 2:	// 左にスクロール.
				// The duration in seconds is the width divided by 600, so a label 600 wide scrolls
				// for one second.
				Time = Label.width / 10.0f / 60.0f;
				WaitTime += UnityEngine.Time.deltaTime;
				if (WaitTime > Time) {
					WaitTime = Time;
				}
				// The offset grows with WaitTime divided by the duration.
				PositionX = StartPos + Label.printedSize.x / 2.0f - (RightPos - (LeftPos - (StartPos + Label.printedSize.x / 2.0f))) * WaitTime / Time;
				if (WaitTime >= Time) {
					WaitTime = 0.0f;
					++Step;
				}
				break;

			case 3:
				WaitTime += UnityEngine.Time.deltaTime;
				// The label is parked at the right edge during this pause, where step 0 then picks
				// it up again.
				PositionX = RightPos + Label.printedSize.x / 2.0f;
				if (WaitTime > 1f) {
					WaitTime = 0f;
					Step = 0;
				}
				break;
		}

		LabelObject.transform.localPosition = new Vector3(PositionX, 0, -1);
	}

	public void Reset() {
		Step = 0;
		WaitTime = 0.0f;
		if (LabelObject != null) {
			StartPos = LabelObject.transform.localPosition.x;
			Label = LabelObject.GetComponent<UILabel>();
			Label.MakePixelPerfect();
			Label.width = (int) Label.printedSize.x;
		}
	}
}
