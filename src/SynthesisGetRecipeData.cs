/*
 * Copies every exchange dictionary entry into a RecipeData, appends it to SynthesisMain's recipe
 * list, then ends its state. Entries are appended without clearing the list first.
 */
using UnityEngine;

public class SynthesisGetRecipeData : MenuPrefabBase
{
	void Start () 
	{
		GameObject main = GameObject.Find("SynthesisMain");
		SynthesisMain synthesis_main = main.GetComponent<SynthesisMain>();

		int count = GameSystem.instance.data_system.dictionary_data_system.GetExchangerecipeDictionaryNum();
		for(int i = 0;i < count;i++)
		{
			DictionaryExchange data = GameSystem.instance.data_system.dictionary_data_system.GetExchangeDictionaryData(i);
			RecipeData recipe_data = new RecipeData();
			recipe_data.recipe_id_ = data.recipe_id;
			recipe_data.material_id_ = data.material_id;
			recipe_data.material_num_ = data.material_num;
			recipe_data.result_id_ = data.result_id;
			recipe_data.result_num_ = data.result_num;
			synthesis_main.recipe_data_.Add(recipe_data);
		}
		// Moves to End only after every dictionary entry has been copied.
		NextState("End");
	}
}

/// <summary>
/// Plain recipe record: how many of one item are consumed and how many of another are produced.
/// </summary>
public class RecipeData
{
	public int recipe_id_;
	public int material_id_;
	public int material_num_;
	public int result_id_;
	public int result_num_;
}
