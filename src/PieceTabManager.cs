using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The piece restoration list: one tab per category (1 costumes, 2 weapons), and the recipes of
/// the chosen category (PieceElementManager). PieceMain.category_id_ keeps the chosen tab, so the
/// list comes back on it after a restoration.
/// </summary>
public class PieceTabManager : MonoBehaviour
{
	/// <summary>
	/// The categories of the tabs, in order.
	/// </summary>
	private static readonly int[] kCategories = { 1, 2 };

	[SerializeField]
	private Transform spawn_prefab_;
	[SerializeField]
	private UIGrid grid_;
	[SerializeField]
	private PieceElementManager element_manager_;

	private List<PieceTabEvent> tab_list_ = new List<PieceTabEvent>();
	private PieceMain main_;

	private void OnSpawned()
	{
		main_ = GameObject.Find("PieceMain").GetComponent<PieceMain>();
		PoolSystem pool = GameSystem.instance.pool_system;
		foreach (int category in kCategories)
		{
			Transform inst = pool.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, grid_.transform);
			inst.localPosition = Vector3.zero;
			inst.localScale = Vector3.one;
			// Each tab is told by its category ("..._1" costumes, "..._2" weapons).
			inst.name = spawn_prefab_.name + category;
			PieceTabEvent tab = inst.GetComponent<PieceTabEvent>();
			tab.SetTabData(category, PushTabButton);
			tab_list_.Add(tab);
		}
		// The first visit shows the costumes.
		if (System.Array.IndexOf(kCategories, main_.category_id_) < 0)
		{
			main_.category_id_ = kCategories[0];
		}
		SetTabActive(main_.category_id_);
		grid_.Reposition();
		element_manager_.SetList(main_);
		StartCoroutine(FadeIn());
	}

	private void OnDespawned()
	{
		PoolSystem pool = GameSystem.instance.pool_system;
		foreach (PieceTabEvent tab in tab_list_)
		{
			if (tab != null) pool.Despawn("Menu", tab.transform, 0.0f);
		}
		tab_list_.Clear();
	}

	/// <summary>
	/// A tab was tapped: its category's recipes replace the list (the shown tab does nothing).
	/// </summary>
	public void PushTabButton(PieceTabEvent tab_event, int category)
	{
		if (main_.category_id_ == category) return;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
		main_.category_id_ = category;
		SetTabActive(category);
		element_manager_.SetList(main_);
	}

	private void SetTabActive(int category)
	{
		for (int i = 0; i < tab_list_.Count; i++)
		{
			tab_list_[i].SetActive(kCategories[i] == category);
		}
	}

	/// <summary>
	/// Input waits for the loading tips (the scene change) to end.
	/// </summary>
	private IEnumerator FadeIn()
	{
		LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;
		loading_tips_ctrl.stop();
		while (loading_tips_ctrl.is_play)
		{
			yield return null;
		}
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}
}
