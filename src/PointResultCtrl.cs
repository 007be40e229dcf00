/*
 * Shows a pooled list of item plates on the result screen, with the same open, close, wait, push,
 * stop and end flag protocol as the experience panel. Init must run first, since it caches the
 * pool that AddItem and end use. AddItem spawns and fills one plate per item and lays out the grid
 * again; play completes at once, and end returns every spawned plate to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PointResultCtrl : MonoBehaviour
{
	private const int ITEM_ID_MEDAL = 70800001;
	private const int ITEM_ID_STONE = 70200001;
	
	public bool is_open {
		get {
			return is_open_;
		}
	}
	public bool is_close {
		get {
			return is_close_;
		}
	}
	public bool is_play {
		get {
			return is_play_;
		}
	}
	public bool is_wait {
		get {
			return is_wait_;
		}
	}
	public bool is_stop {
		get {
			return is_stop_;
		}
	}
	public bool is_end {
		get {
			return is_end_;
		}
	}

	/// <summary>
	/// Set by the timer that wait starts; together with is_push_ it ends the wait.
	/// </summary>
	private bool is_push_wait_;
	private IEnumerator pushWaitEnumerator_;

	private bool is_open_;
	private bool is_close_;
	private bool is_play_;
	private bool is_wait_;
	private bool is_stop_;
	private bool is_end_;
	private bool is_push_;
	
	[SerializeField]
	private GameObject body_;
	[SerializeField]
	private TransAnimation trans_anime_;
	[SerializeField]
	private GameObject frame_body_;

	private PoolSystem pool_system_;

	[SerializeField]
	private UIGrid point_grid_;
	[SerializeField]
	private Transform point_parent_tr_;
	[SerializeField]
	private Transform point_prefab_;
	/// <summary>
	/// Plates spawned by AddItem, kept so endCoroutine can despawn them.
	/// </summary>
	private List<Transform> point_tr_list_ = new List<Transform>();
	
	public void Init(){
		pool_system_ = GameSystem.instance.pool_system;
		
		body_.SetActive (false);
		frame_body_.SetActive (false);
		trans_anime_.reset ();
	}
	
	public void open(){
		StartCoroutine (openCoroutine());
	}
	
	/// <summary>
	/// Shows both bodies, plays the transition and polls it each frame until it ends before setting
	/// is_open_.
	/// </summary>
	private IEnumerator openCoroutine() {
		is_open_ = false;
		
		body_.SetActive (true);
		frame_body_.SetActive(true);
		
		trans_anime_.play ();
		
		while (true) {
			if(trans_anime_.isEnd()){
				break;
			}
			yield return null;
		}
		
		is_open_ = true;
		yield return null;
	}
	
	public void close(){
		StartCoroutine (closeCoroutine());
	}
	
	/// <summary>
	/// Plays the transition in reverse, then hides body_ only; frame_body_ stays active.
	/// </summary>
	private IEnumerator closeCoroutine() {
		is_close_ = false;

		trans_anime_.reverse ();
		
		while (true) {
			if(trans_anime_.isEnd()){
				break;
			}
			yield return null;
		}
		
		body_.SetActive (false);
		is_close_ = true;
		yield return null;
	}
	
	public void play(){
		StartCoroutine (playCoroutine ());
	}
	
	/// <summary>
	/// There is nothing to animate, so is_play_ is set before the first yield and is true when play
	/// returns.
	/// </summary>
	private IEnumerator playCoroutine() {
		is_play_ = true;
		yield return null;
	}
	
	public void wait(float in_wait){
		StartCoroutine (waitCoroutine (in_wait));
	}

	private IEnumerator pushWaitCoroutine(float in_wait){
		is_push_wait_ = false;
		yield return new WaitForSeconds (in_wait);
		is_push_wait_ = true;
	}

	/// <summary>
	/// Ends on push or after in_wait seconds, whichever comes first, and stops the timer coroutine
	/// so it cannot fire later; is_push_ is cleared on entry so an earlier press does not end this
	/// wait.
	/// </summary>
	private IEnumerator waitCoroutine(float in_wait) {
		is_wait_ = false;
		is_push_ = false;

		pushWaitEnumerator_ = pushWaitCoroutine (in_wait);
		StartCoroutine(pushWaitEnumerator_);

		while (true) {
			if ( is_push_ == true || is_push_wait_ ) {
				is_push_ = false;

				if( pushWaitEnumerator_ != null ){
					StopCoroutine(pushWaitEnumerator_);
					pushWaitEnumerator_ = null;
				}

				break;
			}
			yield return null;
		}
		
		is_wait_ = true;
		yield return null;
	}

	public void stop(){
		StartCoroutine (stopCoroutine ());
	}
	
	private IEnumerator stopCoroutine() {
		is_stop_ = false;

		is_stop_ = true;
		yield return null;
	}
	
	public void end(){
		StartCoroutine (endCoroutine ());
	}
	
	private IEnumerator endCoroutine() {
		is_end_ = false;

		// Every plate spawned by AddItem is returned to the Menu pool with no delay.
		foreach(Transform tr in point_tr_list_){
			pool_system_.Despawn("Menu", tr, 0f);
		}
		
		is_end_ = true;
		yield return null;
	}
	
	public void push(){
		is_push_ = true;
	}
	
	
	/// <summary>
	/// Spawns one plate under point_parent_tr_, resets its local position and scale, records it for
	/// end, fills it with item_id and count, then repositions the grid to place it.
	/// </summary>
	public void AddItem(int item_id, int count){
		Transform ins = pool_system_.Spawn("Menu", point_prefab_, new Vector3 (), new Quaternion (), point_parent_tr_);
		
		ins.localPosition = Vector3.zero;
		ins.localScale = Vector3.one;
		ins.parent = point_parent_tr_;
		point_tr_list_.Add (ins);
		
		ResultPointItemPlate plate = ins.GetComponent<ResultPointItemPlate> ();
		plate.SetItem (item_id, count);
		
		point_grid_.Reposition ();
		
	}
}
