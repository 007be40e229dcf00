using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// A memoria screen window (one per tab, or a result window): SetMemoria shows the memoria on
	/// every information part in the window.
	/// </summary>
	public class MemoriaWindowBase : MonoBehaviour
	{
		protected MemoriaMain main_;

		public MemoriaMain main { get { return main_; } }

		/// <summary>
		/// The memoria shown.
		/// </summary>
		public UserEquipParam memoria { get; private set; }

		public virtual void Init(MemoriaMain main)
		{
			main_ = main;
		}

		public virtual void SetMemoria(UserEquipParam param)
		{
			memoria = param;
			if (param == null) return;
			foreach (MemoriaInfoBase info in GetComponentsInChildren<MemoriaInfoBase>(true))
			{
				// Nested parts are filled by their owners.
				if (info.transform.parent != null && info.transform.parent.GetComponentInParent<MemoriaInfoBase>() != null) continue;
				info.SetData(param);
			}
		}
	}
}
