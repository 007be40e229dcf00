/// <summary>
/// A character icon was tapped.
/// </summary>
public delegate void SelectCharaCallBack(SelectCharaIcon icon);
