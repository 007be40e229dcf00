using UnityEngine;

/// <summary>
/// 攻撃パラメータの基底 (武器種・敵種ごと)
/// The skills of a weapon kind or an enemy kind (from KindParamBase) together with the animator
/// controllers its models move with, which come from an asset bundle of BattleAnimator.
/// </summary>
public class AttackParamBase : KindParamBase
{
	/// <summary>
	/// Folder of the animator bundles.
	/// </summary>
	public const string kASSET_PATH = "AssetBundle/BattleAnimator/";

	[Header("アニメーターのアセット名")]
	public string animator_asset_name_ = string.Empty;

	[Header("キャラクターの高さ(cm)")]
	public int height_ = 140;

	[Header("ボス時の高さ(cm)")]
	public int boss_height_ = 140;

	/// <summary>
	/// The body's controller; set once the bundle has loaded.
	/// </summary>
	[System.NonSerialized]
	public RuntimeAnimatorController motion_controller_;

	/// <summary>
	/// The battle camera's controller for this kind's motions; may stay null.
	/// </summary>
	[System.NonSerialized]
	public RuntimeAnimatorController camera_controller_;

	private bool is_loaded_ = false;

	/// <summary>
	/// True once the animator bundle has been read (even when it held no controller).
	/// </summary>
	public bool is_loaded
	{
		get { return is_loaded_; }
	}

	/// <summary>
	/// The load request for this kind's animator bundle; the loader calls back SetLoadedAssets.
	/// </summary>
	public AssetsDataLoad.AssetsData GetAssetsData()
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
		data.path = kASSET_PATH;
		data.name = animator_asset_name_;
		data.is_platform = true;
		data.callback = SetLoadedAssets;
		return data;
	}

	/// <summary>
	/// Takes the controllers out of a loaded bundle: one whose name contains "camera" drives the
	/// camera, the first other one the body.
	/// </summary>
	public void SetLoadedAssets(AssetsDataLoad.AssetsData in_data)
	{
		if (in_data.assets_list != null)
		{
			foreach (Object obj in in_data.assets_list)
			{
				RuntimeAnimatorController ctrl = obj as RuntimeAnimatorController;
				if (ctrl == null)
				{
					continue;
				}
				if (ctrl.name != null && ctrl.name.ToLower().Contains("camera"))
				{
					if (camera_controller_ == null)
					{
						camera_controller_ = ctrl;
					}
				}
				else if (motion_controller_ == null)
				{
					motion_controller_ = ctrl;
				}
			}
		}
		if (motion_controller_ == null)
		{
			motion_controller_ = in_data.assets as RuntimeAnimatorController;
		}
		is_loaded_ = true;
	}

	/// <summary>
	/// Drops the loaded controllers, so the next use loads the bundle again.
	/// </summary>
	public void Unload()
	{
		motion_controller_ = null;
		camera_controller_ = null;
		is_loaded_ = false;
	}

	/// <summary>
	/// Called when a model that used this parameter goes away. Weapon kinds are shared by every
	/// character of the kind and unloaded by BattleResourcesManager, so the base keeps its
	/// controllers; kinds held by one model alone (enemies) unload here.
	/// </summary>
	public virtual void Release()
	{
	}
}
