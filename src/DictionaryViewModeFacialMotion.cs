/// <summary>
/// 閲覧モードの表情: the eye, eyebrow and mouth clips of one expression.
/// </summary>
[System.Serializable]
public class DictionaryViewModeFacialMotion
{
	public int id;
	public string icon_name = string.Empty;
	public int eye_id;
	public int eyebrow_id;
	public int mouth_id;

	public DictionaryViewModeFacialMotion Clone()
	{
		return (DictionaryViewModeFacialMotion)this.MemberwiseClone();
	}
}
