/*
 * Yes/no confirmation popup: OpenPopup clears both answer flags, sets the Y scale to 0 and opens
 * it. Each button plays its sound and closes the popup, and is_yes or is_no turns true only in the
 * close-complete callback, so both stay false while it is still closing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// 確認画面
	/// </summary>
	public class MemoriaCheckWindow : PopupBase
	{
		[SerializeField] private UILabel window_text_ = null;
		public bool is_yes { get; private set; }

		public bool is_no { get; private set; }

		public void OpenPopup(List<int> item_id)
		{
			is_yes = false;
			is_no = false;

			//生成時点で「ボタン・素材」などの情報は持たせているはず
			base.transform.localScale = new Vector3(1f, 0f, 1f);
			Open(new WindowCallBack(OnOpenComplete));
		}

		public void SetText(string text)
		{
			window_text_.text = text;
		}

		private void OnOpenComplete() {}

		private void OnYesCloseComplete()
		{
			is_yes = true;
		}

		private void OnNoCloseComplete()
		{
			is_no = true;
		}

		public void OnPushYes()
		{
			MemoriaSoundManager.PlaySeSelect();
			Close(new WindowCallBack(OnYesCloseComplete));
		}

		public void OnPushNo()
		{
			MemoriaSoundManager.PlaySeCancel();
			Close(new WindowCallBack(OnNoCloseComplete));
		}
	}
}
