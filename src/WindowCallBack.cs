/// <summary>
/// Called when a window has opened or closed (or one of its buttons was pushed).
/// </summary>
public delegate void WindowCallBack();
