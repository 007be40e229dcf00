/*
 * Builds the scrolling grid of recipe cells for the category selected in PieceMain and routes cell
 * taps. SetList filters PieceMain.recipe_list_ to that category, marks each recipe as craftable or
 * not, sorts the result through PieceElementSort and rebuilds the pooled rows. The EndlessScroll
 * then calls OnInitializeItem to bind each row to a slice of the sorted list. A tap stores the
 * recipe and cell in PieceMain and advances the menu, while a long tap opens a costume or weapon
 * detail window.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.UI;

public class PieceElementManager : MonoBehaviour 
{
	[SerializeField]
	private MenuPrefabBase menu_prefab_base_;
	[SerializeField]
	protected PieceElementSort sort_;
	[SerializeField]
	private Transform spawn_obj_;
	[SerializeField]
	private Transform element_storage_;
	[SerializeField]
	private EndlessScroll element_list_root_;
	[SerializeField]
	private Transform despawn_parent_;

	[Space(10)]
	private Transform window;
	[SerializeField]
	private Transform costume_window_;
	[SerializeField]
	private Transform weapon_window_;
	public Transform detaile_window_;

	private GameSystem game_system_;
	private PieceMain main_;

	private List<PieceRecipeData> recipe_data_list_ = new List<PieceRecipeData>();

	[Space(10)]
	public int spawn_plate_count_ = 4;

	public int list_horizontal_count_ = 6;

	public int cell_width_ = 140;

	public List<Transform> empty_prefab_list_ = new List<Transform>();

	public List<Transform> element_list_ = new List<Transform>();

	public void SetList( PieceMain main )
	{
		// Reset despawns the previous cells and rows before the new list is built.
		Reset();

		main_ = main;
		game_system_ = GameSystem.instance ;

		UserParam user_param = game_system_.data_system.user_param;

		List<PieceRecipeData> new_list = new List<PieceRecipeData> ();
		foreach(PieceRecipeData recipe in main_.recipe_list_)
		{
			int category = recipe.exchange_item_id_ / 10000000;
			// category_id_ is one below the id's category. For example, category_id_ 1 keeps ids
			// whose id / 10000000 is 2, such as 20000015.
			if( main.category_id_ == category - 1)
			{
				UserItemParam item_param = user_param.get_item_data (recipe.piece_id_);
				// sort_number_ 0 marks enough pieces and 1 marks too few, so the ascending sort
				// puts craftable recipes first.
				if (item_param.item_count < recipe.need_count) {
					recipe.sort_number_ = 1;
				} else {
					recipe.sort_number_ = 0;
				}
				new_list.Add (recipe);
			}
		}

		recipe_data_list_ = sort_.RunSort(new_list);

		CreateList();
	}

	private void CreateList()
	{
		// The row count is the number of full rows, plus one for a partial row, capped by
		// spawn_plate_count_. For example, 14 recipes at 6 per row give 2 full rows with a
		// remainder of 2, so 3 rows; 40 recipes give 6 full rows, which is capped to 4.
		int count = recipe_data_list_.Count / list_horizontal_count_;
		int num = count;
		if ( num > spawn_plate_count_ ) {
			num = spawn_plate_count_;
		}
		else if( recipe_data_list_.Count % list_horizontal_count_ != 0 )
		{
			num++;
		}

		// Rows get their data only through this callback; the cells spawned below start out empty.
		element_list_root_.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

		for(int i = 0 ; i < num ; i++)
		{
			Transform element_root = null ;
			element_root = game_system_.pool_system.Spawn (
				"Menu",
				element_storage_,
				Vector3.zero,
				Quaternion.identity,
				element_list_root_.transform
			);
			element_root.localPosition =  Vector3.zero ;
			element_root.localScale = Vector3.one ;
			empty_prefab_list_.Add(element_root);

			for( int j = 0 ; j < list_horizontal_count_ ; j++ )
			{
				Transform element = null ;
				element = game_system_.pool_system.Spawn (
					"Menu",
					spawn_obj_,
					Vector3.zero,
					Quaternion.identity,
					element_root
					);
				// Cells sit cell_width_ apart within a row: with a width of 140 and 6 columns, x
				// runs 0, 140, and so on up to 700.
				element.localPosition = new Vector3 (j * cell_width_, 0, 0);
				element.localScale = Vector3.one;
				element_list_.Add(element);
			}

			// Runs inside the row loop, so the scroll is reset after each row, and maxIndex is
			// the last row of the whole list.
			element_list_root_.SortFromMinIndex();
			element_list_root_.minIndex = 0;
			// Partial rows are rounded up: 14 recipes at 6 per row give (14 + 5) / 6 - 1 = 2.
			element_list_root_.maxIndex = (recipe_data_list_.Count + list_horizontal_count_ - 1) / list_horizontal_count_ - 1;
			element_list_root_.ForceUpdateItem();
			element_list_root_.WarpTo(0);
		}
	}

	private void OnInitializeItem(GameObject go, int warp_index, int real_index)
	{
		// Each row covers indices from real_index * list_horizontal_count_ onward; for example,
		// row 2 with 6 columns covers indices 12 to 17.
		int data_index = real_index * list_horizontal_count_;
		foreach( Transform element in go.transform )
		{
			// Every cell is hidden first and shown only while an index remains. With 14 recipes,
			// row 2 shows two cells and hides four, and a negative real_index hides the whole row.
			element.gameObject.SetActive(false);
			if( recipe_data_list_.Count > data_index && data_index >= 0)
			{
				element.gameObject.SetActive(true);
				PieceElementEvent element_event = element.GetComponent<PieceElementEvent>();
				element_event.SetData(recipe_data_list_[data_index], PushElement);
				data_index++;
			}
		}
	}

	public void PushElement( PieceElementEvent element_event, PieceRecipeData recipe_data, int type)
	{
		// The recipe is stored for both kinds of tap, because later states read it from PieceMain.
		main_.recipe_data_ = recipe_data;

		if( type == 1)
		{
			// target_ lets PieceMain.SynthesisSuccess update this cell's count after a
			// restoration.
			main_.target_ = element_event;
			menu_prefab_base_.NextState("ButtonNormalTap");
		}
		else if( type == 2)
		{
			DecideMemoriaWindow(recipe_data.exchange_item_id_);
		}
	}

	private void DecideMemoriaWindow( int memoria_id )
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006", false);

		// This uses the same category split as SetList: 2 opens the costume window, 3 the weapon
		// window, and any other value opens nothing.
		int category = memoria_id / 10000000;
		if( category == 2)
		{
			window = game_system_.pool_system.Spawn(
				"Menu",
				costume_window_,
				Vector3.zero,
				Quaternion.identity,
				transform
				);
			window.localPosition = Vector3.zero ;
			window.localScale = Vector3.one ;


			DictionaryCostume data = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary(memoria_id);
			CostumeWindowManager costume = window.GetComponent<CostumeWindowManager>();
			costume.SetWindowData(data);
			// The window's close callback despawns it through CloseDetailPopup.
			costume.SetCallBack( CloseDetailPopup );
			detaile_window_ = costume.transform;
		}
		else if( category == 3)
		{

			window = game_system_.pool_system.Spawn(
				"Menu",
				weapon_window_,
				Vector3.zero,
				Quaternion.identity,
				transform
				);
			window.localPosition = Vector3.zero ;
			window.localScale = Vector3.one ;

			DictionaryWeapon data = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary(memoria_id);
			WeaponWindowManager weapon = window.GetComponent<WeaponWindowManager>();
			weapon.SetWindowData(data);
			weapon.SetCallBack( CloseDetailPopup );
			detaile_window_ = weapon.transform;
		}
	}

	private void CloseDetailPopup()
	{
		if( window != null )
		{
			game_system_.pool_system.Despawn( "Menu", window, 0.0f );
		}
	}

	private void Reset()
	{
		foreach(Transform element in element_list_)
		{
			game_system_.pool_system.Despawn( "Menu", element, 0.0f );
		}
		foreach(Transform prefab in empty_prefab_list_)
		{
			// Rows are moved under despawn_parent_ before they are despawned; their cells were
			// already despawned in the loop above.
			prefab.parent = despawn_parent_;
			game_system_.pool_system.Despawn( "Menu", prefab, 0.0f );
		}

		element_list_.Clear();
		empty_prefab_list_.Clear();
		recipe_data_list_.Clear();
	}
}
