using System.Collections;
using UnityEngine;
using Common.UI;

namespace Tutorial
{
	/// <summary>
	/// Title button that skips the beginners' tutorial: asks the server (SkipTutorialAPI), which ends
	/// the tutorial flag, and hides itself once it has.
	/// </summary>
	public class SkipTutorialButton : Button
	{
		bool is_requesting_ = false;

		public override bool push()
		{
			bool is_push = base.push();
			if (is_push && !is_requesting_)
			{
				GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
				StartCoroutine(SkipCoroutine());
			}
			return is_push;
		}

		IEnumerator SkipCoroutine()
		{
			is_requesting_ = true;
			GameSystem game_system = GameSystem.instance;
			game_system.loading.play();

			SkipTutorialAPI api = new SkipTutorialAPI();
			api.Request();
			yield return api.WaitForEnd();

			game_system.loading.end();
			is_requesting_ = false;
			if (!api.is_error && !game_system.tutorial_system.is_newbie_tutorial)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
