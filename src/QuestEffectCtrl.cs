/*
 * Loads eight quest UI effect prefabs from asset bundles and shows them as pooled "Quest" objects
 * centred under UI_center_ or Screen_Center_. effectLoad starts all the loads at once, and each
 * Load* callback stores its prefab; is_load turns true once every load reports is_end. Each public
 * trigger starts a coroutine that clears is_end_, usually plays a sound, spawns and positions an
 * object and later sets is_end_, and callers poll is_end to sequence steps. Start and end
 * animations remove themselves after 1.5 s. Encounter and shift effects stay until their *End
 * method, so is_end_ always reflects the coroutine that last changed it.
 */
using UnityEngine;
using System.Collections;

public class QuestEffectCtrl : MonoBehaviour
{
	/// <summary>
	/// Becomes true only after every entry in effectLoadCoroutine reports is_end, and goes back to
	/// false when a new load starts.
	/// </summary>
	private bool is_load_ = false;
	/// <summary>
	/// One completion flag shared by all effect coroutines, with no per-effect state.
	/// </summary>
	private bool is_end_ = false;
	private GameSystem game_system_ = null;
	private GameObject quest_start_anime_obj_ = null;
	private GameObject quest_end_anime_obj_ = null;
	private GameObject encount_anime_enemy_obj_ = null;
	private GameObject encount_anime_boss_obj_ = null;
	private GameObject quest_start_obj_ = null;
	private GameObject encount_zako_obj_ = null;
	private GameObject encount_boss_obj_ = null;

	/// <summary>
	/// Exposed through shift_effect; it is null whenever the shift effect is not showing.
	/// </summary>
	private GameObject shift_effect_obj_ = null;

	/// <summary>
	/// Each prefab is null until its Load* callback runs, and spawning before then throws on
	/// .transform.
	/// </summary>
	private GameObject prefab_quest_start_anime_ = null;
	private GameObject prefab_quest_end_anime_ = null;
	private GameObject prefab_encount_anime_enemy_ = null;
	private GameObject prefab_encount_anime_boss_ = null;
	private GameObject prefab_encount_zako_ = null;
	private GameObject prefab_quest_start_ = null;
	private GameObject prefab_encount_boss_ = null;

	private GameObject prefab_shift_effect_ = null;

	/// <summary>
	/// UI_center_ is the parent for every UI effect; Screen_Center_ is used only by the shift
	/// effect.
	/// </summary>
	[SerializeField] private GameObject UI_center_ = null;
	[SerializeField] private GameObject Screen_Center_ = null;

	// Use this for initialization
	void Start()
	{
		// Every trigger uses game_system_, so none can run before Start has cached it.
		game_system_ = GameSystem.instance;
	}
	public bool is_load
	{
		get
		{
			return is_load_;
		}
	}
	public bool is_end
	{
		get
		{
			return is_end_;
		}
	}
	public GameObject shift_effect
	{
		get
		{
			return shift_effect_obj_;
		}
	}
	IEnumerator questStartAnimeCoroutine()
	{
		is_end_ = false;
		game_system_.sound_ctrl.PlaySE("se_qu_0007");
		// The object spawns at world zero. Setting transform.parent keeps the world position, so
		// localPosition and localScale are reset afterwards to centre it under the parent.
		quest_start_anime_obj_ = game_system_.pool_system.Spawn("Quest", prefab_quest_start_anime_.transform, Vector3.zero, Quaternion.identity).gameObject;

		quest_start_anime_obj_.transform.parent = UI_center_.transform;
		quest_start_anime_obj_.transform.localPosition = Vector3.zero;
		quest_start_anime_obj_.transform.localScale = Vector3.one;

		// The animation stays visible for 1.5 s, then goes back to the pool, and the field is
		// cleared so no pooled object is still referenced.
		yield return new WaitForSeconds(1.5f);

		game_system_.pool_system.Despawn("Quest", quest_start_anime_obj_.transform, 0);

		quest_start_anime_obj_ = null;
		is_end_ = true;
		yield return null;
	}
	IEnumerator questEndAnimeCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0006");
		quest_end_anime_obj_ = game_system_.pool_system.Spawn("Quest", prefab_quest_end_anime_.transform, Vector3.zero, Quaternion.identity).gameObject;

