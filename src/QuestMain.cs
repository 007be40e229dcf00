using System.Collections;
using UnityEngine;

/// <summary>
/// The quest scene: its controllers (quest, stages, UI, events, effects, story and messages)
/// for QuestStateCtrl. end() leaves for the result scene of the battle type; OnRetire gives the
/// quest up.
/// </summary>
public class QuestMain : MonoBehaviour
{
	[SerializeField] private QuestCtrl quest_ctrl_;
	[SerializeField] private QuestSceneCtrl scene_ctrl_;
	[SerializeField] private QuestUICtrl UI_ctrl_;
	[SerializeField] private QuestEventCtrl event_ctrl_;
	[SerializeField] private QuestEffectCtrl effect_ctrl_;
	[SerializeField] private AdventureCtrl adventure_ctrl_;
	[SerializeField] private MessageCtrl message_ctrl_;

	private SceneState scene_state_;
	private bool is_end_ = false;

	public QuestCtrl quest_ctrl { get { return quest_ctrl_; } }
	public QuestSceneCtrl scene_ctrl { get { return scene_ctrl_; } }
	public QuestUICtrl UI_ctrl { get { return UI_ctrl_; } }
	public QuestEventCtrl event_ctrl { get { return event_ctrl_; } }
	public QuestEffectCtrl effect_ctrl { get { return effect_ctrl_; } }
	public AdventureCtrl adventure_ctrl { get { return adventure_ctrl_; } }
	public MessageCtrl message_ctrl { get { return message_ctrl_; } }

	public SceneState scene_state
	{
		get { return scene_state_; }
		set { scene_state_ = value; }
	}

	public bool is_end { get { return is_end_; } }

	void Awake()
	{
		if (adventure_ctrl_ != null && adventure_ctrl_.message_ctrl == null) adventure_ctrl_.message_ctrl = message_ctrl_;
		if (event_ctrl_ != null) event_ctrl_.adventure_ctrl = adventure_ctrl_;

		// The Quest scene leads the scenes of QuestDataSystem.scene_list: when the list stands at
		// another scene (a direct battle: arena, boss; a story: episode, speedrun opening), that
		// scene comes instead and the quest's own states do not run.
		QuestDataSystem quest_data_system = GameSystem.instance.data_system.quest_data_system;
		int count = quest_data_system.scene_count;
		if (count >= 0 && count < quest_data_system.scene_list.Count && quest_data_system.scene_list[count] != "Quest")
		{
			QuestStateCtrl state_ctrl = GetComponent<QuestStateCtrl>();
			if (state_ctrl != null) state_ctrl.enabled = false;
			is_end_ = true;
			StartCoroutine(HandOverCoroutine(quest_data_system.scene_list[count]));
		}
	}

	/// <summary>
	/// Goes on to scene_name once the change to this scene has ended.
	/// </summary>
	private IEnumerator HandOverCoroutine(string scene_name)
	{
		SceneCtrl scene_ctrl = GameSystem.instance.scene_ctrl;
		while (!scene_ctrl.isScene()) yield return null;
		scene_ctrl.setScene(scene_name);
	}

	/// <summary>
	/// Clears the wave's controllers before the next part of the quest.
	/// </summary>
	public void clear()
	{
		if (event_ctrl_ != null) event_ctrl_.clear();
		if (scene_ctrl_ != null) scene_ctrl_.clear();
		if (UI_ctrl_ != null) UI_ctrl_.clear();
		if (message_ctrl_ != null) message_ctrl_.UIclose();
	}

	/// <summary>
	/// The quest is over: on to its result scene.
	/// </summary>
	public void end()
	{
		if (is_end_) return;
		is_end_ = true;
		StartCoroutine(EndCoroutine(ResultSceneName()));
	}

	private static string ResultSceneName()
	{
		BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
		if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN) return "SpeedrunResult";
		return "QuestResult";
	}

	/// <summary>
	/// The player gives the quest up (menu): the retire result, then the result scene.
	/// </summary>
	public void OnRetire()
	{
		if (is_end_) return;
		is_end_ = true;
		GameSystem game_system = GameSystem.instance;
		BattleDataSystem battle_data_system = game_system.data_system.battle_data_system;
		battle_data_system.battle_result.result = BattleDataSystem.BATTLE_RESULT.kRETIRE;
		if (battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			game_system.data_system.speedrun_system.result_type_ = SpeedrunResultType.Retire;
		}
		StartCoroutine(EndCoroutine(ResultSceneName()));
	}

	private IEnumerator EndCoroutine(string scene_name)
	{
		GameSystem game_system = GameSystem.instance;
		game_system.button_system.state = ButtonState.Off;
		Fade fade = game_system.fade;
		fade.fade_out(Color.black, 0);
		while (!fade.is_end) yield return null;

		clear();
		game_system.pool_system.DespawnAll("Adventure");
		game_system.pool_system.DespawnAll("Quest");
		game_system.pool_system.DespawnAll("QuestMenu");
		scene_state_.setScene(scene_name);
	}
}
