using UnityEngine;

/// <summary>
/// リザルトポイントアイテムプレート.
/// </summary>
public class ResultPointItemPlate : MenuPrefabBase
{
	#region 定数
	/// <summary>
	/// メダルのアイテムID.
	/// </summary>
	private const int ITEM_ID_MEDAL = 70800001;

	/// <summary>
	/// 強化石のアイテムID.
	/// </summary>
	private const int ITEM_ID_STONE = 70200001;

	/// <summary>
	/// 魔法石のアイテムID.
	/// </summary>
	private const int ITEM_ID_GEM = 70100001;
	#endregion

	#region シリアライズ変数
	/// <summary>
	/// タイトルテキスト.
	/// </summary>
	[SerializeField]
	private ExternalizedUILabel	title_text_	= null;
	
	/// <summary>
	/// アイコンスプライト.
	/// </summary>
	[SerializeField]
	private UISprite	icon_sprite_	= null;

	/// <summary>
	/// 個数テキスト.
	/// </summary>
	[SerializeField]
	private ExternalizedUILabel	number_text_	= null;
	#endregion

	#region MonoBehaviour継承
	private void Awake()
	{
	
	}
	#endregion

	#region PrefabBase継承
	/// <summary>
	/// スポーン時コール.
	/// </summary>		
	private void OnSpawned()
	{
	}

	/// <summary>
	/// デスポーン時コール.
	/// </summary>		
	private void OnDespawned()
	{
	}
	#endregion

	#region Publicファンクション
	/// <summary>
	/// アイテムを設定します.
	/// </summary>
	/// <param name="item_id">アイテムID</param>
	/// <param name="count">個数</param>
	public void	SetItem( int item_id, int count )
	{
		SetTitle( item_id );
		SetIcon( item_id );
		SetNumber( count );
	}
	#endregion

	#region Private関数
	/// <summary>
	/// タイトルを設定します.
	/// </summary>
	/// <param name="item_id">アイテムID</param>
	private void	SetTitle( int item_id )
	{
		// The text key is "item_name_" followed by the id.
		string name = GameSystem.instance.text_manager.GetTextData( "item_name_" + item_id ).text;

		title_text_.text	= name; 
	}

	/// <summary>
	/// アイコンを設定します.
	/// </summary>
	/// <param name="item_id">アイテムID</param>
	private void	SetIcon( int item_id )
	{
		string	sprite_name	= string.Empty;

		switch( item_id ) {
		case ITEM_ID_GEM:		sprite_name = "common_item_icon_jem";	break;
		case ITEM_ID_STONE:		sprite_name = "common_item_icon_strength_stone";	break;
		case ITEM_ID_MEDAL:		sprite_name = "common_item_icon_medal";	break;
		// An unknown id leaves the sprite name empty after logging a warning.
		default:	Debug.LogWarning( "Invalid Item" ); break;
		}

		icon_sprite_.spriteName	= sprite_name;
	}

	/// <summary>
	/// 個数を設定してます.
	/// </summary>
	/// <param name="count">個数</param>
	private void	SetNumber( int count )
	{
		// Uses a thousands separator, for example 12345 becomes "12,345".
		number_text_.text	= string.Format("{0:#,0}", count ); 
	}
	#endregion

}
