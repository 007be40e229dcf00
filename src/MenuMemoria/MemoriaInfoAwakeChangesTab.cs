/*
 * Builds the before/after pair for awakening a memoria and feeds it to a two-tab page: tab 0 holds
 * status changes and tab 1 holds skills. UpdateUI clones the target and swaps its id for the
 * awakened memoria id from the awake cost dictionary. OnPageSpawned caches each tab's component as
 * it is created, and OnPageShown hands it its data.
 */
using UnityEngine;

namespace MenuMemoria
{
	public class MemoriaInfoAwakeChangesTab : MemoriaInfoBase
	{
		#region Inspector
		[SerializeField]
		private Common.UI.TabManagerForSpawn changes_tab_;
		#endregion

		#region Private
		MemoriaInfoSkills skill_ui_;
		MemoriaInfoAwakeStatusChanges status_ui_;

		private UserEquipParam before_awake_;
		private UserEquipParam after_awake_;
		#endregion

		protected override void UpdateUI(UserEquipParam awake_target)
		{
			before_awake_ = awake_target;

			UserEquipParam u = awake_target.Clone();

			DictionaryAwakeCost dic;
			dict_system.TryGetAwakeDictionary(before_awake_.id, out dic);
			u.id = dic.cost_item.after_memoria_id;

			after_awake_ = u;

			changes_tab_.Initialize(OnPageSpawned, OnPageShown, OnPageShown, null);
		}

		private void OnPageShown(int tab_index, GameObject go)
		{
			switch (tab_index)
			{
				// The status tab gets the unawakened memoria because MemoriaInfoAwakeStatusChanges
				// derives the awakened form itself. The skill tab gets the awakened copy directly.
				case 0: status_ui_.SetData(before_awake_); break;
				case 1: skill_ui_.SetData(after_awake_); break;
				default: break;
			}
		}

		void OnPageSpawned(int tab_index, GameObject go)
		{
			switch (tab_index)
			{
				case 0: status_ui_ = go.GetComponent<MemoriaInfoAwakeStatusChanges>(); break;
				case 1: skill_ui_ = go.GetComponent<MemoriaInfoSkills>(); break;
				default: break;
			}
		}
	}
}
