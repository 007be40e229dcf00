/*
 * Costume filter popup that narrows equipment by the character each costume belongs to. Start
 * spawns a clear icon and one icon per owned character from the pool into a ScrollList. Tapping an
 * icon selects only that character, and tapping clear selects all owned characters; either way
 * UpDateList then lets the owner re-run RunFilter. RunFilter keeps costumes whose dictionary entry
 * names a selected character, grouped in character_id_ order. The initial selection set by Clear
 * covers every character in the dictionary, not just owned ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuCostumeFilterPopup : MenuFilterPopup
{
	private PoolSystem	pool_;

#region キャラクター絞り込み機能関連

	[SerializeField]
	private UIScrollView        scrool_view_;
	[SerializeField]
	private Transform 			icon_prefab_;
	[SerializeField]
	private Transform 			icon_parent_;
	//クリア
	[SerializeField]
	protected Transform		filter_clear_icon_prefab_;
	[SerializeField]
	protected ScrollList scroll_list_;

	protected MenuSelectUnit	filter_clear_icon_;

	private List<int>			character_id_			= new List<int>();
	private List<UserEquipParam>	character_list_			= new List<UserEquipParam>();
	protected List<MenuIconBase>		icon_list_				= new List<MenuIconBase>();

	public void Start()
	{
		// Reset runs before pool_ is assigned. On a first Start icon_list_ is empty, so no despawn
		// is attempted.
		Reset();
		pool_ = GameSystem.instance.pool_system;

		foreach(MenuIconBase icon in icon_list_) icon.gameObject.SetActive(false);

		int i = 0;

		//クリアアイコンスポーン
		Transform clear_transform = pool_.Spawn("Menu", this.filter_clear_icon_prefab_, Vector3.zero, new Quaternion(), this.icon_parent_);
		this.scroll_list_.SetList(clear_transform);
		filter_clear_icon_ = clear_transform.GetComponent<MenuSelectUnit>();
		this.filter_clear_icon_.SetCallBack(ClearFilter);

		//キャラクターアイコン生成
		foreach(UserCharacterParam data in GameSystem.instance.data_system.user_param.character_param)
		{
			Transform icon_transform = pool_.Spawn("Menu", icon_prefab_, Vector3.zero, new Quaternion(), icon_parent_);
			icon_transform.localScale = new Vector3(1f, 1f, 1f);
			icon_list_.Add(icon_transform.GetComponent<MenuIconBase>());
			this.scroll_list_.SetList(icon_transform);
			
			//アイコン情報設定
			icon_list_[i].InitIcon(data.character_id);
			icon_list_[i].SetEquip();
			//アイコンのボタン状態Popup状態へ
			icon_list_[i].SetButtonState(ButtonState.Popup);
			icon_list_[i].gameObject.SetActive(true);
			//アイコンチャパネ解除
			icon_list_[i].select_unit_.SetCallBack( CallBack );
			icon_list_[i].SetBoxColliderEnabled(true);
			icon_list_[i].select_unit_.SetActive(false);
			i++;
		}
		this.scroll_list_.AlignmentList();
		this.scroll_list_.Reset();
		this.scrool_view_.ResetPosition();

		//クリアを選択状態にしておく
		 UpDateSelect(-1);
		 //引数越しのリスト作り直し
		Clear();
	}

	public void Reset()
	{
		foreach(MenuIconBase icon in icon_list_)
		{
			// Each icon is moved back under this popup before despawning, so it no longer sits
			// under the scroll list's parent.
			icon.transform.parent = transform;
			pool_.Despawn("Menu", icon.transform);
		}
		icon_list_.Clear();
	}

	/// <summary>
	/// The icon whose character data id equals id is highlighted and all others are cleared. -1
	/// matches no character and highlights the clear icon instead. The foreach casts each list
	/// element to MenuCharacterIcon.
	/// </summary>
	public void UpDateSelect( int id )
	{
		//リストの要素を全部選択されていない状態へ
		foreach(MenuCharacterIcon chara_icon in icon_list_)
		{
			chara_icon.select_unit_.SetActive(false);
			//idが一致しているアイコンをActiveに
			if(chara_icon.chara_data.id == id) chara_icon.select_unit_.SetActive(true);
		}

		//クリアのアイコンのActiveの設定
		 if(id == -1) filter_clear_icon_.SetActive(true);
		 else		  filter_clear_icon_.SetActive(false);
	}

	public void CallBack(MenuSelectUnit tap_unit)
	{
		int id = tap_unit.gameObject.GetComponent<MenuCharacterIcon>().chara_data.id;

		// Single selection: earlier ids are discarded, so the filter keeps only the tapped
		// character's costumes.
		character_id_.Clear();
		character_id_.Add(id);
		filter_clear_icon_.SetActive(false);
		UpDateSelect(id);
		UpDateList();
	}

	//クリアを押した時
	public void ClearFilter(MenuSelectUnit tap_unit)
	{
		Init();
		filter_clear_icon_.SetActive(true);
		UpDateSelect(-1);
		UpDateList();
	}

#endregion

	//全表示する為のフィルター
	public override List<UserEquipParam> RunFilter(List<UserEquipParam> in_list)
	{
		// in_list is kept as default_list_ because SetAttributeFilter reads from it.
		this.default_list_ = in_list;
		this.filter_list_.Clear();

		this.character_list_.Clear();

		// Example: character_id_ = [3, 5] and in_list holding A (character 5), B (3), C (3) gives
		// [B, C, A]. The Contains checks drop repeated entries.
		foreach(int id in character_id_) SetAttributeFilter(id);
			
		foreach(UserEquipParam data in character_list_){
			if(!this.filter_list_.Contains(data)) this.filter_list_.Add(data);
		}

		return this.filter_list_;
	}

	public void SetAttributeFilter(int id)
	{
		DictionaryDataSystem dic = GameSystem.instance.data_system.dictionary_data_system;

		foreach(UserEquipParam data in this.default_list_)
		{
			DictionaryCostume dic_param = dic.GetCostumeDictionary(data.id);
			if(dic_param.character_id_ == id && !character_list_.Contains(data)){
				this.character_list_.Add(data);
			}
		}
	}

	public void Clear()
	{
		character_id_.Clear();

		var dic = GameSystem.instance.data_system.dictionary_data_system;
		// Fills the selection with every character id in the dictionary, so the first filtered
		// list shows costumes of all characters.
		for(int i = 0; i < dic.GetCharacterDictionaryDataNum(); ++i){
			character_id_.Add(dic.GetCharacterDictionaryData(i).id);
		}

		foreach(MenuIconBase data in icon_list_) data.select_unit_.SetActive(false);
		filter_clear_icon_.SetActive(true);
	}

	//初期化用メソッド
	public void Init()
	{
		// Selects only the characters the user owns, which is the set the clear icon stands for.
		character_id_.Clear();

		foreach(UserCharacterParam data in GameSystem.instance.data_system.user_param.character_param)
		{
			character_id_.Add(data.character_id);
		}
	}
}
