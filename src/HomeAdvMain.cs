/*
 * Builds the adventure subsystem at Start. It instantiates the background, message, adventure, Lua
 * and home event controllers as children, then wires the anchors and cross-references they need.
 * The public properties only expose these instances and return null until Start has run.
 */
using UnityEngine;

public class HomeAdvMain : MonoBehaviour {

	[SerializeField]
	[Header("AnimaRoot内 のカメラスクリプトへの参照")]
	private HomeRoomCamera home_room_camera_;

	private HomeSceneCtrl home_scene_ctrl_;
	public HomeSceneCtrl home_scene_ctrl{
		get{
			return this.home_scene_ctrl_;
		}
	}

	private HomeEventCtrl home_event_ctrl_;
	public HomeEventCtrl home_event_ctrl{
		get{
			return this.home_event_ctrl_;
		}
	}

	private BgCtrl bg_ctrl_;
	public BgCtrl bg_ctrl{
		get{
			return this.bg_ctrl_;
		}
	}

	private MessageCtrl message_ctrl_;
	public MessageCtrl message_ctrl{
		get{
			return this.message_ctrl_;
		}
	}

	private AdventureCtrl adv_ctrl_;
	public AdventureCtrl adv_ctrl{
		get{
			return this.adv_ctrl_;
		}
	}

	private AdventureLuaCtrl adv_lua_ctrl_;
	public AdventureLuaCtrl adv_lua_ctrl{
		get{
			return this.adv_lua_ctrl_;
		}
	}

	// PrefabはインスペクタからD&Dして登録してね
	[SerializeField]
	BgCtrl bg_ctrl_prefab_;

	[SerializeField]
	MessageCtrl message_ctrl_prefab_;

	[SerializeField]
	AdventureCtrl adv_ctrl_prefab_;

	[SerializeField]
	AdventureLuaCtrl adv_lua_ctrl_prefab_;

	[SerializeField]
	HomeEventCtrl home_event_ctrl_prefab;

	[Header("ADVウィンドウで使うカメラのRootオブジェクト参照")]
	[SerializeField]
	GameObject adv_camera_body_;

	[Header("ADVウィンドウで使うカメラの各種アンカー参照")]
	[SerializeField]
	GameObject UITop_;
	[SerializeField]
	GameObject UITopRight_;
	[SerializeField]
	GameObject UITopLeft_;
	[SerializeField]
	GameObject UICenter_;
	[SerializeField]
	GameObject UIBottom_;
	[SerializeField]
	GameObject UIBottomCenter_;

	// Use this for initialization
	void Start ()
	{
		// Prefabから生成したオブジェクトを自分(親)に登録してｰ
		this.bg_ctrl_ = Instantiate (this.bg_ctrl_prefab_);
		// Passing false to SetParent keeps each prefab's local transform relative to this object,
		// not its world placement.
		this.bg_ctrl_.transform.SetParent (this.transform, false);

		this.message_ctrl_ = Instantiate (this.message_ctrl_prefab_);
		this.message_ctrl_.transform.SetParent (this.transform, false);

		this.adv_ctrl_ = Instantiate (this.adv_ctrl_prefab_);
		this.adv_ctrl_.transform.SetParent (this.transform, false);

		this.adv_lua_ctrl_ = Instantiate (this.adv_lua_ctrl_prefab_);
		this.adv_lua_ctrl_.transform.SetParent (this.transform, false);

		this.home_event_ctrl_ = Instantiate (this.home_event_ctrl_prefab);
		this.home_event_ctrl_.transform.SetParent (this.transform, false);

		// 各アンカーの登録
		this.bg_ctrl_.rootMain = this.UICenter_;
		// Both background roots point at the same center anchor.
		this.bg_ctrl_.rootSub = this.UICenter_;

		this.message_ctrl_.UITop = this.UITop_;
		this.message_ctrl_.UITopRight = this.UITopRight_;
		this.message_ctrl_.UITopLeft = this.UITopLeft_;
		this.message_ctrl_.UICenter = this.UICenter_;
		this.message_ctrl_.UIBottom = this.UIBottom_;
		this.message_ctrl_.UIBottomCenter = this.UIBottomCenter_;

		// ADVコントローラの引数登録
		this.adv_ctrl_.bg_ctrl = this.bg_ctrl_;
		this.adv_ctrl_.message_ctrl = this.message_ctrl_;
		// The adventure controller receives the shared background and message controllers and the
		// ADV camera root.
		this.adv_ctrl_.camera_main = this.adv_camera_body_;

		// The Lua controller drives the adventure controller created above and writes to the
		// shared message controller.
		this.adv_lua_ctrl_.adventure_ctrl = this.adv_ctrl_;
		this.adv_lua_ctrl_.message_ctrl = this.message_ctrl_;

		this.home_event_ctrl_.adventure_main = this;
		// This requires a HomeEventLuaControl on the same GameObject as the instantiated home
		// event controller.
		this.home_event_ctrl_.gameObject.GetComponent<HomeEventLuaControl> ().adventure_main = this;

		// HomeSceneCtrl is read from the event controller's object rather than instantiated, and
		// it is given the room camera.
		this.home_scene_ctrl_ = this.home_event_ctrl_.gameObject.GetComponent<HomeSceneCtrl>();

		this.home_scene_ctrl_.home_camera_ = this.home_room_camera_;
	}

}
