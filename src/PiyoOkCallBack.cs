/// <summary>
/// OK of a clear-character popup.
/// </summary>
public delegate void PiyoOkCallBack();
