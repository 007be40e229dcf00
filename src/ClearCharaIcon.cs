/*
 * Character thumbnail. SetChara points the sprite and name label at a character number. PushIcon
 * passes the icon itself to the callback, so SetCallBack must run first. SetActive toggles the
 * highlight object.
 */
using UnityEngine;

/// <summary>
/// クリア後の編成キャラアイコン
/// </summary>
public class ClearCharaIcon : MonoBehaviour
{
	#region インスペクタ参照
	[SerializeField]
	LocalizeUILabel		localize_label_;
	#endregion
	public UISprite			sprite_;			//アバター画像表示用
	public bool				active_;
	[SerializeField]
	private GameObject		sprite_select_;
	public  int				chara_id_;
	protected	ClearCharaCallBack call_back_;

	/// <summary>
	/// //プレイヤー番号に応じてスプライトのテクスチャの設定を行う
	/// </summary>
	/// <param name="num">プレイヤー番号.</param>
	public void SetChara(int num){
		// D4 and D2 zero-pad the number, so 7 gives sprite suffix 0007 and label suffix 07.
		sprite_.spriteName	=	"common_thumbnail2_chara_"	+	num.ToString("D4");
		localize_label_.Key="character_name_"	+	num.ToString("D2");
		chara_id_=num;
	}

	public void SetCallBack(ClearCharaCallBack call_back){
		call_back_	=	call_back;
	}
	public void PushIcon(){
		call_back_(this);
	}
	public virtual void SetActive( bool in_active){
		active_=in_active;
		sprite_select_.gameObject.SetActive(in_active);
	}
}
