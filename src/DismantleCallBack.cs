/// <summary>
/// The dismantle window closed with the index of the button that closed it.
/// </summary>
public delegate void DismantleCallBack(int index);
