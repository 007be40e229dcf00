/*
 * Drives the arena record screen. Awake caches the ArenaMain found by name and the arena data, and
 * Start spawns three result plates for the current, last and highest records under their anchors.
 * While spawned it owns the back key: it pushes its handler on spawn and pops it on despawn, so
 * the two calls stay paired.
 */
using UnityEngine;

public class ArenaResult : MonoBehaviour {
	private ArenaMain main_;
	private ArenaSystem arena_system_;

	[SerializeField] private MenuPrefabBase menu_base_;
	[SerializeField] private Transform result_plate_;
	[SerializeField] private Transform now_score_data_;
	[SerializeField] private Transform before_score_data_;
	[SerializeField] private Transform best_score_data_;

	private GameSystem system_;

	/// <summary>
	/// GameObject.Find needs an active object named ArenaMain in the scene; without one, the
	/// GetComponent call on the result fails.
	/// </summary>
	void Awake () {
		GameObject go = GameObject.Find("ArenaMain");
		this.main_ = go.GetComponent<ArenaMain>();
		this.system_ = GameSystem.instance;
		this.arena_system_ = GameSystem.instance.data_system.arena_system;
	}

	void Start () {	
		this.CreateResultPlate(this.now_score_data_, 0);
		this.CreateResultPlate(this.before_score_data_, 1);
		this.CreateResultPlate(this.best_score_data_, 2);
	}

	void OnSpawned () {
		// 名前ボードを設定する
		this.main_.SetNameBoard("arena_title_record");

		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push(PushBackKey);
	}

	void OnDespawned () {
		GameSystem.instance.button_system.back_key.Pop();
	}

	/// <summary>
	/// Spawns with no parent, then reparents and resets position and scale so the plate sits at the
	/// anchor's origin. in_index picks the record: 0 current, 1 last, 2 highest.
	/// </summary>
	private void CreateResultPlate(Transform in_tf, int in_index){
		Transform index_tf = null;
		ArenaResultSoloData data = null;

		index_tf = system_.pool_system.Spawn("Menu", this.result_plate_, Vector3.zero, Quaternion.identity, null);
		index_tf.parent = in_tf;
		index_tf.localPosition = Vector3.zero;
		index_tf.localScale = Vector3.one;

		switch(in_index){
			case 0:
				data = this.arena_system_.result_data.current_record_;
				break;
			case 1:
				data = this.arena_system_.result_data.last_record_;
				break;
			case 2:
				data = this.arena_system_.result_data.highest_record_;
				break;
		}

		ArenaResultPlate plate;
		plate = index_tf.GetComponent<ArenaResultPlate>();
		plate.SetPlate(data);
	}

	private void PushBackKey () {
		ArenaSystem system = GameSystem.instance.data_system.arena_system;
		// The cancel sound and the state change run only while the button system is in its All
		// state, so presses in any other state are ignored.
		if(GameSystem.instance.button_system.state == ButtonState.All) {

			system.arena_sound_manager.PlaySECancel();

			this.menu_base_.NextState("BackButton");
		}
	}

}
