/// <summary>
/// A gacha capsule was long-pressed: its item.
/// </summary>
public delegate void MenuGachaCapsuleCallBack(GetGachaItemData item_data);
