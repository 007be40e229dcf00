/*
 * Describes one avatar asset bundle and the named GameObjects expected from it. GetAssetsData
 * builds a load request with the path "AssetBundle/" plus the avatar_kind name plus "/", and with
 * pass as the name. The parameterless overload attaches AvatarEquipmentCallBack, which matches
 * each loaded GameObject to a SetObject entry by object_name and stores it. is_downloaded then
 * reports whether every entry holds an object, and Release clears them so it turns false again.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "AvatarEquipment", menuName = "ScriptableObject/AvatarEquipment")]
public class AvatarEquipment : ScriptableObject
{
	public string pass;
	public string enemy_model_name = string.Empty;
	public EnemySize enemy_size_type;
    public float model_size = 1.0f;
	public float model_offset;
    public int id;
    public int set_hair_id_;
	public AvatarKind avatar_kind;
    public float shadow_scale = 1.0f;
    public List<SetObject> setObjectList = new List<SetObject>();

    public AssetsDataLoad.AssetsData GetAssetsData(System.Action< AssetsDataLoad.AssetsData > call_back){
        AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
        data.path = "AssetBundle/" + avatar_kind.ToString() + "/";
        data.name = pass;
        data.is_platform = true;
        data.callback = call_back;
        return data;
    }

    public bool is_downloaded{
        get{
            // Starts true, so an empty list counts as downloaded; the loop never stops early, and
            // any entry without an object makes the result false.
            bool ret = true;
            foreach (var v in this.setObjectList)
            {
                if (!v.is_downloaded)
                {
                    ret = false;
                }
            }
            return ret;
        }
    }

    public GameObject setObject
    {
        get{
            // Needs at least one entry, and returns null until the callback has filled the first
            // entry.
            return this.setObjectList[0].set_gameobject;
        }
    }

    public void Release()
    {
        foreach (var obj in this.setObjectList)
        {
            // Only the references are cleared; the entries stay in the list for a later load to
            // fill.
            obj.set_gameobject = null;
        }
    }

    public AssetsDataLoad.AssetsData GetAssetsData(){
        return this.GetAssetsData( this.AvatarEquipmentCallBack );
    }

    public void AvatarEquipmentCallBack( AssetsDataLoad.AssetsData in_data){

        // Non-GameObject assets are skipped. The break gives each asset only to the first entry
        // with the same name, and a later asset with that name replaces the earlier one in that
        // entry.
        foreach (Object obj in in_data.assets_list)
        {
            if(obj is GameObject)
            {
                GameObject target = obj as GameObject;
                foreach(var v in this.setObjectList)
                {
                    if (target.name == v.object_name)
                    {
                        v.set_gameobject = target;
                        break;
                    }
                }
            }
        }

    }

}


[System.Serializable]
public class SetObject
{
    public string object_name;
    public LocatorKind set_kind;
    public Vector3 set_angle = Vector3.zero;
    public Vector3 set_position = Vector3.zero;
    /// <summary>
    /// It is private and has no SerializeField, so Unity does not save it with the asset; it is set
    /// only at runtime, through set_gameobject.
    /// </summary>
    private GameObject set_obj;

    public bool is_downloaded
    {
        get
        {
            return this.set_obj != null;
        }
    }

    public GameObject set_gameobject
    {
        get
        {
            return this.set_obj;
        }
        set
        {
            this.set_obj = value;
        }
    }
}
