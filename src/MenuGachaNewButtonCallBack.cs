/// <summary>
/// A gacha price button was pushed: its option index.
/// </summary>
public delegate void MenuGachaNewButtonCallBack(int index);
