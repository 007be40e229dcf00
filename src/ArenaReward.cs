/*
 * Drives the arena reward screen. On each spawn it sets the title board and shows the player's
 * current arena score and rank. While spawned it holds the back key, pushing its handler on spawn
 * and popping it on despawn.
 */
using UnityEngine;

public class ArenaReward : MonoBehaviour {
	private ArenaMain main_;
	private ArenaSystem arena_system_;

	[SerializeField] private MenuPrefabBase menu_base_;
	[SerializeField] private UILabel score_text_;
	[SerializeField] private UILabel ranking_text_;
	[SerializeField] private UILabel time_text_;

	void Awake () {
		GameObject go = GameObject.Find("ArenaMain");
		this.main_ = go.GetComponent<ArenaMain>();
		this.arena_system_ = GameSystem.instance.data_system.arena_system;
	}

	/// <summary>
	/// Runs on every spawn, the first included, so the score and rank are read again each time.
	/// </summary>
	void OnSpawned () {
		// 名前ボードを設定する
		this.main_.SetNameBoard("arena_title_reward");
		this.SetScore(this.arena_system_.self_data.score);
		this.SetRanking(this.arena_system_.self_data.rank);

		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push(PushBackKey);
	}

	void OnDespawned () {
		GameSystem.instance.button_system.back_key.Pop();
	}

	private void SetScore(int in_score){
		this.score_text_.text = in_score.ToString();
	}

	private void SetRanking(int in_rank){
		// A rank of 0 shows a dash.
		if(in_rank == 0){
			this.ranking_text_.text = "-";
		}else{
			this.ranking_text_.text = in_rank.ToString();
		}
	}

	private void SetTime(int in_time){
		this.time_text_.text = in_time.ToString();
	}

	private void PushBackKey () {
		ArenaSystem system = GameSystem.instance.data_system.arena_system;
		// Acts only in the All button state, playing the cancel sound before moving the menu to
		// BackButton.
		if(GameSystem.instance.button_system.state == ButtonState.All) {

			system.arena_sound_manager.PlaySECancel();

			this.menu_base_.NextState("BackButton");
		}
	}
}
