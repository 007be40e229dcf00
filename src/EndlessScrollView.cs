/// <summary>
/// The scroll view an endless (wrapping) list lies in.
/// </summary>
public class EndlessScrollView : UIScrollView
{
}
