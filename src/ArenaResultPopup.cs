/*
 * Result popup that opens from a zero vertical scale, waits for its open animation to finish, and
 * on OK plays a sound and closes. The menu only advances to the Ok state once Close calls back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// アリーナリザルトポップアップクラス.
/// </summary>
public class ArenaResultPopup : PopupBase {
	[SerializeField] private MenuPrefabBase menu_base_;
	public void Start () {
		this.transform.localScale = new Vector3(1f, 0f, 1f);
		this.Open();

		StartCoroutine(Opened());
	}

	private IEnumerator Opened() {
		
		// Checks the animation every frame until it reports the end, then yields one more frame.
		while(true){
			if(this._animation.isEnd()){
				break;
			}
			yield return null;
		}
		
		yield return null;

	}
	
	public void PushOk(){
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
		Close(OkButtonCallBack);
	}

	private void OkButtonCallBack(){
		this.menu_base_.NextState("Ok");
	}

	public void SetIcon(List<int> in_item_id){



	}

}
