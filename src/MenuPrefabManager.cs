/*
 * Spawns menu prefabs through the pool system under serialized anchor transforms and records each
 * spawned object in prefab_list_. Objects are found again by their GameObject name. The name-based
 * setters (state controller, name board, parent, position, scale, button group, label font, text
 * and colour, shop) all look their target up through GetPrefab. Start caches the pool system and
 * text manager, so spawning and text calls depend on it having run. Creation is skipped when a
 * recorded object already has the requested name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuPrefabManager : MonoBehaviour, IAnchorHolder {
	
	/// <summary>
	/// Called with each newly spawned object after its Init has run.
	/// </summary>
	private CreatePrefabCallBack create_call_back_;

	/// <summary>
	/// Lookups scan this list in order and return the first object whose name matches.
	/// </summary>
	private List<GameObject> prefab_list_ = new List<GameObject> ();
	public List<GameObject> prefab_list {get{return prefab_list_;}}

	/// <summary>
	/// Indexed by the integer value of the Anchor enum.
	/// </summary>
	[SerializeField]
	private Transform[] anchors_;

	private TextManager text_manager_;
	private PoolSystem pool_system_;

    #region Method
    public void SetCallBack(CreatePrefabCallBack call_back){
		create_call_back_ = call_back;
	}
	public void CreatePrefab(string path, string name,int anchor){

		// Names act as unique keys: a second request with the same name is ignored.
		if (IsExist (name))
			return;

		var original = (GameObject)Resources.Load (path);

		SpawnMenuPrefab (original, name, anchor);
	}

	public void CreateAsset(GameObject original, string name, int anchor)
	{
		if (IsExist (name))
			return;

		SpawnMenuPrefab (original, name, anchor);
	}

	private void SpawnMenuPrefab(GameObject original, string name, int anchor)
	{
		// The integer anchor coming from the caller is cast to Anchor and then used as an index
		// into anchors_, so it must fall inside that array.
		var anchor_ = (Anchor)anchor;
		var create_obj = this.Spawn ("Menu", original.transform, new Vector3 (0, 0, 0), new Quaternion(), GetAnchor(anchor_));
		create_obj.localScale = new Vector3 (1, 1, 1);

		// Renaming after the spawn is what lets IsExist and GetPrefab find this object, since the
		// list holds the object itself.
		create_obj.name = name;
		var prefab_comp = create_obj.GetComponent<MenuPrefabBase>();
		if (prefab_comp == null) {
			Debug.LogError (" [" + name + " ] It does not have a MenuPrefabBase in prefab.");
		}
		prefab_comp.Init ();
		if (create_call_back_ != null) {
			create_call_back_ (create_obj.gameObject);
		}
	}


	private bool IsExist(string object_name){
		foreach (GameObject game_object in prefab_list_) {
			if (game_object.name == object_name)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Every spawn made through this manager is recorded, which keeps the name lookups complete.
	/// </summary>
	public Transform Spawn (string in_tag_name, Transform in_body, Vector3 in_position, Quaternion in_quaternion, Transform in_parent)
	{
		var returnTransform = pool_system_.Spawn (in_tag_name, in_body, in_position, in_quaternion, in_parent);
		prefab_list_.Add (returnTransform.gameObject);
		return returnTransform;
	}
	public void Despawn (string in_tag_name, Transform in_body, float in_time)
	{
		// Removed from the list before it goes back to the pool, so the name can be created again.
		prefab_list_.Remove (in_body.gameObject);
		pool_system_.Despawn (in_tag_name, in_body, in_time);
	}

	public void SetStateController(string name,MenuStateController state){
		
		var prefab = GetPrefab (name);

		var comp = prefab.GetComponent<MenuPrefabBase>();
		comp.SetStateController (state);

	}
	/// <summary>
	/// back is an integer flag: 1 means true, and any other value means false.
	/// </summary>
	public void SetNameBoard(string name,string text,int back){
		var prefab = GetPrefab (name);
		var comp = prefab.GetComponent<MenuNameBoard> ();

		var is_back = (back == 1);
		comp.SetNameBoard(text,is_back);

	}
	public void SetNameBoardNameOnly(string name,string text){
		var prefab = GetPrefab (name);
		var comp = prefab.GetComponent<MenuNameBoard>();

		comp.SetNameTextNameOnly(text);
	}

	public void SetParent(string child_name,string parent_name){
		var child_transform = GetPrefab (child_name).transform;
		var parent = GetPrefab (parent_name);
		// When the parent is not a recorded prefab, it is searched for in the scene by name.
		if (parent == null)
			parent = GameObject.Find (parent_name);
		child_transform.parent = parent.transform;

	}
	public void SetPosition(string name,float x,float y,float z){
		var transform = GetPrefab (name).transform;
		transform.localPosition = new Vector3 (x,y,z);
	}
	public void SetScale(string name,float x,float y,float z){
		var transform = GetPrefab (name).transform;
		transform.localScale = new Vector3 (x,y,z);
	}
	public void SetButtonGroup(string name,int group){
		var prefab_base = GetPrefab (name).GetComponent<MenuPrefabBase>();
		prefab_base.SetButtonGroup ((ButtonState)group);
	}
	public void SetFont(string name,int font,string text,int size,int depth){

		UILabel label = GetPrefab (name).GetComponent<UILabel> ();

		label.fontSize = size;
		label.depth = depth;
		// text is a key for the text manager. The label gets both the resolved string and the
		// bitmap font that comes with it.
		var text_data = text_manager_.GetTextData (text);
		label.text = text_data.text;

		label.bitmapFont = text_data.font_;

	}
	public void SetFontText(string name,string text){
		UILabel label = GetPrefab (name).GetComponent<UILabel> ();

		var text_data = text_manager_.GetTextData (text);
		// An unknown key leaves the label's text and font as they were.
		if (text_data != null) {
			label.text = text_data.text;

			label.bitmapFont = text_data.font_;
		}
	}
	public void SetFontColor(string name,float r,float g,float b){
		UILabel label = GetPrefab (name).GetComponent<UILabel> ();
		// Colour components are given on a 0–255 scale and divided down. For example, (255, 128,
		// 0) becomes roughly (1, 0.502, 0) with alpha 1.
		label.color = new Color (r / 255, g / 255, b / 255, 1);
	}
	public void SetFontDepth(string name,int depth){
		UILabel label = GetPrefab (name).GetComponent<UILabel> ();
		label.depth = depth;
	}
	public void SetFontSize(string name,int size){
		UILabel label = GetPrefab (name).GetComponent<UILabel> ();
		label.fontSize = size;
	}
	public void SetShop(string name, int kind){
		var shop_initializer = GetPrefab (name).GetComponent<ShopInitializer>();
		// The shop is always opened as the Lua kind. The integer kind is cast to SaleKind.
		shop_initializer.OpenShop (ShopKind.Lua, (SaleKind)kind);
	}
	public void DeletePrefab(string name){
		var prefab_transform = GetPrefab (name);
		// An unknown name only logs GetPrefab's warning, and nothing is despawned.
		if (prefab_transform != null) {
			this.Despawn ("Menu", prefab_transform.transform, 0);
		}

	}
	public GameObject GetPrefab(string name){
		foreach(GameObject g in prefab_list_){
			if (g.name == name)
				return g;
		}
		Debug.LogWarning ("Prefab [" + name + "] was not found!");
		return null;
	}

	public Transform GetAnchor(Anchor anchor){
		return anchors_ [(int)anchor];
	}

	#endregion


	// Use this for initialization
	void Start () {
		// Caches the shared services, which Spawn and the text setters use.
		text_manager_ = GameSystem.instance.text_manager;
		pool_system_ = GameSystem.instance.pool_system;
	}
}
