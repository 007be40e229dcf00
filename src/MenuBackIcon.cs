/*
 * Background icon. The id overload finds CharacterViewMain once and highlights itself when the
 * current background's weapon_id equals id. It then shows the camera sprite for ids of zero or
 * less, or the dictionary entry's icon otherwise.
 */
using UnityEngine;

/// <summary>
/// 衣装メニューの背景アイコン
/// </summary>
public class MenuBackIcon : MenuViewModeIconBase
{

	private CharacterViewMain		main_;

	[SerializeField]
	private string camera_sprite_name_;

	public 	DictionaryBack	back_data_;

	public override void InitIcon(UserEquipParam data)
	{
		base.InitIcon(data);
		data_system_ = GameSystem.instance.data_system;
		back_data_		= data_system_.dictionary_data_system.GetBackDictionary(data.id);
		// アイコンの読み込み
		SetIcon(back_data_.icon_name);
	}
	/// <summary>
	/// アイコンを初期化
	/// </summary>
	/// <param name="id">背景ID</param>
	/// <param name="chara_id"></param>
	public override void InitIcon(int id,int chara_id=0)
	{
		if (main_ == null) {
			main_ = GameObject.Find ("CharacterViewMain").GetComponent<CharacterViewMain> ();
		}

		data_system_	= GameSystem.instance.data_system;
		SetIconActive(false);
		// Checked before the id branch, so the camera entry can be highlighted too.
		if( (main_.back_data_!=null) && (main_.back_data_.weapon_id==id) )
		{
			SetIconActive(true);
		}
		
		if(id<=0){
			SetIcon(camera_sprite_name_);	//	カメラ用画像
			// A blank entry holding just the id keeps back_data_ non-null for the camera choice.
			back_data_ 	= new DictionaryBack();
			back_data_.weapon_id=id;
			return;
		}
		back_data_		= data_system_.dictionary_data_system.GetBackDictionary(id);

		// アイコンの読み込み
		SetIcon(back_data_.icon_name);
	}

}
