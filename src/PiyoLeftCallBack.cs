/// <summary>
/// Left arrow of the character select window.
/// </summary>
public delegate void PiyoLeftCallBack();
