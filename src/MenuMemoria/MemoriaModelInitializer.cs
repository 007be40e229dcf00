/*
 * Shows a 3D preview of one memoria item, either a costume character or a weapon set. Init caches
 * the dictionary data system and adds a CharacterResourcesManager to the costume object and a
 * ModelPrefabLoader to the weapon object once, so it must run before Load. Load skips a repeat of
 * the last id, releases the previous model of the same kind and starts a loading coroutine kept in
 * load_coroutine_, which both release methods stop if it is still running. The two viewport
 * methods move the viewport corners and camera depth for two screen layouts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MenuMemoria
{
	/// <summary>
	/// Memoria用モデルの表示を行う(プレゼント装備の表示方法がわからないので応急処置のような状態)
	/// </summary>
	public class MemoriaModelInitializer : MonoBehaviour
	{
		//メモリア情報
		private DictionaryDataSystem dictionary_system_ = null;

		/// <summary>
		/// Id last passed to Load; 0 means nothing is loaded, which Release checks.
		/// </summary>
		private int temp_param_id_ = 0; //一時保存
		/// <summary>
		/// Shared by costume and weapon loads, so either release method stops whichever load is
		/// still running.
		/// </summary>
		private IEnumerator load_coroutine_ = null;

		//共通
		[SerializeField] private Camera target_camera_ = null;
		[SerializeField] private UIViewport viewport_ = null;

		//衣装
		[SerializeField] private GameObject costume_object_ = null;
		private CharacterResourcesManager resources_manager_ = null;

		//武器
		[SerializeField] private GameObject weapon_object_ = null;
		private ModelPrefabLoader model_prefab_loader_ = null;

		//1つの武器種につき装備プレートが最大3つ(左、中、右)のため3つオブジェクトを所持させる
		[SerializeField, Header("大剣")] private List<Transform> sword_ = null;
		[SerializeField, Header("刀")] private List<Transform> katana_ = null;
		[SerializeField, Header("槍")] private List<Transform> spear_ = null;
		[SerializeField, Header("ハンマー")] private List<Transform> hammer_ = null;
		[SerializeField, Header("ナックル")] private List<Transform> knuckle_ = null;
		[SerializeField, Header("２丁拳銃")] private List<Transform> w_handgun_ = null;

		public void Init()
		{
			dictionary_system_ = GameSystem.instance.data_system.dictionary_data_system;

			temp_param_id_ = 0;
			load_coroutine_ = null;

			//再利用するためにスクリプトを持たせて管理する
			if (resources_manager_ == null)
			{
				resources_manager_ = costume_object_.AddComponent<CharacterResourcesManager>();
			}

			if (model_prefab_loader_ == null)
			{
				model_prefab_loader_ = weapon_object_.AddComponent<ModelPrefabLoader>();
			}
		}

		public void Load(UserEquipParam param)
		{
			//前回とパラメータが一緒なら何もしない
			if (temp_param_id_ == param.id) return;
			temp_param_id_ = param.id;

			// Kinds other than Costume and Weapon only update temp_param_id_.
			switch (param.kind_)
			{
				//--------------------
				// 衣装
				//--------------------
				case MemoriaKind.Costume:
					ReleaseCostume();
					LoadCostume(param.id);
					break;
				//--------------------
				// 武器
				//-------------------- 
				case MemoriaKind.Weapon:
					ReleaseWeapon();
					LoadWeapon(param.id);
					break;
			}
		}

		public void Release()
		{
			// Once reset to 0, further Release calls do nothing until the next Load.
			if (temp_param_id_ == 0) return;
			temp_param_id_ = 0;

			ReleaseCostume();
			ReleaseWeapon();
		}

		//-----衣装-----
		private void LoadCostume(int id)
		{
			DictionaryCostume costume_data = dictionary_system_.GetCostumeDictionary(id);
			// Costumes load from the avatar id in the costume dictionary entry, not from the item
			// id.
			load_coroutine_ = CreateCostume(costume_data.avatar_id_);
			base.StartCoroutine(load_coroutine_);
		}

		private IEnumerator CreateCostume(int body_id)
		{
			AvatarParam param = GameSystem.instance.data_system.dictionary_data_system.GetCostumesetDictionary(body_id).GetAvatarParam();
			// The loader runs as its own coroutine, so stopping load_coroutine_ halts only this
			// waiting loop, not the started load.
			base.StartCoroutine(resources_manager_.loadCoroutine(param, CharacterResourcesManager.ControlType.Normal));
			// Polls each frame until is_load is set, then initializes the character and turns its
			// head toward the camera.
			while (!resources_manager_.is_load)
			{
				yield return null;
			}
			resources_manager_.CharacterInitialize(CharacterResourcesManager.ControlType.Normal, true, false);

			resources_manager_.HeadLook(target_camera_.transform);

			yield return null;
		}

		private void ReleaseCostume()
		{
			//読込中かもしれないので破棄
			if (load_coroutine_ != null)
			{
				base.StopCoroutine(load_coroutine_);
				load_coroutine_ = null;
			}

			resources_manager_.CharacterDespawn();
		}

		//-----武器-----
		private void LoadWeapon(int id)
		{
			DictionaryWeapon dic_weapon = dictionary_system_.GetWeaponDictionary(id);

			// Works on an instantiated copy of the stored weapon avatar data.
			AvatarEquipment equipment = Object.Instantiate(GameSystem.instance.data_system.resources_data_system.GetWeaponAvaterData(id));
			load_coroutine_ = CreateWeapon(equipment, dic_weapon.weapon_kind);
			base.StartCoroutine(load_coroutine_);
		}

		private IEnumerator CreateWeapon(AvatarEquipment equipment, Weapon kind)
		{
			base.StartCoroutine(model_prefab_loader_.LoadAvatarModel(equipment));
			// Waits frame by frame until the loader's is_loading clears.
			while (model_prefab_loader_.is_loading)
			{
				yield return null;
			}

			int i = 0;
			// Set objects fill slots in order, so the first goes to index 0 of the kind's list and
			// the second to index 1. More set objects than slots makes the index throw, and a kind
			// outside the six cases leaves the copy at the scene root.
			foreach (SetObject obj_param in equipment.setObjectList)
			{
				//IDに関係なく１つ目を装備品として設定
				Transform set_trs = Object.Instantiate(obj_param.set_gameobject).transform;
				switch (kind)
				{
					case Weapon.LargeSword:
						set_trs.SetParent(sword_[i]);
						break;
					case Weapon.Katana:
						set_trs.SetParent(katana_[i]);
						break;
					case Weapon.Spear:
						set_trs.SetParent(spear_[i]);
						break;
					case Weapon.Hammer:
						set_trs.SetParent(hammer_[i]);
						break;
					case Weapon.Knuckle:
						set_trs.SetParent(knuckle_[i]);
						break;
					case Weapon.TwoHandGun:
						set_trs.SetParent(w_handgun_[i]);
						break;
				}
				// The local transform is reset so the model sits exactly on its slot.
				set_trs.localPosition = Vector3.zero;
				set_trs.localRotation = Quaternion.identity;
				set_trs.localScale = Vector3.one;
				Utility.SetLayerAllChildren(set_trs, weapon_object_.layer);
				Utility.FindSetShader(set_trs);
				// Tracked so ReleaseWeapon can destroy it later.
				set_weapon_.Add(set_trs);
				i++;
			}
			equipment.Release();
			yield return null;
		}

		/// <summary>
		/// Weapon copies placed by CreateWeapon; ReleaseWeapon destroys and clears them.
		/// </summary>
		private List<Transform> set_weapon_ = new List<Transform>();
		private void ReleaseWeapon()
		{
			//読込中かもしれないので破棄
			if (load_coroutine_ != null)
			{
				base.StopCoroutine(load_coroutine_);
				load_coroutine_ = null;
			}

			foreach (Transform trans in set_weapon_)
			{
				Object.Destroy(trans.gameObject);
			}
			set_weapon_.Clear();
		}

		public void SetNormalPosViewport()
		{
			// Depth 5 with corners at (-260, 260) and (260, -350) gives a region 520 wide and 610
			// tall.
			target_camera_.depth = 5f;
			viewport_.topLeft.localPosition = new Vector3(-260f, 260f, 0f);
			viewport_.bottomRight.localPosition = new Vector3(260f, -350f, 0f);
		}

		//メモリア画面はviewportを２個所持しているので場合によって設定をかえる
		public void SetOriginalPosViewport()
		{
			target_camera_.depth = 20f;
			// Subtracting -380 shifts both corners right by 380, so x spans -260 to 1020 and y
			// spans 240 to -400, drawn at depth 20.
			float original_pos = -380f;
			viewport_.topLeft.localPosition = new Vector3(-640f - original_pos, 240f, 0f);
			viewport_.bottomRight.localPosition = new Vector3(640f - original_pos, -400f, 0f);
		}
	}
}
