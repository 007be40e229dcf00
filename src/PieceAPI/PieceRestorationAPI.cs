/*
 * Menu state that, on spawn, asks the server to restore the recipe selected in PieceMain and keeps
 * the loading indicator up until the request ends. On success it stores the returned memoria list
 * in PieceMain and moves to Success; failure moves to Failure.
 */
using UnityEngine;

namespace PieceAPI
{
	public class PieceRestorationAPI : MenuPrefabBase
	{
		private PieceMain main_;
		private PieceRestoration api_ = new PieceRestoration();

		private void OnSpawned()
		{
			GameObject obj = GameObject.Find ("PieceMain");
			main_ = obj.GetComponent<PieceMain> ();

			Loading loading = GameSystem.instance.loading;
			loading.play();

			api_.on_succeeded += new WebClient.APIRequest<WebClient.API.memoria.restorationMemoriaResponse>.SuccessHandle(OnSuccess);
			api_.on_failed += delegate(WebClient.API.ErrorClass in_error) { NextState("Failure"); };
			api_.on_end += delegate() { loading.end(); };

			// main_ must be looked up above first, because the recipe id comes from its
			// recipe_data_.
			api_.Request(main_.recipe_data_.recipe_id_);
		}

		private void OnSuccess(WebClient.API.memoria.restorationMemoriaResponse res)
		{
			main_.Restoration_res_list = res.memoria_list;
			NextState("Success");
		}
	}
}
