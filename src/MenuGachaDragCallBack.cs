/// <summary>
/// The gacha screen was dragged sideways by drag_x.
/// </summary>
public delegate void MenuGachaDragCallBack(float drag_x);
