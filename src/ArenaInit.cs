/*
 * Prepares the arena screen at scene start. It spawns and loads the figure, sets it to the Delight
 * expression and hides it. It then waits until the loading tips have stopped and one more frame
 * has passed. When the shared coroutine manager finishes Init, it sends "Next" to the menu state
 * machine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ArenaInit : MonoBehaviour {
	private ArenaMain main_;

	[SerializeField]
	private MenuPrefabBase menu_base_;
	
//----------------------------------------------------------------
//　メソッド定義
//----------------------------------------------------------------

	// Use this for initialization
	void Start() {
		GameObject mainObj = GameObject.Find("ArenaMain");
		main_ = mainObj.GetComponent<ArenaMain>();

		// The coroutine manager calls NextState when Init ends, so the state change happens only
		// after all the waits.
		GameSystem.instance.coroutine_manager.Run(Init(), NextState);
	}

	void OnSpawned() {
		// 何かが生成された時に呼ばれます。
	}

	void OnDespawned() {
		// 何かが破棄された時に呼ばれます。
	}

	IEnumerator Init() {
		// フィギュアデータ読み込み待ち
		main_.InitFigure();
		while (true) {
			// IsLoadFigure reads figure_ctrl, so InitFigure must run before this loop.
			if(main_.IsLoadFigure()) break;
			yield return null;
		}
		main_.SetFigureType(FigureModelData.Type.Delight);
		main_.SetFigureActive(false);
		
		// ローディングTIPS再生表示待ち
		while (true) {
			if(!GameSystem.instance.loading_tips_ctrl.is_play) break;
			yield return null;
		}
		
		// One extra frame after the tips stop before the "Next" state is sent.
		yield return null;
	}

	private void NextState() {
		menu_base_.NextState("Next");
	}
}
