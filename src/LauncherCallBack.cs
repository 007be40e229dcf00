/// <summary>
/// A home launcher button was pushed: its type and open flag.
/// </summary>
public delegate void LauncherCallBack(int launcher_type, int is_open);
