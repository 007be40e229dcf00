/// <summary>
/// Kind of the common popup; the value indexes PopupSystem's prefab list.
/// </summary>
public enum PopupMode
{
	//OKボタンのみ
	Normal = 0,
	//YES/NOボタン
	Select = 1,
	//エラー(OKボタンのみ)
	Error = 2,
	//エラー(YES/NOボタン)
	ErrorSelect = 3,
}
