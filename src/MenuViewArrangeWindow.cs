/*
 * Lets the player place the characters currently active on stage onto a grid board and rotate
 * them. Icons are spawned from the Menu pool into arrange_icon_list_, with a parallel
 * chara_locate_list_ of grid cells; arrange_select_index_ points into both lists at the selected
 * character. Tapping an icon selects it and hides the board cell beneath it through
 * current_select_unit_. Tapping a free cell moves the selected icon there and passes the cell to
 * arrangement_service_ and change_character_.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.UI;
using LunaSchedule;

/// <summary>
/// Holds one character's grid cell as column x and row y, the same units OnBoardTap derives from a
/// board index.
/// </summary>
public class CharaLocate
{
	private int x_;

	private int y_;


	public void SetXY(int x, int y)
	{
		x_ = x;
		y_ = y;
	}

	public int GetX()
	{
		return x_;
	}

	public int GetY()
	{
		return y_;
	}
}

public class MenuViewArrangeWindow : MonoBehaviour
{
	int arrange_select_index_;
	/// <summary>
	/// Board cells in row-major order, seven per row: OnBoardTap maps index i to column i%7 and row
	/// i/7.
	/// </summary>
	[SerializeField]
	public MenuSelectUnit[] board_coordinate_list_ = new MenuSelectUnit[28]; //配置ボード


	//アイコンリスト
	private List<ArrangeCharaIcon> arrange_icon_list_ = new List<ArrangeCharaIcon>();

	//Playerの配置リスト
	private List<CharaLocate> chara_locate_list_ = new List<CharaLocate>();

	//アイコンの配置座標
	private float arrange_icon_space_ = 80.0f;

	//アイコンのPrefab
	[SerializeField]
	private Transform arrange_charaicon_prefab_;

	//MenuBaseController
	[SerializeField]
	private MenuPrefabBase menu_base_;

	//現在選択中のアイコン
	private MenuSelectUnit current_select_unit_;

	private PoolSystem pool_;

	private CharacterViewMain main_;
	/// <summary>
	/// Set at the end of Start; until then OnEnable skips the rebuild because main_ and pool_ are
	/// still unset.
	/// </summary>
	private bool is_start_;

	// Use this for initialization
	public void Start ()
    {
		main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
		main_.arrange_window = this;
		pool_ = GameSystem.instance.pool_system;
		SetCallBack(OnBoardTap);
		is_start_ = true;
        SetIcon();
    }

    /// <summary>
    /// Returns every icon to the Menu pool and empties the icon list; SetIcon clears the locate
    /// list separately.
    /// </summary>
    public void Reset()
    {
		foreach(ArrangeCharaIcon icon in arrange_icon_list_)
		{
			pool_.Despawn(PoolCategory.Menu.ToString(), icon.transform);
		}
		arrange_icon_list_.Clear();
    }

	void OnEnable()
	{
		// Every cell is shown first; SetIcon then hides the cells that have an icon on them.
		foreach(MenuSelectUnit board in board_coordinate_list_)
		{
			board.gameObject.SetActive(true);
		}
		if(is_start_)
		{
			// The view controller stays disabled while this window is open, and OnDisable turns it
			// back on.
			main_.view_Controller_.enabled = false;
			SetIcon();
		}

	}

	void OnDisable()
	{
		if(main_ != null)
		{
			main_.view_Controller_.enabled = true;
		}
	}

    /// <summary>
    /// アイコンを生成
    /// </summary>
    private void SetIcon()
    {
		// Rebuilds all icons from scratch. The counter i advances only for characters marked
		// active, so an icon and its CharaLocate share one index; if only the second and fourth
		// user characters are active, they get indices 0 and 1.
		Reset();

		chara_locate_list_.Clear();
        Transform spawn_object;

        int i = 0;
        foreach (var chara_param in GameSystem.instance.data_system.user_param.character_param)
        {
			if(main_.change_character_.chara_active_dictionary_[chara_param.character_id])
			{
				spawn_object = pool_.Spawn(PoolCategory.Menu.ToString(), arrange_charaicon_prefab_, new Vector3(), new Quaternion(), transform);

				CharaLocate c = new CharaLocate();
				int[] locate = main_.arrangement_service_.GetCharacterPosition(chara_param.character_id);

				c.SetXY(
					locate[0], 
					locate[1]
					);
				chara_locate_list_.Add(c);

				// GetBoardPos reads the entry just added at index i, so the Add above must come
				// first.
				spawn_object.localPosition = GetBoardPos(i);
				spawn_object.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				spawn_object.gameObject.SetActive(true);

				ArrangeCharaIcon arrange_chara_icon = spawn_object.gameObject.GetComponent<ArrangeCharaIcon>();
				arrange_chara_icon.SetChara(chara_param.character_id);
				arrange_chara_icon.SetCallBack(PrimaryPushUnit);
				arrange_chara_icon.SetRotate(main_.change_character_.GetRotateAngle(chara_param.character_id));

				if (chara_param.character_id == main_.change_character_.select_character_id)
				{
					arrange_chara_icon.SetActive(true);
					arrange_select_index_ = i;
				}
				else
				{
					arrange_chara_icon.SetActive(false);
				}

				// Hides the cell under each new icon; after the loop current_select_unit_ holds
				// the cell of the last icon spawned.
				current_select_unit_ = board_coordinate_list_[GetBoardIndex(spawn_object.localPosition.x,spawn_object.localPosition.y)];
				current_select_unit_.gameObject.SetActive(false);
				arrange_icon_list_.Add(arrange_chara_icon);
				
				i++;
			}
        }
        
    }

	/// <summary>
	/// キャラタップ時の処理
	/// </summary>
	public virtual void PrimaryPushUnit(ArrangeCharaIcon tap_unit)
    {
		// Selects the tapped icon, deselects the others and moves the hidden board cell to the one
		// under it; i tracks list position so arrange_select_index_ fits both parallel lists.
		int i = 0;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0004", false);
		foreach (ArrangeCharaIcon icon in arrange_icon_list_)
        {
            if (icon == tap_unit)
            {

                icon.SetActive(true);
				arrange_select_index_ = i;
				ChangeBoardActive(board_coordinate_list_[
					GetBoardIndex(icon.transform.localPosition.x,icon.transform.localPosition.y)]);

				main_.mode_character_manager.SetActiveByCharaId(tap_unit.chara_id_);
            }
            else
            {
                icon.SetActive(false);
            }
			i++;
        }
    }

	/// <summary>
	/// OKボタンタップ時の処理
	/// </summary>
    public void PushOkButton()
    {
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);

		//メインボタンに移動
        menu_base_.NextState("Back");
    }

	/// <summary>
	/// 右回転ボタン処理
	/// </summary>
    public void PushRightButton()
    {
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
		OnRotateRight();
    }

	/// <summary>
	/// 左回転ボタンタップ処理
	/// </summary>
    public void PushLeftButton()
    {

	    GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
		OnRotateLeft();

    }
	/// <summary>
	/// ボードタップ時の処理
	/// </summary>
	public virtual void OnBoardTap(MenuSelectUnit tap_unit)
    {
		// Marks the tapped cell selected and the rest unselected, then moves the selected
		// character there only if no character occupies it, so tapping its own cell changes
		// nothing. Index 15 gives column 1, row 2.
		int i = 0;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0004", false);
		foreach (MenuSelectUnit board in board_coordinate_list_)
        {
            if (board == tap_unit)
            {
                ChangeBoardActive(board);
				int cx = i%7;
				int cy = i/7;
				if(IsExistIcon(cx,cy) == false)
				{
					// The CharaLocate is updated before GetBoardPos so the icon lands on the new
					// cell.
					chara_locate_list_[arrange_select_index_].SetXY(cx,cy);
					arrange_icon_list_[arrange_select_index_].transform.localPosition = GetBoardPos(arrange_select_index_);
                    int[] locate = new int[2] { cx, cy };
                    int character_id = arrange_icon_list_[arrange_select_index_].chara_id_;
					main_.arrangement_service_.SetPosition(locate, character_id);
					main_.change_character_.LocateChara(character_id,cx,cy);
				}
            }
            else
            {
                board.SetActive(false);
            }
			i++;
        }
    }

	/// <summary>
	/// Re-shows the previously hidden cell's object, then records the given cell and hides its
	/// object; the unit's own SetActive(true) flag is set first.
	/// </summary>
	public void ChangeBoardActive(MenuSelectUnit unit)
	{
		unit.SetActive( true );
		if (current_select_unit_ != null)
		{
			current_select_unit_.gameObject.SetActive(true);
		}
		current_select_unit_ = unit;
		unit.gameObject.SetActive(false);
	}

	/// <summary>
	/// Selects the icon with the given character id and records the cell under it as
	/// current_select_unit_ after re-showing the previous one; unlike the other overload it does
	/// not hide the new cell.
	/// </summary>
	public void ChangeBoardActive(int character_id)
	{
		if(arrange_icon_list_ == null)
		{
			return;
		}
		for (int i = 0; i < arrange_icon_list_.Count; i++)
		{
			if( arrange_icon_list_[i].chara_id_ == character_id )
			{
				arrange_icon_list_[i].SetActive( true );
				if (current_select_unit_ != null)
				{
					current_select_unit_.gameObject.SetActive(true);
				}
				current_select_unit_ = board_coordinate_list_[
					GetBoardIndex(arrange_icon_list_[i].transform.localPosition.x,arrange_icon_list_[i].transform.localPosition.y)];
			}
			else
			{
				arrange_icon_list_[i].SetActive( false );
			}
		}
	}
    /// <summary>
    /// 配置ボードの座標を取得する
    /// </summary>
    private Vector3 GetBoardPos(int i)
    {	
        // Converts a grid cell to an icon position at 80 units per cell from (-230, -400); cell
        // (2, 1) gives (-70, -320).
        return (new Vector3((-230.0f) + chara_locate_list_[i].GetX()*arrange_icon_space_, (-400.0f) + chara_locate_list_[i].GetY()*arrange_icon_space_, 0.0f));
    }

    /// <summary>
    /// 配置ボードのインデックスを取得
    /// </summary>
	private int GetBoardIndex(float x, float y)
    {
		// Finds the board cell whose position plus (-230, -160) equals the given point exactly;
		// when none matches it returns 0, the first cell.
		Vector2 offset = new Vector2((-230.0f),(-160.0f));
		for (int i = 0; i < board_coordinate_list_.Length; i++)
        {
			Vector3 pos = board_coordinate_list_[i].transform.localPosition;
			if (pos.x + offset.x == x )
            {
				if(board_coordinate_list_[i].transform.localPosition.y + offset.y == y )
				{
					return i;
				}
            }
        }
        return 0;
    }

	/// <summary>
	/// マス上に既にキャラが存在するか
	/// </summary>
	private bool IsExistIcon(int x,int y)
	{
		// True if any CharaLocate, the selected one included, is at the given cell.
		bool is_exist = false;
		foreach(var c in chara_locate_list_)
		{
			if(c.GetX() == x && c.GetY() == y)
			{
				is_exist = true;
			}
		}

		return is_exist;
	}

	/// <summary>
	/// Turns the selected character by 45 degrees through change_character_.RotateRight and mirrors
	/// the turn on its icon; OnRotateRight does the opposite pair. Both need at least one icon.
	/// </summary>
	public void OnRotateLeft()
	{
		main_.change_character_.RotateRight(arrange_icon_list_[arrange_select_index_].chara_id_,45.0f);
		arrange_icon_list_[arrange_select_index_].RotateRight();
	}
	public void OnRotateRight()
	{
		main_.change_character_.RotateLeft(arrange_icon_list_[arrange_select_index_].chara_id_,45.0f);
		arrange_icon_list_[arrange_select_index_].RotateLeft();
	}

    /// <summary>
    /// ボードタップ時の関数をセット
    /// </summary>
    public void SetCallBack(SelectUnitCallBack func)
    {
        foreach (MenuSelectUnit board in board_coordinate_list_)
        {
            board.SetCallBack(func);
        }
    }
}
