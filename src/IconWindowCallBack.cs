/// <summary>
/// The icon window hands back the chosen equipment.
/// </summary>
public delegate void IconWindowCallBack(System.Collections.Generic.List<UserEquipParam> select_list);
