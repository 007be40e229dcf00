/// <summary>
/// 閲覧モードの表情: the eye, eyebrow and mouth clips of one expression and its icon.
/// </summary>
[System.Serializable]
public class ResourcesViewModeFacialMotion
{
	public int id;
	public string icon_name = string.Empty;
	public int eye_id;
	public int eyebrow_id;
	public int mouth_id;
}
