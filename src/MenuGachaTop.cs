using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gacha's list screen: one page a lottery of GachaSystem.gacha_data_list (its title, help, step
/// help and pickups), a page marker a lottery (MenuGachaNewPagePlate) and one price button a price of
/// the page's lottery (MenuGachaNewButton). The arrows and a drag turn the pages. A price button
/// selects the lottery and the price and asks for the draw ("Lottery"); the lineup button asks for the
/// page's lineup ("Lineup").
/// </summary>
public class MenuGachaTop : MenuPrefabBase
{
	/// <summary>
	/// A drag this long (in pixels, sideways) turns one page.
	/// </summary>
	const float page_drag_ = 100.0f;

	[SerializeField]
	private UILabel				title_label_;
	[SerializeField]
	private UILabel				help_label_;
	[SerializeField]
	private UILabel				step_help_label_;
	[SerializeField]
	private UILabel				pickup_label_;
	[SerializeField]
	private Transform			button_prefab_;
	[SerializeField]
	private UIGrid				button_grid_;
	[SerializeField]
	private Transform			page_prefab_;
	[SerializeField]
	private UIGrid				page_grid_;
	[SerializeField]
	private MenuGachaDrag		drag_;
	[SerializeField]
	private GameObject			left_button_;
	[SerializeField]
	private GameObject			right_button_;

	private GachaSystem			gacha_system_;
	private List<MenuGachaNewButton>	buttons_ = new List<MenuGachaNewButton>();
	private List<MenuGachaNewPagePlate>	pages_ = new List<MenuGachaNewPagePlate>();
	private int					page_ = 0;
	private float				drag_x_ = 0.0f;

	public override void Init()
	{
		gacha_system_ = GameSystem.instance.data_system.gacha_system;
		PoolSystem pool = GameSystem.instance.pool_system;

		// The screen is rebuilt on every visit: the list may have changed (it is read again after
		// each draw).
		foreach (MenuGachaNewPagePlate plate in pages_) pool.Despawn("Menu", plate.transform);
		pages_.Clear();

		List<MenuGachaData> list = gacha_system_.gacha_data_list;
		for (int i = 0; i < list.Count; i++)
		{
			Transform tf = pool.Spawn("Menu", page_prefab_, Vector3.zero, Quaternion.identity, page_grid_.transform);
			tf.localScale = Vector3.one;
			pages_.Add(tf.GetComponent<MenuGachaNewPagePlate>());
		}
		page_grid_.Reposition();

		drag_x_ = 0.0f;
		drag_.SetDrag(OnDrag);

		// Back on the page of the lottery chosen last, while it is still listed.
		int page = gacha_system_.select_gacha_index;
		SetPage(page >= 0 && page < list.Count ? page : 0);

		// The list request leaves the buttons off (outside the tutorial, which drives them itself).
		if (!GameSystem.instance.tutorial_system.is_newbie_tutorial)
		{
			GameSystem.instance.button_system.state = ButtonState.All;
		}
	}

	/// <summary>
	/// Shows the page of the lottery at index (nothing when the list is empty).
	/// </summary>
	void SetPage(int index)
	{
		List<MenuGachaData> list = gacha_system_.gacha_data_list;
		PoolSystem pool = GameSystem.instance.pool_system;

		foreach (MenuGachaNewButton button in buttons_) pool.Despawn("Menu", button.transform);
		buttons_.Clear();

		if (list.Count == 0)
		{
			page_ = 0;
			title_label_.text = string.Empty;
			help_label_.text = string.Empty;
			step_help_label_.text = string.Empty;
			pickup_label_.text = string.Empty;
			left_button_.SetActive(false);
			right_button_.SetActive(false);
			return;
		}

		page_ = Mathf.Clamp(index, 0, list.Count - 1);
		MenuGachaData data = list[page_];

		title_label_.text = data.title_;
		help_label_.text = data.help_;
		step_help_label_.text = data.step_help_;

		// The featured memorias: name and, for a costume, its character.
		List<string> pickups = new List<string>();
		foreach (MenuGachaPickupParam pickup in data.pickup_param_)
		{
			pickups.Add(string.IsNullOrEmpty(pickup.character_name_) ? pickup.name_ : pickup.character_name_ + " " + pickup.name_);
		}
		pickup_label_.text = string.Join("\n", pickups.ToArray());

		for (int i = 0; i < pages_.Count; i++)
		{
			pages_[i].SetPageOn(i == page_);
		}
		left_button_.SetActive(page_ > 0);
		right_button_.SetActive(page_ < list.Count - 1);

		foreach (MenuGachaButtonParam param in data.button_param_)
		{
			Transform tf = pool.Spawn("Menu", button_prefab_, Vector3.zero, Quaternion.identity, button_grid_.transform);
			tf.localScale = Vector3.one;
			MenuGachaNewButton button = tf.GetComponent<MenuGachaNewButton>();
			button.SetButton(param, PushPriceButton, data.category_);
			buttons_.Add(button);
		}
		button_grid_.Reposition();
	}

	/// <summary>
	/// The lottery of the page shown, chosen for what follows.
	/// </summary>
	MenuGachaData SelectPage()
	{
		MenuGachaData data = gacha_system_.gacha_data_list[page_];
		gacha_system_.select_gacha_index = page_;
		gacha_system_.select_data = data;
		gacha_system_.select_lineup_id = data.lottery_id_;
		return data;
	}

	/// <summary>
	/// A price button (MenuGachaNewButton's call back): the draw at the price of that index.
	/// </summary>
	void PushPriceButton(int index)
	{
		if (gacha_system_.gacha_data_list.Count == 0) return;
		MenuGachaData data = SelectPage();
		if (index < 0 || index >= data.button_param_.Count) return;
		gacha_system_.select_button_id = index;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
		NextState("Lottery");
	}

	public void PushLineupButton()
	{
		if (gacha_system_.gacha_data_list.Count == 0) return;
		SelectPage();
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
		NextState("Lineup");
	}

	public void PushLeftButton()
	{
		TurnPage(-1);
	}

	public void PushRightButton()
	{
		TurnPage(1);
	}

	void TurnPage(int step)
	{
		int page = page_ + step;
		if (page < 0 || page >= gacha_system_.gacha_data_list.Count) return;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		SetPage(page);
	}

	/// <summary>
	/// A drag on the page (MenuGachaDrag): a long enough drag to the left shows the next page, to
	/// the right the one before.
	/// </summary>
	void OnDrag(float x)
	{
		drag_x_ += x;
		if (drag_x_ <= -page_drag_)
		{
			drag_x_ = 0.0f;
			TurnPage(1);
		}
		else if (drag_x_ >= page_drag_)
		{
			drag_x_ = 0.0f;
			TurnPage(-1);
		}
	}
}
