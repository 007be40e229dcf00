/// <summary>
/// Right arrow of the character select window.
/// </summary>
public delegate void PiyoRightCallBack();
