/// <summary>
/// The home fade finished; message names the state to go to.
/// </summary>
public delegate void HomeAlphaAnimationCallBack(string message);
