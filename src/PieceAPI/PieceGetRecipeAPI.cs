/*
 * Menu state that fetches the restoration recipe list on spawn and keeps the loading indicator up
 * until the request ends. Each returned entry becomes a PieceRecipeData appended to
 * PieceMain.recipe_list_. Success moves the state machine to Success, and failure moves it to
 * Failure.
 */
using UnityEngine;

namespace PieceAPI
{
	public class PieceGetRecipeAPI : MenuPrefabBase
	{
		private PieceGetRestorationList api_ = new PieceGetRestorationList();

		private void OnSpawned()
		{
			Loading loading = GameSystem.instance.loading;
			loading.play();

			api_.on_succeeded += new WebClient.APIRequest<WebClient.API.memoria.getRestorationListResponse>.SuccessHandle(OnSuccess);
			api_.on_failed += delegate(WebClient.API.ErrorClass in_error) { NextState("Failure"); };
			// on_end hides the loading indicator whether the request succeeded or failed.
			api_.on_end += delegate() { loading.end(); };

			api_.Request();
		}

		private void OnSuccess(WebClient.API.memoria.getRestorationListResponse res)
		{
			GameObject obj = GameObject.Find ("PieceMain");
			PieceMain main = obj.GetComponent<PieceMain> ();

			int num = 0;
			foreach (WebClient.Struct.RestorationData data in res.restoration_list)
			{
				PieceRecipeData recipe = new PieceRecipeData();
				recipe.recipe_id_ = data.restoration_id;
				recipe.piece_id_ = data.use_item_id;
				recipe.need_count = data.comp_val;
				recipe.exchange_item_id_ = data.change_item_id;
				// select_id_ is the entry's position in the response, counting from 0.
				recipe.select_id_ = num;

				main.recipe_list_.Add(recipe);
				num++;
			}

			NextState("Success");
		}

	}
}
