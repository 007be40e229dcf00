// The host's stand-in (the player that Unity's runtime would be): starts the game from "Init" and runs the user's steps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	/// <summary>
	/// Plays the game from its first scene: points the client at a server (GAME_SERVER, or a GameServer started
	/// in-process), registers the scene table, loads "Init" and runs the steps one by one
	/// (wait SECONDS, tap NAME, hold NAME SECONDS, text NAME VALUE, show, quit). Tests drive it in-process.
	/// </summary>
	public class GamePlayer
	{
		/// <summary>Base URL of a running server to use instead of an in-process one.</summary>
		public const string ServerVariable = "GAME_SERVER";
		/// <summary>Folder kept as the device's storage (PlayerPrefs, downloads); unset: a fresh folder per run.</summary>
		public const string DataVariable = "GAME_DATA";
		/// <summary>Set (e.g. 1) to keep the engine's Debug log on (GameSystem switches it off at boot).</summary>
		public const string LogVariable = "GAME_LOG";

		private readonly string server_url_;
		private readonly string persistent_path_;
		private GameServer.Server server_;
		private bool own_persistent_;
		private bool log_;

		/// <param name="server_url">A running server's base URL; null: GAME_SERVER, else a server started in-process.</param>
		/// <param name="persistent_path">The device storage folder; null: GAME_DATA, else a fresh temporary folder.</param>
		public GamePlayer(string server_url = null, string persistent_path = null)
		{
			server_url_ = server_url ?? Environment.GetEnvironmentVariable(ServerVariable);
			persistent_path_ = persistent_path ?? Environment.GetEnvironmentVariable(DataVariable);
		}

		/// <summary>The server the client talks to.</summary>
		public string ServerUrl { get; private set; }

		/// <summary>The in-process server, when this player started one.</summary>
		public GameServer.Server Server { get { return server_; } }

		/// <summary>The device storage folder of this run.</summary>
		public string PersistentPath { get; private set; }

		/// <summary>Set by the step "quit" or when the game quits itself.</summary>
		public bool IsQuit { get; private set; }

		/// <summary>What Start says (the server used).</summary>
		public string StartMessage { get { return "server " + ServerUrl; } }

		/// <summary>Starts the server if none is given, resets the engine, registers the scene table and loads "Init".</summary>
		public void Start()
		{
			IsQuit = false;
			string url = server_url_;
			if (string.IsNullOrEmpty(url))
			{
				server_ = new GameServer.Server();
				server_.Start(0);
				url = server_.BaseUrl;
			}
			if (!url.EndsWith("/")) url += "/";
			ServerUrl = url;
			WebClient.WebConfig.SERVER_PATH = url;

			EngineHost.Reset();
			string path = persistent_path_;
			if (string.IsNullOrEmpty(path))
			{
				path = Path.Combine(Path.GetTempPath(), "game-player-" + Guid.NewGuid().ToString("N"), "persistent");
				own_persistent_ = true;
			}
			Directory.CreateDirectory(path);
			PersistentPath = path;
			EngineHost.PersistentDataPath = path;
			EngineHost.JavaCallHandler = Device.AnswerJavaCall;

			string log = Environment.GetEnvironmentVariable(LogVariable);
			log_ = !string.IsNullOrEmpty(log) && log != "0";

			SceneTable.RegisterAll();
			EngineHost.AssetMade = SceneTable.CompleteAsset;
			EngineHost.BundleAssets = SceneTable.NameBundleAssets;
			EngineHost.LoadFirstScene("Init");
			KeepLog();
		}

		/// <summary>Destroys the game's objects and stops the in-process server; a fresh storage folder is removed.</summary>
		public void Stop()
		{
			EngineHost.Reset();
			if (server_ != null)
			{
				server_.Stop();
				server_ = null;
			}
			if (own_persistent_ && PersistentPath != null)
			{
				try { Directory.Delete(Path.GetDirectoryName(PersistentPath), true); }
				catch (IOException) { }
				catch (UnauthorizedAccessException) { }
				own_persistent_ = false;
			}
		}

		/// <summary>Runs one step and returns what it prints (may be empty).</summary>
		public string Run(string step)
		{
			if (step == null) return string.Empty;
			string line = step.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return string.Empty;
			string verb = line;
			string rest = string.Empty;
			int space = line.IndexOf(' ');
			if (space > 0)
			{
				verb = line.Substring(0, space);
				rest = line.Substring(space + 1).Trim();
			}
			switch (verb)
			{
				case "wait": return Wait(rest);
				case "tap": return Tap(rest);
				case "hold": return Hold(rest);
				case "text": return Text(step.TrimStart().Substring(Math.Min(step.TrimStart().Length, 5)));
				case "show": return Show();
				case "quit": IsQuit = true; return string.Empty;
				default: return "unknown step: " + line + " (steps: wait SECONDS, tap NAME, hold NAME SECONDS, text NAME VALUE, show, quit)";
			}
		}

		/// <summary>Runs the frames that cover the given game seconds.</summary>
		public string Wait(string seconds_text)
		{
			float seconds;
			if (!float.TryParse(seconds_text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
			{
				return "wait: not a number of seconds: " + seconds_text;
			}
			int frames = (int)Math.Ceiling(seconds / EngineHost.FrameStep - 1E-4);
			for (int i = 0; i < frames; i++)
			{
				EngineHost.Step(1);
				KeepLog();
				if (EngineHost.QuitRequested)
				{
					IsQuit = true;
					return "the game quit";
				}
			}
			return string.Empty;
		}

		/// <summary>The click a finger gives the active GameObject of that name (or path; NAME#N: the Nth of them); on a 3D
		/// object, the finger's touch (TouchObject).</summary>
		public string Tap(string name)
		{
			return Touch("tap", name, go => TouchObject(go) || UICamera.Tap(go));
		}

		/// <summary>A finger held on the object (NAME as tap names it) while the frames of SECONDS run, then lifted. The
		/// argument is "NAME SECONDS".</summary>
		public string Hold(string args)
		{
			int space = args.LastIndexOf(' ');
			if (space <= 0) return "hold: NAME SECONDS";
			string waited = string.Empty;
			string held = Touch("hold", args.Substring(0, space).Trim(), go => UICamera.Hold(go, () => waited = Wait(args.Substring(space + 1))));
			return held + waited;
		}

		/// <summary>A touch (UICamera.Tap or Hold) on the active GameObject of that name; verb names it in what it prints.</summary>
		private string Touch(string verb, string name, Func<GameObject, bool> touch)
		{
			if (name.Length == 0) return verb + ": which object?";
			// NAME#N: the Nth (from 1) active object of that name, in hierarchy order (list items share a name).
			int nth = 1;
			int hash = name.LastIndexOf('#');
			bool indexed = hash > 0 && int.TryParse(name.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out nth) && nth > 0;
			if (indexed) name = name.Substring(0, hash);
			else nth = 1;
			List<GameObject> found = FindActive(name);
			if (found.Count < nth) return verb + " " + name + ": no active object of that name" + (nth > 1 ? " (#" + nth + ")" : "");
			GameObject go = found[nth - 1];
			if (!touch(go)) return verb + " " + name + ": not touchable (" + PathOf(go.transform) + ")";
			KeepLog();
			return found.Count > 1 && !indexed ? verb + " " + name + ": " + found.Count + " objects of that name, tapped " + PathOf(go.transform) : string.Empty;
		}

		/// <summary>A finger on a 3D object (a collider outside the UI that the scene's main camera sees first at its
		/// centre, on the screen): it touches that point for a frame and lifts off the next (Input.touches), and the
		/// game's own touch code does the rest. False, and nothing done, for anything else.</summary>
		private static bool TouchObject(GameObject go)
		{
			Collider collider = go.GetComponent<Collider>();
			Camera camera = Camera.main;
			if (collider == null || !collider.enabled || camera == null || go.GetComponentInParent<UIRoot>() != null) return false;
			BoxCollider box = collider as BoxCollider;
			Vector3 point = camera.WorldToScreenPoint(go.transform.TransformPoint(box != null ? box.center : Vector3.zero));
			if (point.z <= 0f || point.x < 0f || point.y < 0f || point.x > Screen.width || point.y > Screen.height) return false;
			RaycastHit hit;
			if (!Physics.Raycast(camera.ScreenPointToRay(point), out hit) || hit.collider != collider) return false;
			Vector2 position = new Vector2(point.x, point.y);
			EngineHost.SetTouches(new Touch { position = position, phase = TouchPhase.Began });
			EngineHost.Step(1);
			EngineHost.SetTouches(new Touch { position = position, phase = TouchPhase.Ended });
			EngineHost.Step(1);
			EngineHost.SetTouches();
			return true;
		}

		/// <summary>Typed input: taps NAME when no keyboard is open (the field opens it), types VALUE and closes the
		/// keyboard as done (two frames run). The argument is "NAME VALUE" (VALUE may hold spaces or be empty).</summary>
		public string Text(string args)
		{
			args = args.TrimStart();
			string name = args;
			string value = string.Empty;
			int space = args.IndexOf(' ');
			if (space >= 0)
			{
				name = args.Substring(0, space);
				value = args.Substring(space + 1);
			}
			if (EngineHost.OpenKeyboard == null && name.Length > 0)
			{
				string tapped = Tap(name);
				if (tapped.Length > 0 && EngineHost.OpenKeyboard == null) return tapped;
				if (EngineHost.OpenKeyboard == null)
				{
					EngineHost.Step(1);
					KeepLog();
				}
			}
			TouchScreenKeyboard keyboard = EngineHost.OpenKeyboard;
			if (keyboard == null) return "text " + name + ": no keyboard opened";
			// Typing: the text changes while the keyboard is open (the game reads it frame by frame), then done;
			// a frame more lets the game take the finished input.
			keyboard.text = value;
			EngineHost.Step(1);
			KeepLog();
			EngineHost.SubmitKeyboard(keyboard.text);
			EngineHost.Step(1);
			KeepLog();
			return string.Empty;
		}

		/// <summary>The screen: the current scene and the path and text of each active UILabel and visible web view's
		/// page, in hierarchy order.</summary>
		public string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("scene ").Append(SceneManager.GetActiveScene().name);
			foreach (Transform root in Roots())
			{
				AppendLabels(root, sb);
			}
			return sb.ToString();
		}

		/// <summary>The texts of the active UILabels (for tests).</summary>
		public List<string> LabelTexts()
		{
			List<string> texts = new List<string>();
			foreach (Transform root in Roots())
			{
				foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
				{
					if (label.enabled && !string.IsNullOrEmpty(label.text) && Reachable(label.transform)) texts.Add(label.text);
				}
			}
			return texts;
		}

		/// <summary>The name of the active scene.</summary>
		public string SceneName { get { return SceneManager.GetActiveScene().name; } }

		private static void AppendLabels(Transform t, StringBuilder sb)
		{
			if (!t.gameObject.activeInHierarchy || !Reachable(t)) return;
			foreach (UILabel label in t.GetComponents<UILabel>())
			{
				if (label.enabled) AppendText(t, label.text, sb);
			}
			// A visible web view shows its page over the game.
			foreach (WebViewObject view in t.GetComponents<WebViewObject>())
			{
				if (view.is_visible) AppendText(t, view.text, sb);
			}
			for (int i = 0; i < t.childCount; i++)
			{
				AppendLabels(t.GetChild(i), sb);
			}
		}

		private static void AppendText(Transform t, string text, StringBuilder sb)
		{
			// An empty text shows nothing on the screen.
			if (string.IsNullOrEmpty(text)) return;
			sb.Append('\n').Append(PathOf(t)).Append(": ").Append(text.Replace("\r", "").Replace("\n", "\\n"));
		}

		/// <summary>The active root objects, in the order they were made.</summary>
		private static List<Transform> Roots()
		{
			List<Transform> roots = new List<Transform>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (t.parent == null && t.gameObject.activeInHierarchy) roots.Add(t);
			}
			return roots;
		}

		/// <summary>Active objects whose name, or path ending, is the given one, in hierarchy order.</summary>
		private static List<GameObject> FindActive(string name)
		{
			List<GameObject> found = new List<GameObject>();
			bool path = name.IndexOf('/') >= 0;
			string suffix = "/" + name.TrimStart('/');
			foreach (Transform root in Roots())
			{
				foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
				{
					if (!t.gameObject.activeInHierarchy || !Reachable(t)) continue;
					if (!path)
					{
						if (t.name == name) found.Add(t.gameObject);
						continue;
					}
					string full = PathOf(t);
					if (full == name.TrimStart('/') || ("/" + full).EndsWith(suffix)) found.Add(t.gameObject);
				}
			}
			return found;
		}

		/// <summary>False under a popup that has closed to scale 0 (PopupBase): nothing of it shows and no finger reaches it.</summary>
		private static bool Reachable(Transform t)
		{
			for (Transform p = t; p != null; p = p.parent)
			{
				if (p.GetComponent<PopupBase>() != null && (p.localScale.x == 0f || p.localScale.y == 0f)) return false;
			}
			return true;
		}

		private static string PathOf(Transform t)
		{
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
			return path;
		}

		/// <summary>GameSystem switches the Debug log off at boot; GAME_LOG keeps it on for debugging.</summary>
		private void KeepLog()
		{
			if (log_) Debug.unityLogger.logEnabled = true;
		}
	}
}
