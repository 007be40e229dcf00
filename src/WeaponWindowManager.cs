/*
 * Keeps one pooled equipment detail window as a child, spawned at zero scale on Start, and opens
 * it with equipment data and the callback stored by SetCallBack. SetCallBack must run before
 * SetWindowData, since the callback is passed at open time. After DeSpawnWindow, the
 * UserEquipParam overload does nothing, while the dictionary overload calls Start to spawn a new
 * window first.
 */
using UnityEngine;

public class WeaponWindowManager : MenuPrefabBase
{
    public EquipDetailWindow window_;
    public Transform window_prefab_;
    public System.Action call_back_;

    // ゲーム開始時に生成
    public void Start()
    {
        if (window_ == null)
        {
            Transform window = null;
            window = GameSystem.instance.pool_system.Spawn("Menu", window_prefab_, Vector3.zero, Quaternion.identity, transform);
            window.transform.parent = this.transform;
            window.transform.localPosition = new Vector3(0, 0, 0);
            window.transform.localScale = Vector3.zero;

            window_ = window.GetComponent<EquipDetailWindow>();
        }
    }

    public void SetCallBack(System.Action in_call_back)
    {
        call_back_ = in_call_back;
    }

    public void SetWindowData(UserEquipParam param)
    {
        if (window_ != null)
        {
            window_.Open(param, call_back_);
        }
    }

    /// <summary>
    /// マスターデータから装備データを生成
    /// </summary>
    public void SetWindowData(DictionaryWeapon weapon)
    {
        // Calling Start here spawns the window if it is missing, for example after a despawn.
        Start();

        UserEquipParam param = new UserEquipParam();
        param.id = weapon.weapon_id;
        param.rare = weapon.rare;
        window_.Open(param, call_back_);
    }

    public void DeSpawnWindow()
    {
        if (window_ != null)
        {
            GameSystem.instance.pool_system.Despawn("Menu", window_.transform);
            window_ = null;
        }
    }
}