		quest_end_anime_obj_.transform.parent = UI_center_.transform;
		quest_end_anime_obj_.transform.localPosition = Vector3.zero;
		quest_end_anime_obj_.transform.localScale = Vector3.one;

		yield return new WaitForSeconds(1.5f);

		game_system_.pool_system.Despawn("Quest", quest_end_anime_obj_.transform, 0);

		quest_end_anime_obj_ = null;
		is_end_ = true;
		yield return null;
	}
	/// <summary>
	/// Starts the fade and polls once per frame until fade_effect reports is_wait; is_end_ is
	/// raised at that moment, not when the fade finishes.
	/// </summary>
	IEnumerator questResultCoroutine()
	{
		is_end_ = false;

		game_system_.fade_effect_ctrl.fadeEffect();
		while (true)
		{
			if (game_system_.fade_effect_ctrl.fade_effect.is_wait == true)
			{
				break;
			}
			yield return null;
		}
		is_end_ = true;

		yield return null;
	}
	/// <summary>
	/// Same polling pattern as questResultCoroutine, but it watches floor_effect.
	/// </summary>
	IEnumerator floorResultCoroutine()
	{
		is_end_ = false;

		game_system_.fade_effect_ctrl.floorEffect();
		while (true)
		{
			if (game_system_.fade_effect_ctrl.floor_effect.is_wait == true)
			{
				break;
			}
			yield return null;
		}
		is_end_ = true;

		yield return null;
	}
	IEnumerator encountAnimeEnemyCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0004");
		encount_anime_enemy_obj_ = game_system_.pool_system.Spawn("Quest", prefab_encount_anime_enemy_.transform, Vector3.zero, Quaternion.identity).gameObject;

		encount_anime_enemy_obj_.transform.parent = UI_center_.transform;
		encount_anime_enemy_obj_.transform.localPosition = Vector3.zero;
		encount_anime_enemy_obj_.transform.localScale =  Vector3.one;

		// Shader and layer are applied to the object and all its children after reparenting. The
		// boss variant does this before reparenting.
		Utility.FindSetShader(encount_anime_enemy_obj_.transform);
		Utility.SetLayerAllChildren(encount_anime_enemy_obj_.transform, LayerMask.NameToLayer("UIMain"));
		// is_end_ is raised in the same frame as the spawn, and this coroutine never despawns the
		// object.
		is_end_ = true;
		yield return null;
	}
	IEnumerator encountAnimeBossCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0005");
		encount_anime_boss_obj_ = game_system_.pool_system.Spawn("Quest", prefab_encount_anime_boss_.transform, Vector3.zero, Quaternion.identity).gameObject;

		Utility.FindSetShader(encount_anime_boss_obj_.transform);
		Utility.SetLayerAllChildren(encount_anime_boss_obj_.transform, LayerMask.NameToLayer("UIMain"));
		encount_anime_boss_obj_.transform.parent = UI_center_.transform;
		encount_anime_boss_obj_.transform.localPosition = Vector3.zero;
		encount_anime_boss_obj_.transform.localScale = Vector3.one;
		is_end_ = true;
		yield return null;
	}
	IEnumerator questStartCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0007");
		quest_start_obj_ = game_system_.pool_system.Spawn("Quest", prefab_quest_start_.transform, Vector3.zero, Quaternion.identity).gameObject;

		quest_start_obj_.transform.parent = UI_center_.transform;
		quest_start_obj_.transform.localPosition = Vector3.zero;
		quest_start_obj_.transform.localScale = new Vector3(350f, 350f, 350f);

		Utility.FindSetShader(quest_start_obj_.transform);
		Utility.SetLayerAllChildren(quest_start_obj_.transform, LayerMask.NameToLayer("UIMain"));

		// Waits one frame after spawning before turning the fade off.
		yield return null;

		Fade.instance.fade_off();
		yield return new WaitForSeconds(2.0f);
		// is_end_ rises 2 s after the fade, but the object stays one more second before
		// despawning, so a caller may move on while it is still visible.
		is_end_ = true;
		yield return new WaitForSeconds(1.0f);

	
		game_system_.pool_system.Despawn("Quest",quest_start_obj_.transform, 0);

		// The field is cleared only after despawn, about 3 s after the coroutine began.
		quest_start_obj_ = null;
		yield return null;
	}
	IEnumerator encountZakoCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0004");
		encount_zako_obj_ = game_system_.pool_system.Spawn("Quest", prefab_encount_zako_.transform, Vector3.zero, Quaternion.identity).gameObject;

		encount_zako_obj_.transform.parent = UI_center_.transform;
		encount_zako_obj_.transform.localPosition = Vector3.zero;
		// Scaled to 450 on each axis; the anime-style prefabs use a scale of 1.
		encount_zako_obj_.transform.localScale = new Vector3(450f, 450f, 450f);

		Utility.FindSetShader(encount_zako_obj_.transform);
		Utility.SetLayerAllChildren(encount_zako_obj_.transform, LayerMask.NameToLayer("UIMain"));
		// The zako overlay stays spawned until encountZakoEnd is called.
		is_end_ = true;
		yield return null;
	}
	IEnumerator encountBossCoroutine()
	{
		is_end_ = false;

		game_system_.sound_ctrl.PlaySE("se_qu_0005");
		encount_boss_obj_ = game_system_.pool_system.Spawn("Quest", prefab_encount_boss_.transform, Vector3.zero, Quaternion.identity).gameObject;

		Utility.FindSetShader(encount_boss_obj_.transform);
		Utility.SetLayerAllChildren(encount_boss_obj_.transform, LayerMask.NameToLayer("UIMain"));
		encount_boss_obj_.transform.parent = UI_center_.transform;
		encount_boss_obj_.transform.localPosition = Vector3.zero;
		encount_boss_obj_.transform.localScale = new Vector3(450f, 450f, 450f);
		// The boss overlay stays until encountBossEnd is called.
		is_end_ = true;
		yield return null;
	}
	IEnumerator shiftEfffectCoroutine()
	{
		is_end_ = false;

		// The shift effect goes on the UIScreen layer under Screen_Center_, not on the UIMain
		// layer used by the other effects.
		shift_effect_obj_ = game_system_.pool_system.Spawn("Quest", prefab_shift_effect_.transform, Vector3.zero, Quaternion.identity).gameObject;

		Utility.FindSetShader(shift_effect_obj_.transform);
		Utility.SetLayerAllChildren(shift_effect_obj_.transform, LayerMask.NameToLayer("UIScreen"));

		shift_effect_obj_.transform.parent = Screen_Center_.transform;
		shift_effect_obj_.transform.localPosition = Vector3.zero;
		shift_effect_obj_.transform.localScale = Vector3.one;

		is_end_ = true;
		yield return null;
	}
	public void LoadQuestStartAnime(AssetsDataLoad.AssetsData data)
	{
		// The cast uses as, so an asset that is not a GameObject leaves the prefab null.
		prefab_quest_start_anime_ = data.assets as GameObject;
	}
	public void LoadQuestEndAnime(AssetsDataLoad.AssetsData data)
	{
		prefab_quest_end_anime_ = data.assets as GameObject;
	}
	public void LoadEncountAnimeEnemy(AssetsDataLoad.AssetsData data)
	{
		prefab_encount_anime_enemy_ = data.assets as GameObject;
	}
	public void LoadEncountAnimeBoss(AssetsDataLoad.AssetsData data)
	{
		prefab_encount_anime_boss_ = data.assets as GameObject;
	}
	public void LoadEncountZako(AssetsDataLoad.AssetsData data)
	{
		prefab_encount_zako_ = data.assets as GameObject;
	}
	public void LoadQuestStart(AssetsDataLoad.AssetsData data)
	{
		prefab_quest_start_ = data.assets as GameObject;
	}
	public void LoadEncountBoss(AssetsDataLoad.AssetsData data)
	{
		prefab_encount_boss_ = data.assets as GameObject;
	}
	public void LoadShiftEffect(AssetsDataLoad.AssetsData data)
	{
		prefab_shift_effect_ = data.assets as GameObject;
	}
	/// <summary>
	/// Loads the eight effect bundles, each entry paired with the callback that stores its prefab.
	/// </summary>
	IEnumerator effectLoadCoroutine()
	{
		is_load_ = false;

		AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
		AssetsDataLoad.AssetsData[] data_list =
			new AssetsDataLoad.AssetsData[]
		{
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "mapencountanime_ex3",
				is_platform = true,
				callback = LoadEncountAnimeEnemy
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "mapencountbossanime_ex3",
				is_platform = true,
				callback = LoadEncountAnimeBoss
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "searchendanime",
				is_platform = true,
				callback = LoadQuestEndAnime
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "searchstartanime",
				is_platform = true,
				callback = LoadQuestStartAnime
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "ui_encount_boss",
				is_platform = true,
				callback = LoadEncountBoss
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "ui_encount_zako",
				is_platform = true,
				callback = LoadEncountZako
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "ui_misson_start",
				is_platform = true,
				callback = LoadQuestStart
			},
			new AssetsDataLoad.AssetsData()
			{
				path = "AssetBundle/QuestEffect/",
				name = "ui_search00",
				is_platform = true,
				callback = LoadShiftEffect
			}
		};
		// All eight loads start together. Each callback writes its own field, so the order in
		// which they finish does not matter.
		foreach (AssetsDataLoad.AssetsData data in data_list)
		{
			StartCoroutine(assets_data_load.loadAsset(data));
		}
		// Waits one frame after starting the loads before it begins polling.
		yield return null;

		while (true)
		{
			// Treated as done only if no entry has is_end false; one unfinished entry keeps the
			// loop waiting another frame.
			bool is_load = true;
			foreach (AssetsDataLoad.AssetsData data in data_list)
			{
				if (data.is_end != true)
				{
					is_load = false;
				}
			}
			if (is_load == true)
			{
				break;
			}
			yield return null;
		}

		is_load_ = true;

		yield return null;
	}
	public void questAnimeEnd()
	{
		StartCoroutine(questEndAnimeCoroutine());
	}
	public void questResult()
	{
		StartCoroutine(questResultCoroutine());
	}
	public void floorResult()
	{
		StartCoroutine(floorResultCoroutine());
	}
	public void questStart()
	{
		StartCoroutine(questStartCoroutine());
	}
	public void encountZako()
	{
		StartCoroutine(encountZakoCoroutine());
	}
	public void encountBoss()
	{
		StartCoroutine(encountBossCoroutine());
	}
	public void shiftEffect()
	{
		StartCoroutine(shiftEfffectCoroutine());
	}
	public void encountZakoEnd()
	{
		// Does nothing when no zako overlay is showing. After a call the field is null, so a
		// second call is a no-op.
		if (encount_zako_obj_ != null)
		{
			game_system_.pool_system.Despawn("Quest", encount_zako_obj_.transform, 0);
			encount_zako_obj_.SetActive(false);
			encount_zako_obj_ = null;
		}
	}
	public void encountBossEnd()
	{
		// Same guard, despawn, deactivate and clear steps as encountZakoEnd, applied to the boss
		// overlay.
		if (encount_boss_obj_ != null)
		{
			game_system_.pool_system.Despawn("Quest", encount_boss_obj_.transform, 0);
			encount_boss_obj_.SetActive(false);
			encount_boss_obj_ = null;
		}
	}
	public void shiftEffectEnd()
	{
		// Clears shift_effect_obj_, so the shift_effect property returns null afterwards.
		if (shift_effect_obj_ != null)
		{
			game_system_.pool_system.Despawn("Quest", shift_effect_obj_.transform, 0);
			shift_effect_obj_.SetActive(false);
			shift_effect_obj_ = null;
		}
	}
	/// <summary>
	/// Wait for is_load before calling any trigger, or the spawn will find a null prefab.
	/// </summary>
	public void effectLoad()
	{
		StartCoroutine(effectLoadCoroutine());
	}
}
