/*
 * Drives a character viewer. On Start it builds a character through the shared manager from the
 * chosen animator and costume. An immediate-mode OnGUI menu then lets the user switch character,
 * costume, weapon, accessories, body motions and facial expressions. The menu is a state machine
 * on gui_state_: the Non page draws category buttons and returns, other pages draw a close button
 * plus a grid of choices, and GuiStateClose resets the selection fields. Rebuilds go through
 * ChangeCostume, which the inspector flag change also triggers from Update, and LateUpdate moves
 * the camera to the shadow controller's position.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Costume : CostumeBase
{
	// アニメーションの名前を取りたい場合
	[Space(10)]
	[SerializeField] private bool use_animation_clip_name = false;
	//  切り替えたいオブジェクトをいれればYou can replace object
	[SerializeField] private GameObject target_ = null;

	/// <summary>
	/// Indexed by character_id - 1; the Character page draws one button per entry.
	/// </summary>
	[SerializeField] private CharacterInitializer[] init_resources;

	// 表示する武器か
	public Weapon set_weapon_kind_ = Weapon.Knuckle;
	//選んだリストの番号
	public Weapon sellect_weapon_kind_ = Weapon.Knuckle;
	//選んだ衣装の番号
	public int cos_id_ = 0;

	//GUIを見たかったらここに
	public GUISkin skin = null;

	
	// 衣装変更インスペクター版
	[SerializeField] private bool change;

	//カメラ
	[SerializeField] public LookatTargetViewMode view;

	private enum accessory_folder
	{
		Non,
		Back,
		Face,
		Hat,
		Head,
		Hip,
	}
	
	/// <summary>
	/// Non means the SetAccessory page shows the folder picker instead of a folder's contents.
	/// </summary>
	private accessory_folder accessory_folder_ = accessory_folder.Non;
	//武器を選んだかどうか
	private bool weapon_sellect_ = false;

	[SerializeField] private bool camera_position_adjust_ = true;
	

	// ディクショナリー
	// だたのキャスト用データベース

	private Dictionary<string, List<Transform>> cos_list_dic_ = new Dictionary<string, List<Transform>>();
	public Dictionary<Weapon, List<Transform>>wep_list_dic_= new Dictionary<Weapon, List<Transform>>();
	/// <summary>
	/// Weapon kind, then group name, then entries; the Weapon page walks these three levels.
	/// </summary>
	public Dictionary<Weapon, Dictionary<string, List<AvatarEquipment>>>wp_avatar_list_dic_= new Dictionary<Weapon, Dictionary<string, List<AvatarEquipment>>>();
	/// <summary>
	/// A group with exactly one transform is selected directly, without a second page.
	/// </summary>
	private Dictionary<string, List<Transform>> accessory_list_ = new Dictionary<string, List<Transform>>();


	/// <summary>
	/// Weapon transforms spawned here; choosing Non despawns each of them.
	/// </summary>
	public List<Transform> weapon_list_ = new List<Transform>();

	/// <summary>
	/// Indexed by the weapon's enum value minus one.
	/// </summary>
	[SerializeField] private List<RuntimeAnimatorController> weapon_anim_list_ = new List<RuntimeAnimatorController>();
	
	/// <summary>
	/// Keys into cos_list_dic_, indexed by character_id - 1.
	/// </summary>
	private string[] chara_name_ =
	{
		"asuka", "riho", "cherry", "fuyume", "komori", "mitiru", "kurumi", "karin", "kana", "yasuna", 
		"yukari", "akira", "sophia", "miharu", "nadeko", "reika", "rinen", "kasumi", "tidori", "wan", 
	};

	private List<string> motion_list = new List<string>();
	private List<string> motion_list_second = new List<string>();
	private List<string> face_motion_list = new List<string>();
	/// <summary>
	/// Rows per grid column: items use rows 1 to 7 and column index / 7, so item 7 lands at column
	/// 1, row 1.
	/// </summary>
	private readonly int y_ = 7;
	/// <summary>
	/// Rebuilds both motion pages from the given controller: optional clip names, sorted with
	/// string.Compare, the default motion moved to the top, and any entries past 42 moved to a
	/// second page.
	/// </summary>
	void LoadAnimatorState(RuntimeAnimatorController target_animator)
	{
		motion_list.Clear();
		motion_list_second.Clear();
		//Clipの名前を取ってこれる。
		if (use_animation_clip_name)
		{
			foreach (var clip in target_animator.animationClips)
				motion_list.Add(clip.name);
		}
		
		

		//ソート
		motion_list.Sort((obj1, obj2) => string.Compare(obj1, obj2));
		// Remove then Insert puts the default first and adds it even when the controller has no
		// such clip; Remove drops only its first copy.
		if (set_weapon_kind_ == Weapon.Non)
		{
			motion_list.Remove("idle");
			motion_list.Insert(0, "idle");
		}
		else
		{
			motion_list.Remove("Wait");
			motion_list.Insert(0, "Wait");
		}

		//多すぎたら
		const int CHANGE_COUNT = 42;
		// Example: with 50 names, entries 42 to 49 move to the second page, leaving 42 on the
		// first; "idle" is prepended to the second, giving 9.
		if (motion_list.Count > CHANGE_COUNT)
		{
			motion_list_second.AddRange(motion_list.GetRange(CHANGE_COUNT, motion_list.Count - CHANGE_COUNT));
			motion_list.RemoveRange(CHANGE_COUNT, motion_list.Count - CHANGE_COUNT);
			motion_list_second.Insert(0, "idle");
		}
	}

	/// <summary>
	/// Styles, body and weapon data are set up before CharacterCreate, and the spring force handler
	/// is subscribed only after the character is created.
	/// </summary>
	protected void Start()
	{
		// Registers the styles that the sliders in OnGUI request by the names Slider1 and
		// Slider1Thumb.
		skin.customStyles = new[]
		{
			new GUIStyle(skin.horizontalSlider) { name = "Slider1", fixedHeight = 32},
			new GUIStyle(skin.horizontalSliderThumb) { name = "Slider1Thumb", fixedHeight = 64, fixedWidth = 32},
		};
		
		LoadBodyPrefab();
		LoadWeaponPrefab();
		
		//キャラクター出現
		CharacterCreate();
		view.springManagerAddForce += manager.spring_bone_initializer.manager.springForceAdd;

		//目見るか
		bFixEyes = true;
		StartCoroutine(Wait());
	}
	
	/// <summary>
	/// Polls once per frame until GameSystem reports initialized, then sets quality level 2, hides
	/// the system UI and effect camera, and fades in.
	/// </summary>
	IEnumerator Wait()
	{
		while (false == GameSystem.instance.initialized) { yield return null;}
		QualitySettings.SetQualityLevel(2);
		GameSystem.instance.syste_UI.SetActive(false);
		GameObject.Find("SystemEffect/Camera").SetActive(false);
		Fade.instance.fade_in(0);
	}
	
	void LoadWeaponPrefab()
	{
	}
	
	//体格の名前をリストへ
	private void LoadBodyPrefab()
	{
	}

	void LoadAccessoryPrefab(accessory_folder folder)
	{
	}

	private int character_id = 1;
	// たまに使うキャラクター設定の関数
	public override void CharacterCreate()
	{
		// A set weapon replaces the character's own controller with the weapon animator.
		RuntimeAnimatorController init_cha_controller = init_resources[character_id - 1].playerAnimator;
		if (set_weapon_kind_ != Weapon.Non)
		{
			init_cha_controller = weapon_anim_list_[(int) set_weapon_kind_ - 1];
		}

		// Motion pages are rebuilt from whichever controller is actually loaded.
		LoadAnimatorState(init_cha_controller);
		// The character's name must be a key in cos_list_dic_ whose list has more than cos_id_
		// entries.
		manager.DebugLoad(
			cos_list_dic_[chara_name_[character_id - 1]][cos_id_],
			init_resources[character_id - 1].hair_prefab,
			init_resources[character_id - 1].face_prefab,
			init_cha_controller
		);

		if (set_weapon_kind_ == Weapon.Non)
		{
			manager.CharacterInitialize(CharacterResourcesManager.ControlType.View, true);
		}
		else
		{
			manager.CharacterInitialize(CharacterResourcesManager.ControlType.Battle, true, true);
		}

		// The as cast gives null for any other type, so Init needs the manager to have created a
		// ViewMotionControl.
		view_motion_ctrl_ = manager.motion_control as ViewMotionControl;
		view_motion_ctrl_.Init();
		
		// With face motions present, the first resource's face animator is used and eye blinking
		// is stopped.
		if (face_motion_list.Count != 0)
		{
			manager.f_anim.runtimeAnimatorController = init_resources[0].faceAnimator;
			manager.motion_control.StopEyeBlink();
		}

		Utility.SetLayerAllChildren(transform, LayerMask.NameToLayer("Character"));
	}

	/// <summary>
	/// Runs before Start, so CharacterCreate finds manager already attached to target_.
	/// </summary>
	protected override void Awake()
	{
		manager = target_.AddComponent<CharacterResourcesManager>();
		manager.shader_high = CharacterResourcesManager.ShadarQuality.kTalk;
	}

	/// <summary>
	/// Clearing the flag first makes each inspector toggle cause exactly one ChangeCostume.
	/// </summary>
	private void Update()
	{
		//衣装を切り替える
		if (change)
		{
			change = false;
			ChangeCostume();
		}}

	/// <summary>
	/// LateUpdate runs after every Update, so the camera takes the shadow's position for the
	/// current frame.
	/// </summary>
	private void LateUpdate()
	{
		if (camera_position_adjust_ && manager.ShadowCtrl != null)
		{
			//カメラの位置をリセット
			view.transform.position = manager.ShadowCtrl.transform.position;
		}
	}
	
	/// <summary>
	/// Slider value from -60 to 60, written to manager.AngleZ on each OnGUI pass.
	/// </summary>
	float neck_bend;
	
	/// <summary>
	/// Menu pages for OnGUI; Non shows the category buttons.
	/// </summary>
	enum state
	{
		Non,
		Character,
		Facial,
		Eye,
		EyeBrow,
		Mouth,
		Motion,//1
		Motion2,//2
		Costume,
		SetAccessory,
		DelAccessory,
		Weapon,
	}

	state gui_state_=state.Non;
	
	enum fixed_eye
	{
		TargetCamera,//カメラ視点
		Fixed,//固定
		Non,//視線追従なし
	}
	private float face_cross_fade_speed_ = 5f;
	fixed_eye eye_state = fixed_eye.TargetCamera;
	private ViewMode.GuiWindow gui_window_ = new ViewMode.GuiWindow();
	public GUIStyle style;
	
	//顔フェードできる範囲ここから
	private int eye_id = 100;
	private int eyebrow_id = 200;
	private int mouth_id = 300;
	//ここまで

	//アクセサリ関連ここから
	private Transform set_accessory = null;
	/// <summary>
	/// Empty means no group is chosen yet.
	/// </summary>
	private string set_obj_name = string.Empty;
	/// <summary>
	/// Each accessory and weapon transform spawned here, listed by the DelAccessory page.
	/// </summary>
	private List<Transform> equipment_tf_list_ = new List<Transform>();
	//アクセサリ関連ここまで

	//表情差分ここから
	private float cheek_power_ = 0f;
	//表情差分ここまで
	void OnGUI()
	{
		// Nothing is drawn until the manager has a face resource, so the face calls below only run
		// once it exists.
		if (manager.face_resource == null)
		{
			return;
		}

		GUI.skin = skin;

		// c is the row of the next button; map is the face id base or the item index used to pick
		// the column.
		int c = 0, map = 0;

		// Only without a weapon, this button cycles TargetCamera, Fixed, Non and back to
		// TargetCamera.
		if (set_weapon_kind_ == Weapon.Non)
		{
			//目を見るかフリップフロップ
			if (GUI.Button(gui_window_.GUI_BUTTON_RIGHT_RECT(0,c++), "FixEyes = "+ eye_state))
			{
				if (eye_state == fixed_eye.TargetCamera)
				{
					bFixEyes = false;
					eye_state++;
				}
				else if (eye_state == fixed_eye.Fixed)
				{
					manager.EyeLook(null);
					manager.HeadLook(null);
					eye_state++;
				}
				else if (eye_state == fixed_eye.Non)
				{
					bFixEyes = true;
					eye_state = fixed_eye.TargetCamera;
				}
			}
		}
		

		// 顔の部品変更。
		c = 0;
		GUI.Label(gui_window_.GUI_BUTTON_RECT(5,6), "eye = " + eye_id);
		GUI.Label(gui_window_.GUI_BUTTON_RECT(5.5f,6), "eyebrow_id = " + eyebrow_id);
		GUI.Label(gui_window_.GUI_BUTTON_RECT(6,6), "mouth_id = " + mouth_id);

		// Cheek value from 0 to 0.25, applied on each pass.
		cheek_power_ = GUI.HorizontalSlider(gui_window_.GUI_BUTTON_RECT(8,6), cheek_power_,0, 0.25f, "Slider1", "Slider1Thumb");
		GUI.Label(gui_window_.GUI_BUTTON_RECT(7.5f,6),"cheek_power = " + cheek_power_.ToString("f2"));
        manager.SetFaceCheekPower(cheek_power_);
				
		neck_bend = GUI.HorizontalSlider(gui_window_.GUI_BUTTON_RECT(9,6), neck_bend,-60, 60, "Slider1", "Slider1Thumb");
		GUI.Label(gui_window_.GUI_BUTTON_RECT(8.5f,6),"neck_bend = " + neck_bend.ToString("f2"));

		// A half-size reset button beside the neck slider.
		Rect rect = gui_window_.GUI_BUTTON_RECT(9, 5.5f);
		rect.height /= 2;
		rect.width /= 2;
		if (GUI.Button(rect, "reset"))
		{
			neck_bend = 0;
		}

		manager.AngleZ = neck_bend;
		
		// The Non page returns early so no close button is drawn; the face pages set map to their
		// id base of 100, 200 or 300.
		switch (gui_state_)
		{
			//ステータスで非選択状態。
			case state.Non:
				// 状態切り替え時、他状態を無視する。
				
				if(GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,0), "Character"))
				{
					gui_state_ = state.Character;
				}

				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "Facial")) gui_state_ = state.Facial;

				if (face_motion_list.Count == 0)
				{
					if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "Eye")) gui_state_ = state.Eye;
					if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "EyeBrow")) gui_state_ = state.EyeBrow;
					if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "Mouth")) gui_state_ = state.Mouth;
				}

				// アニメーション変更。
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "Motion"))
				{
					gui_state_ = state.Motion;
				}

				// Shown only when LoadAnimatorState moved entries onto a second page.
				if (motion_list_second.Count > 0 && GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), "Motion2"))
				{
					gui_state_ = state.Motion2;
				}
				return;
			case state.Character:
				break;
			//目の形
			case state.Eye:
				map += 100;
				break;
			//まつげと、まぶたついたの顔パーツの切り替えで使う場合。
			case state.Facial:
				break;
			//眉毛の形
			case state.EyeBrow:
				map += 200;
				break;
			//口の形
			case state.Mouth:
				map += 300;
				break;
			
		}
			

		// 非選択ステータスへ戻す
		if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, 0), gui_state_ + " Close"))
		{
			GuiStateClose();
			return;
		}

		if (gui_state_ == state.Character)
		{
			for (int i = 0; i < init_resources.Length; i++)
			{
				// Red marks the current character; the colours are reset after each button so only
				// that one stays red.
				if (character_id == i + 1)
				{
					style.normal.textColor = Color.red;
					style.hover.textColor = Color.red;
				}

				// The && check ignores clicks on the current character, so it is not rebuilt.
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(i / y_)), (i + 1).ToString(), style)
				    && character_id != i + 1)
				{
					character_id = i + 1;
					cos_id_ = 0;
					ChangeCostume();
				}

				if (c > y_)
				{
					c = 1;
				}
				
				style.normal.textColor = Color.white;
				style.hover.textColor = Color.black;
			}
		}
		else if (gui_state_ == state.SetAccessory)
		{
			//つけているものを外せる
			if (manager.EquipmentCount > 0)
			{
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(0,1), "DelAccessory"))
				{
					GuiStateClose();
					gui_state_ = state.DelAccessory;
				}
			}

			//アクセサリ内容
			if (accessory_folder_ == accessory_folder.Non)
			{
				// Starting at 1 skips Non.
				for (int i = 1; i < Enum.GetValues(typeof(accessory_folder)).Length; i++)
				{
					accessory_folder af = (accessory_folder) i;
					if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(i / y_)), af.ToString(), style))
					{
						LoadAccessoryPrefab(af);
						accessory_folder_ = af;
					}
				}
			}
			else
			{
				//場所を選ぶ
				if (set_accessory != null)
				{
					// Lists LocatorKind values from the fifth onward.
					for (int i = 0; i < Enum.GetValues(typeof(LocatorKind)).Length-4; i++)//init0 lhand_r1 calf_r2 ankle_r3) hei
					{
						LocatorKind lk =(LocatorKind)(i + 4);
						if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(i / y_)), lk.ToString(),style))
						{
							SetObject so = new SetObject();
							so.set_kind = lk;
							so.set_gameobject = set_accessory.gameObject;
							// The spawned transform is recorded for DelAccessory; clearing the
							// selection returns to the folder picker.
							equipment_tf_list_.Add(manager.prefab_loader.SetObject(so));

							set_accessory = null;
							set_obj_name = string.Empty;
							accessory_folder_ = accessory_folder.Non;
						}

						if (c > y_)
						{
							c = 1;
						}
					}
				}
				else
				{
					if (set_obj_name == string.Empty)
					{
						map = 0;
						foreach (var element in accessory_list_)
						{
							if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(map / y_)), element.Key,
								style))
							{
								set_obj_name = element.Key;
								if (accessory_list_[set_obj_name].Count == 1)
								{
									set_accessory = accessory_list_[set_obj_name][0];
								}

							}

							map++;

							if (c > y_)
							{
								c = 1;
							}
						}
					}
					else
					{
						map = 0;
						foreach (var element in accessory_list_[set_obj_name])
						{
							if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(map / y_)), element.name,
								style))
							{
								set_accessory = element;
							}

							map++;
							if (c > y_)
							{
								c = 1;
							}
						}
					}
				}
			}
		}
		else if (gui_state_ == state.DelAccessory)
		{
			map = 0;
			foreach (var tf in equipment_tf_list_)
			{
				// Button text is the name up to "(Clone)", so each spawned name must contain it.
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(map / y_)),
					tf.name.Substring(0, tf.name.IndexOf("(Clone)")), style))
				{
					equipment_tf_list_.Remove(tf);
					manager.DespawnEquipment(tf);
					if (manager.EquipmentCount == 0)
					{
						GuiStateClose();
					}
					// Leaving the loop is required: the list was just modified, and the foreach
					// would throw on its next step.
					break;
				}
			}
		}
		//服装変更ウインドウ
		else if (gui_state_== state.Costume)
		{
			map = 0;
			foreach (var element in cos_list_dic_[chara_name_[character_id - 1]])
			{
				// Label is the third underscore-separated part of the costume name, so names need
				// at least two underscores.
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,Mathf.FloorToInt(map/y_)), element.name.Split('_')[2],style))
				{
					// map equals the item's index, so cos_id_ points into the same list.
					cos_id_ = map;
					ChangeCostume();
				}

				map++;
				if (c > y_)
				{
					c = 1;
				}
			}
		}
		else if (gui_state_ == state.Weapon)//武器メニュー状態で。
		{
			if (weapon_sellect_ == false)
			{
				foreach (var element in wp_avatar_list_dic_)
				{
					if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,Mathf.FloorToInt(map/y_)),element.Key.ToString(),style))
					{
						sellect_weapon_kind_ = element.Key;
						if (sellect_weapon_kind_ == Weapon.Non)
						{
							set_weapon_kind_ = sellect_weapon_kind_;

							foreach (var tf in weapon_list_)
							{
								equipment_tf_list_.Remove(tf);
								manager.DespawnEquipment(tf);
								ChangeCostume();
							}

							gui_state_ = state.Non;
							weapon_sellect_ = false;
						}
						else
						{
							// Kinds other than Non open the second page, which lists that kind's
							// groups.
							weapon_sellect_ = true;
						}
					}
					map++;
					if (c > y_)
					{
						c = 1;
					}
				}
			}
			else
			{
				map = 0;
				if (set_obj_name == string.Empty)
				{
					foreach (var element in wp_avatar_list_dic_[sellect_weapon_kind_])
					{
						if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(map / y_)), element.Key, style))
						{
							set_obj_name = element.Key;
						}

						map++;
						if (c > y_)
						{
							c = 1;
						}
					}
				}
				else
				{
					// Picking an item applies the kind and calls ChangeCostume before spawning its
					// objects, then records each spawned transform in both lists.
					foreach (var element in wp_avatar_list_dic_[sellect_weapon_kind_][set_obj_name])
					{
						if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(map / y_)),
							element.setObject.name, style))
						{
							set_weapon_kind_ = sellect_weapon_kind_;
							ChangeCostume();
							foreach (var so in element.setObjectList)
							{
								var tf = manager.prefab_loader.SetObject(so);
								weapon_list_.Add(tf);
								equipment_tf_list_.Add(tf);
								GuiStateClose();
							}
						}

						map++;
						if (c > y_)
						{
							c = 1;
						}
					}
				}
			}
		}
		//モーションをメニュー
		else if (gui_state_==state.Motion)
		{
			map = 0;
			foreach (var element in motion_list)
			{
				// map++ inside the column expression makes map count items.
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,Mathf.FloorToInt(map++/y_)),element, style))
				{
					manager.motion_control.AnimatorCrossFade( element , 0.1f);
				}
				if (c > y_)
				{
					c = 1;
				}
			}
		}
		//モーションページ２
		else if(gui_state_==state.Motion2)
		{
			map = 0;
			foreach (var element in motion_list_second)
			{
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,Mathf.FloorToInt(map++/y_)),element, style))
				{
					manager.motion_control.AnimatorCrossFade( element , 0.1f);
				}
				if (c > y_)
				{
					c = 1;
				}
			}
		}
		else if (face_motion_list.Count != 0)
		{
			map = 0;
			foreach (var element in face_motion_list)
			{
				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++,Mathf.FloorToInt(map++/y_)),element, style))
				{
					manager.motion_control.FaceCrossFade(element, 0.1f);
				}
				
				if (c > y_)
				{
					c = 1;
				}
			}
		}
		//顔のメニュー
		else
		{
			// 適応した表情がわかるようにする。
			for (int i = 0; i < 14; i++)
			{
				if (eye_id == map || eyebrow_id == map || mouth_id == map)
				{
					style.normal.textColor = Color.red;
					style.hover.textColor = Color.red;
				}

				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(i / y_)), map.ToString(), style))
				{
					switch (gui_state_)
					{
						case state.Facial:
							// The Facial page starts at 0, so button 3 applies 103, 203 and 303
							// together.
							eye_id = map + 100;
							manager.motion_control.FaceCrossFade(eye_id, face_cross_fade_speed_);
							eyebrow_id = map + 200;
							manager.motion_control.FaceCrossFade(eyebrow_id, face_cross_fade_speed_);
							mouth_id = map + 300;
							manager.motion_control.FaceCrossFade(mouth_id, face_cross_fade_speed_);
							break;
						case state.Eye:
							eye_id = map;
							manager.motion_control.FaceCrossFade(map, face_cross_fade_speed_);
							break;
						case state.EyeBrow:
							eyebrow_id = map;
							manager.motion_control.FaceCrossFade(map, face_cross_fade_speed_);
							break;
						case state.Mouth:
							// Leaving mouth 399 fades at 0.25 instead of face_cross_fade_speed_.
							if (mouth_id == 399)
							{
								manager.motion_control.FaceCrossFade(map, 0.25f);
							}
							else
							{
								manager.motion_control.FaceCrossFade(map, face_cross_fade_speed_);
							}

							mouth_id = map;
							break;
					}
				}

				map++;
				if (c > y_)
				{
					c = 1;
				}
				
				style.normal.textColor = Color.white;
				style.hover.textColor = Color.black;
			}

			if (gui_state_ == state.Mouth)
			{
				// Extra mouth id 399 goes in column 15 / 7 = 2 by integer division.
				map = 399;
				if (mouth_id == map)
				{
					style.normal.textColor = Color.red;
					style.hover.textColor = Color.red;
				}

				if (GUI.Button(gui_window_.GUI_BUTTON_RECT(c++, Mathf.FloorToInt(15 / y_)), map.ToString(), style))
				{
					mouth_id = map;
					manager.motion_control.FaceCrossFade(map, face_cross_fade_speed_);
				}

				style.normal.textColor = Color.white;
				style.hover.textColor = Color.black;
			}
		}
	}

	/// <summary>
	/// Returns to Non and clears the accessory and group selection, so the next page starts at its
	/// first level.
	/// </summary>
	void GuiStateClose()
	{
		gui_state_ = state.Non;
		set_accessory = null;
		set_obj_name = string.Empty;
		accessory_folder_ = accessory_folder.Non;
	}
}
