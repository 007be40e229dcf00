/*
 * On spawn, fills either the costume or the weapon detail window with dictionary data for the
 * exchange item of the recipe selected in PieceMain. The category is the item id divided by
 * 10000000: 2 fills the costume window, 3 fills the weapon window, and any other value fills
 * neither.
 */
using UnityEngine;

public class PieceDetaileWindowManager : MenuPrefabBase 
{
	[SerializeField]
	private CostumeWindowManager costume_window_;
	[SerializeField]
	private WeaponWindowManager weapon_window_;

	private void OnSpawned()
	{
		GameObject obj = GameObject.Find("PieceMain");
		PieceMain main = obj.GetComponent<PieceMain>();
		PieceRecipeData recipe = main.recipe_data_;

		int category = recipe.exchange_item_id_ / 10000000;
		if( category == 2)
		{
			DictionaryCostume dic_data = GameSystem.instance.data_system.dictionary_data_system.GetCostumeDictionary(recipe.exchange_item_id_);
			costume_window_.SetWindowData(dic_data);
		}
		else if( category == 3)
		{
			DictionaryWeapon dic_data = GameSystem.instance.data_system.dictionary_data_system.GetWeaponDictionary(recipe.exchange_item_id_);
			weapon_window_.SetWindowData(dic_data);
		}
	}

}
