/*
 * Keeps one pooled copy of an icon as a child of this object, so that a picked icon can be shown
 * somewhere else. SetIcon despawns any previous copy. It then spawns a weapon or costume prefab
 * filled from the source icon's equip data, or spawns the source transform itself when the data is
 * missing or its id is 0. Finally it sets the copy's scale to one and its position to zero, and
 * disables its collider so the copy takes no taps.
 */
using UnityEngine;

public class MenuSelectIconUnit : MonoBehaviour
{
    [SerializeField]
    private Transform weapon_prefab_;
    [SerializeField]
    private Transform costume_prefab_;

    private Transform child_icon_;

    protected MenuSelectWindow window_;
    protected PoolSystem pool_system_;

    public void Reset()
    {
        // Returns the held copy to the "Menu" pool and forgets it, so no two copies are ever held
        // at once.
        if (child_icon_ != null)
        {
            GameSystem.instance.pool_system.Despawn("Menu", child_icon_);
            child_icon_ = null;
        }
    }

    public void SetIcon(Transform t)
    {
        Reset();

        MenuIconBase icon_base = t.GetComponent<MenuIconBase>();
        UserEquipParam equip_data = icon_base.GetEquipData();

        if(equip_data != null)
        {
            if (equip_data.id != 0)
            {
                if (equip_data.kind_ == MemoriaKind.Weapon)         //武器
                {
                    child_icon_ = GameSystem.instance.pool_system.Spawn("Menu", weapon_prefab_, Vector3.zero, Quaternion.identity, transform);
                }
                else if (equip_data.kind_ == MemoriaKind.Costume)   //防具
                {
                    child_icon_ = GameSystem.instance.pool_system.Spawn("Menu", costume_prefab_, Vector3.zero, Quaternion.identity, transform);
                }
                SetIconData(equip_data);
            }
            else
            {
                child_icon_ = GameSystem.instance.pool_system.Spawn("Menu", t.transform, Vector3.zero, Quaternion.identity, transform);
            }
        }
        else
        {
            child_icon_ = GameSystem.instance.pool_system.Spawn("Menu", t.transform, Vector3.zero, Quaternion.identity, transform);
        }

        child_icon_.localScale = Vector3.one;
        child_icon_.localPosition = Vector3.zero;

        BoxCollider box_collider = child_icon_.GetComponent<BoxCollider>();
        if(box_collider != null)
        {
            box_collider.enabled = false;
        }
    }

    //リストアップされているアイコンと同じ情報をコストやエンブレム用のアイコンに入れ込む
    public void SetIconData(UserEquipParam data, string obj_name = null)
    {
        // Works on the current child_icon_, so it applies only after SetIcon has spawned one. A
        // null obj_name keeps the spawned name.
        MenuEquipIconBase equip_base = child_icon_.GetComponent<MenuEquipIconBase>();
        equip_base.InitIcon(data);

        if(obj_name != null)
        {
            child_icon_.name = obj_name;
        }
    }
}
