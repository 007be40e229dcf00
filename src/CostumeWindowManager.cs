using UnityEngine;

/// <summary>
/// Keeps one pooled EquipDetailWindow under this object for a costume and opens it with the
/// stored close callback (the costume counterpart of WeaponWindowManager).
/// </summary>
public class CostumeWindowManager : MenuPrefabBase
{
	public EquipDetailWindow window_;
	public Transform window_prefab_;
	public System.Action call_back_;

	// ゲーム開始時に生成
	public void Start()
	{
		if (window_ == null && window_prefab_ != null)
		{
			Transform window = GameSystem.instance.pool_system.Spawn("Menu", window_prefab_, Vector3.zero, Quaternion.identity, transform);
			window.localPosition = Vector3.zero;
			// Hidden until EquipDetailWindow.Open shows it.
			window.localScale = Vector3.zero;
			window_ = window.GetComponent<EquipDetailWindow>();
		}
	}

	public void SetCallBack(System.Action in_call_back)
	{
		call_back_ = in_call_back;
	}

	public void SetWindowData(UserEquipParam param)
	{
		Start();
		if (window_ != null) window_.Open(param, call_back_);
	}

	/// <summary>
	/// Opens the costume from its master data (id and rarity only).
	/// </summary>
	public void SetWindowData(DictionaryCostume costume)
	{
		UserEquipParam param = new UserEquipParam();
		param.id = costume.avatar_id_;
		param.rare = costume.rare;
		SetWindowData(param);
	}

	public void DeSpawnWindow()
	{
		if (window_ != null)
		{
			GameSystem.instance.pool_system.Despawn("Menu", window_.transform, 0.0f);
			window_ = null;
		}
	}
}
