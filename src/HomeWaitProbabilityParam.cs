/*
 * A ScriptableObject asset holding a character's personality, a movement speed factor and a
 * serialized list of per-state probability entries. Each entry pairs a HomeState with a weight, a
 * state name and the behaviour patterns to draw from. Init rebuilds probability_dic_ from the
 * list, since Unity does not serialize the dictionary and it starts empty on load.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu( fileName = "HomeWaitProbabilityParam", menuName = "ScriptableObject/HomeWaitProbabilityParam", order = 0 )]
public class HomeWaitProbabilityParam : ScriptableObject {
	public enum HomeState {
		Wait,
		Move,
		SitDown,
		Reply,
		Talk,
	}

	[System.Serializable]
	public class WatiProbability {
		[Header( "ステートの確率" )]
		public int probability_ = 0;
		[Header( "ターゲットのステート" )]
		public string state_name = string.Empty;
		public HomeState state_ = HomeState.Move;
		[Header( "行動パターンの指定" )]
		public List<HomeCharacterStateData> state_data_list_ = new List<HomeCharacterStateData>();
	}

	[Header( "キャラクターの性格指定" )]
	public CharacterPersonality personality_ = CharacterPersonality.Cool;
	[Header( "移動速度係数" )]
	public float move_speed_ratio_ = 1.0f;


	public Dictionary<HomeState, WatiProbability> probability_dic_ = new Dictionary<HomeState, WatiProbability>();

	[SerializeField]
	private List<WatiProbability> probability_list_ = new List<WatiProbability>();


	/// <summary>
	/// OnInspectorGUI() fixed bug.
	/// </summary>
	public void Init() {
		probability_dic_.Clear();
		foreach( WatiProbability probability in probability_list_ ) {
			// Dictionary.Add throws ArgumentException if two entries share the same state_, so
			// each HomeState may appear at most once in the list.
			probability_dic_.Add( probability.state_, probability );
		}
	}
}
