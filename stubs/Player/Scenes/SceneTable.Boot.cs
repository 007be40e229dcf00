// The host's stand-in (the player that Unity's runtime would be): the scene table's boot scenes (Init, Empty, Opening, Title, Loading).
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		[SceneGroup(10)]
		private static void RegisterBoot()
		{
			Scene("Init", BuildInit);
			Scene("Empty", () => { });
			Scene("Opening", BuildOpening);
			Scene("Title", BuildTitle);
			Scene("Loading", BuildLoading);
		}

		/// <summary>Init: GameSystemInitializer brings GameSystem up (Resources "Prefabs/GameSystem") with the scene
		/// hidden, then shows the scene, whose InitStateCtrl runs permissions, sign-in and the version check.</summary>
		private static void BuildInit()
		{
			GameObject scene = Obj("InitMain");
			InitSceneCtrl scene_ctrl = Add<InitSceneCtrl>(scene);
			InitMain main = Add<InitMain>(scene);
			Set(main, "init_scene_ctrl_", scene_ctrl);
			InitStateCtrl state_ctrl = Add<InitStateCtrl>(scene);
			Set(state_ctrl, "init_main_", main);

			GameSystemInitializer initializer = Obj<GameSystemInitializer>("GameSystemInitializer");
			Set(initializer, "scene_object_", scene);
			// The scene object stays hidden until the initializer's callback shows it.
			Activate(initializer.gameObject);
		}

		/// <summary>Opening: the boot sequence that fades and goes to Title.</summary>
		private static void BuildOpening()
		{
			GameObject scene = Obj("OpeningMain");
			Add<Animator>(scene);
			Add<Opening.OpeningMain>(scene);
			Activate(scene);
		}

		/// <summary>Title: TitleStateCtrl drives TitleMain's TitleSceneCtrl (title screen, name entry, agreement).</summary>
		private static void BuildTitle()
		{
			GameObject scene = Obj("Title");
			// The title starts with every button on, as at boot: the way back from Home's menu leaves the state Off.
			GameSystem.instance.button_system.state = ButtonState.All;
			TitleSceneCtrl scene_ctrl = Add<TitleSceneCtrl>(scene);
			TitleMain main = Add<TitleMain>(scene);
			Set(main, "title_scene_ctrl_", scene_ctrl);
			TitleStateCtrl state_ctrl = Add<TitleStateCtrl>(scene);
			Set(state_ctrl, "title_main_", main);

			// The name entry: the name label is the field that opens the keyboard (its InputReflector shows the
			// typed name in it); decide takes the name (its collider is off while the name is blank), cancel
			// draws another one. The popups stay hidden until their states open them.
			TitleNamePopup name_popup = scene_ctrl.name_popup;
			UILabel input_label = Get<UILabel>(name_popup, "input_label_");
			InputReflector reflector = Add<InputReflector>(input_label.gameObject);
			Set(reflector, "target_", input_label);
			Set(reflector, "keyboard_", Get<NativeKeyboard>(name_popup, "keyboard_"));
			Button(input_label.gameObject, ButtonState.Popup, "CallKeyboard", input_label.gameObject);
			Button(Get<GameObject>(name_popup, "decide_button_"), ButtonState.Popup, "PushDecide", name_popup.gameObject);
			Button(Obj("cancel_button_", name_popup.gameObject), ButtonState.Popup, "PushCancel", name_popup.gameObject);
			name_popup.gameObject.SetActive(false);
			scene_ctrl.agreement_popup.gameObject.SetActive(false);
			TitleExtras(scene_ctrl);
			Activate(scene);
		}

		/// <summary>Loading: LoadingStateCtrl loads the data (GameSystem's loading_member_ctrl) and goes to Opening.</summary>
		private static void BuildLoading()
		{
			GameObject scene = Obj("LoadingMain");
			LoadingSceneCtrl scene_ctrl = Add<LoadingSceneCtrl>(scene);
			LoadingMain main = Add<LoadingMain>(scene);
			Set(main, "loading_scene_ctrl_", scene_ctrl);
			LoadingStateCtrl state_ctrl = Add<LoadingStateCtrl>(scene);
			Set(state_ctrl, "loading_main_", main);
			Activate(scene);
		}
	}
}
