using System.Collections;
using UnityEngine;

/// <summary>
/// The emblem (symbol) a quest dropped: play() shows it against the one the leader's memoria
/// wears now; on entry the new emblem is put on (equipSymbol request) and a message tells so,
/// on cancel it is kept in the box. is_end turns true when all is closed.
/// </summary>
public class ResultEmblemCtrl : MonoBehaviour
{
	[SerializeField]
	private ResultEmblemInfoCtrl info_ctrl_;

	[SerializeField]
	private ResultEmblemMessageCtrl message_ctrl_;

	//付け替える場所(1:衣装 2:武器)
	[SerializeField]
	private int equip_place_ = 1;

	[SerializeField]
	private string equipped_message_key_ = "result_emblem_equipped";

	[SerializeField]
	private string kept_message_key_ = "result_emblem_kept";

	private bool is_end_ = true;

	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// Whether the last emblem was put on.
	/// </summary>
	public bool is_equipped { get; private set; }

	public void play(int symbol_id)
	{
		is_end_ = false;
		is_equipped = false;
		StartCoroutine(PlayCoroutine(symbol_id));
	}

	private IEnumerator PlayCoroutine(int symbol_id)
	{
		if (info_ctrl_ != null)
		{
			info_ctrl_.init(equip_place_, symbol_id);
			info_ctrl_.is_entry = false;
			info_ctrl_.is_cancel = false;
			info_ctrl_.open();
			yield return null;
			while (!info_ctrl_.is_open) yield return null;
			while (!info_ctrl_.is_entry && !info_ctrl_.is_cancel) yield return null;
			is_equipped = info_ctrl_.is_entry;
			info_ctrl_.close();
			yield return null;
			while (!info_ctrl_.is_close) yield return null;
		}

		if (is_equipped)
		{
			GameSystem game_system = GameSystem.instance;
			var api = new equipSymbolAPI();
			api.on_end += game_system.loading.end;
			game_system.loading.play();
			api.Request(game_system.data_system.user_param.session_id, equip_place_);
			while (!api.is_end) yield return null;
		}

		if (message_ctrl_ != null)
		{
			message_ctrl_.init(Common.UI.UIText.Get(is_equipped ? equipped_message_key_ : kept_message_key_));
			message_ctrl_.is_enter = false;
			message_ctrl_.open();
			yield return null;
			while (!message_ctrl_.is_open) yield return null;
			while (!message_ctrl_.is_enter) yield return null;
			message_ctrl_.close();
			yield return null;
			while (!message_ctrl_.is_close) yield return null;
		}

		is_end_ = true;
	}
}
