/// <summary>
/// Cancel of a clear-character popup.
/// </summary>
public delegate void PiyoCancelCallBack();
