using System.Collections;
using UnityEngine;

namespace Map.UI
{
	/// <summary>
	/// Base of the mission popups: open shows the popup and plays its scale animation in,
	/// push_back plays it out and hides the popup.
	/// </summary>
	public class MissionPopupBase : MonoBehaviour
	{
		[SerializeField]
		private ScaleAnimation scale_anime_;

		[SerializeField]
		private GameObject body_;

		private bool is_open_ = false;

		protected ScaleAnimation scale_anime
		{
			get
			{
				if (scale_anime_ == null) scale_anime_ = GetComponent<ScaleAnimation>();
				return scale_anime_;
			}
		}

		public bool is_open { get { return is_open_; } }

		public virtual void open()
		{
			is_open_ = true;
			GameObject body = body_ != null ? body_ : gameObject;
			body.SetActive(true);
			if (scale_anime != null) scale_anime.play();
		}

		public virtual void push_back()
		{
			if (!is_open_) return;
			is_open_ = false;
			StartCoroutine(CloseCoroutine());
		}

		private IEnumerator CloseCoroutine()
		{
			if (scale_anime != null)
			{
				scale_anime.reverse();
				yield return null;
				while (!scale_anime.isEnd()) yield return null;
			}
			GameObject body = body_ != null ? body_ : gameObject;
			if (body != gameObject) body.SetActive(false);
		}
	}
}
