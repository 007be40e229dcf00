using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// アドベンチャーコントローラ. Plays a story scene: load reads its event script into commands
/// (command_data), play runs them one after another on the message window, the background, the
/// sound; is_end turns true when they are done (or end is called, or the message window's skip
/// button is pushed).
///
/// An event script is text, one command a line ("#" starts a comment):
///   msg NAME TEXT   a message; NAME "-" shows no name plate; "\n" in TEXT breaks the line
///   bg NAME         the background
///   bgm NAME        the background music (bgm/NAME); stopbgm stops it
///   se NAME, voice NAME
///   wait SECONDS
///   end             ends the scene here
/// Any other line is a message without a name.
/// </summary>
public class AdventureCtrl : MonoBehaviour
{
	MessageCtrl message_ctrl_;
	BgCtrl bg_ctrl_;
	FigureCtrl figure_ctrl_;
	FlashEffect flash_effect_;
	CameraViewport camera_viewport_;
	GameObject camera_main_;
	GameObject camera_sub_;
	GameObject UITop_;
	GameObject UITopRight_;
	GameObject UITopLeft_;

	readonly AdventureLuaCommandData command_data_ = new AdventureLuaCommandData();
	int adventure_no_ = 0;
	string file_name_ = string.Empty;
	bool is_load_ = false;
	bool is_play_ = false;
	bool is_end_ = false;
	bool is_message_open_ = false;
	Coroutine play_coroutine_ = null;

	public MessageCtrl message_ctrl { get { return message_ctrl_; } set { message_ctrl_ = value; } }
	public BgCtrl bg_ctrl { get { return bg_ctrl_; } set { bg_ctrl_ = value; } }
	public FigureCtrl figure_ctrl { get { return figure_ctrl_; } set { figure_ctrl_ = value; } }
	public FlashEffect flash_effect { get { return flash_effect_; } set { flash_effect_ = value; } }
	public CameraViewport camera_viewport { get { return camera_viewport_; } set { camera_viewport_ = value; } }
	public GameObject camera_main { get { return camera_main_; } set { camera_main_ = value; } }
	public GameObject camera_sub { get { return camera_sub_; } set { camera_sub_ = value; } }
	public GameObject UITop { get { return UITop_; } set { UITop_ = value; } }
	public GameObject UITopRight { get { return UITopRight_; } set { UITopRight_ = value; } }
	public GameObject UITopLeft { get { return UITopLeft_; } set { UITopLeft_ = value; } }

	/// <summary>The commands waiting to be played.</summary>
	public AdventureLuaCommandData command_data { get { return command_data_; } }

	/// <summary>Number of the scene loaded (the first argument of load).</summary>
	public int adventure_no { get { return adventure_no_; } }
	/// <summary>Name of the script loaded.</summary>
	public string file_name { get { return file_name_; } }
	/// <summary>True once the script is read (also when it was missing: the scene is then empty).</summary>
	public bool is_load { get { return is_load_; } }
	/// <summary>True while the scene plays.</summary>
	public bool is_play { get { return is_play_; } }
	/// <summary>True once the scene has played to its end or was ended.</summary>
	public bool is_end { get { return is_end_; } }

	//--------------------------------------------------------------------------
	// Load and play
	//--------------------------------------------------------------------------

	/// <summary>Reads the event script in_path + in_file as scene number in_no.</summary>
	public void load(int in_no, string in_path, string in_file)
	{
		adventure_no_ = in_no;
		file_name_ = in_file;
		is_load_ = false;
		is_end_ = false;
		command_data_.Clear();
		StartCoroutine(LoadCoroutine(in_path, in_file));
	}

	IEnumerator LoadCoroutine(string in_path, string in_file)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = in_path,
			name = in_file,
			is_platform = false,
			callback = d => Parse(d.text, command_data_),
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
		if (!data.is_load)
		{
			Debug.LogWarning("AdventureCtrl: no event script " + in_path + in_file);
		}
		is_load_ = true;
	}

	/// <summary>Plays the commands waiting; is_end turns true when they are done.</summary>
	public void play(int in_no)
	{
		adventure_no_ = in_no;
		if (play_coroutine_ != null)
		{
			StopCoroutine(play_coroutine_);
		}
		is_end_ = false;
		is_play_ = true;
		play_coroutine_ = StartCoroutine(PlayCoroutine());
	}

	/// <summary>Plays the commands waiting and returns once they are done (yield it in a coroutine).</summary>
	public IEnumerator playWait(int in_no)
	{
		play(in_no);
		yield return null;
		while (!is_end_)
		{
			yield return null;
		}
	}

	/// <summary>Ends the scene: stops what plays, closes the message window, drops the commands left.</summary>
	public void end(int in_no)
	{
		if (play_coroutine_ != null)
		{
			StopCoroutine(play_coroutine_);
			play_coroutine_ = null;
		}
		command_data_.Clear();
		GameSystem.instance.sound_ctrl.StopVoice();
		StartCoroutine(EndCoroutine());
	}

	/// <summary>Readies the message window for the scene: initialised, with its skip and log buttons.</summary>
	public void initUI()
	{
		if (message_ctrl_ == null)
		{
			return;
		}
		if (!message_ctrl_.is_init)
		{
			message_ctrl_.init(0, "UIMain", 1, true);
		}
		message_ctrl_.message_button_skip.gameObject.SetActive(true);
		message_ctrl_.message_button_log.gameObject.SetActive(true);
	}

	IEnumerator PlayCoroutine()
	{
		while (true)
		{
			// The skip button runs the scene to its end.
			if (is_skip)
			{
				message_ctrl_.is_skip = false;
				command_data_.Clear();
				break;
			}
			AdventureLuaCommandData.Command command = command_data_.Dequeue();
			if (command == null || command.kind == AdventureLuaCommandData.Kind.End)
			{
				break;
			}
			yield return StartCoroutine(Execute(command));
		}
		yield return StartCoroutine(CloseMessage());
		play_coroutine_ = null;
		is_play_ = false;
		is_end_ = true;
	}

	IEnumerator EndCoroutine()
	{
		yield return StartCoroutine(CloseMessage());
		is_play_ = false;
		is_end_ = true;
	}

	/// <summary>Carries out one command, returning when it is done.</summary>
	IEnumerator Execute(AdventureLuaCommandData.Command in_command)
	{
		SoundCtrl sound_ctrl = GameSystem.instance.sound_ctrl;
		switch (in_command.kind)
		{
		case AdventureLuaCommandData.Kind.Message:
			yield return StartCoroutine(ShowMessage(in_command.name, in_command.text));
			break;
		case AdventureLuaCommandData.Kind.Background:
			if (bg_ctrl_ != null)
			{
				bg_ctrl_.SetBg(in_command.name);
				while (!bg_ctrl_.is_load)
				{
					yield return null;
				}
			}
			break;
		case AdventureLuaCommandData.Kind.Bgm:
			sound_ctrl.FadeBGMIn("bgm", "bgm/", in_command.name, true, 15.0f);
			break;
		case AdventureLuaCommandData.Kind.StopBgm:
			sound_ctrl.StopBGM();
			break;
		case AdventureLuaCommandData.Kind.Se:
			sound_ctrl.PlaySE(in_command.name);
			break;
		case AdventureLuaCommandData.Kind.Voice:
			sound_ctrl.PlayVoice(in_command.name);
			break;
		case AdventureLuaCommandData.Kind.Wait:
			for (float time = 0.0f; time < in_command.time && !is_skip; time += Time.deltaTime)
			{
				yield return null;
			}
			break;
		}
	}

	/// <summary>Shows a message and waits until the player has read it.</summary>
	IEnumerator ShowMessage(string in_name, string in_text)
	{
		if (message_ctrl_ == null || message_ctrl_.message_obj == null)
		{
			Debug.Log("AdventureCtrl: " + in_name + ": " + in_text);
			yield break;
		}
		MessageObj message_obj = message_ctrl_.message_obj;
		message_obj.setMessage(in_text);
		while (!message_obj.open())
		{
			yield return null;
		}
		is_message_open_ = true;
		message_obj.setNamePlate(in_name, 0);
		message_obj.play(null);
		while (message_obj.is_play && !is_skip)
		{
			yield return null;
		}
	}

	bool is_skip { get { return message_ctrl_ != null && message_ctrl_.is_skip; } }

	IEnumerator CloseMessage()
	{
		if (!is_message_open_ || message_ctrl_ == null || message_ctrl_.message_obj == null)
		{
			yield break;
		}
		while (!message_ctrl_.message_obj.close())
		{
			yield return null;
		}
		is_message_open_ = false;
	}

	//--------------------------------------------------------------------------
	// Event script
	//--------------------------------------------------------------------------

	/// <summary>Reads an event script into commands (see the class comment for the lines).</summary>
	public static void Parse(string in_text, AdventureLuaCommandData out_data)
	{
		if (string.IsNullOrEmpty(in_text))
		{
			return;
		}
		foreach (string raw in in_text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			int space = line.IndexOfAny(new char[] { ' ', '\t' });
			string word = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
			string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			switch (word)
			{
			case "msg":
				{
					int name_end = rest.IndexOfAny(new char[] { ' ', '\t' });
					string name = name_end < 0 ? rest : rest.Substring(0, name_end);
					string text = name_end < 0 ? string.Empty : rest.Substring(name_end + 1).Trim();
					out_data.Add(AdventureLuaCommandData.Kind.Message, name == "-" ? string.Empty : name, text.Replace("\\n", "\n"));
				}
				break;
			case "bg":
				out_data.Add(AdventureLuaCommandData.Kind.Background, rest);
				break;
			case "bgm":
				out_data.Add(AdventureLuaCommandData.Kind.Bgm, rest);
				break;
			case "stopbgm":
				out_data.Add(AdventureLuaCommandData.Kind.StopBgm);
				break;
			case "se":
				out_data.Add(AdventureLuaCommandData.Kind.Se, rest);
				break;
			case "voice":
				out_data.Add(AdventureLuaCommandData.Kind.Voice, rest);
				break;
			case "wait":
				{
					float time;
					float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out time);
					out_data.Add(AdventureLuaCommandData.Kind.Wait, string.Empty, string.Empty, time);
				}
				break;
			case "end":
				out_data.Add(AdventureLuaCommandData.Kind.End);
				break;
			default:
				out_data.Add(AdventureLuaCommandData.Kind.Message, string.Empty, line.Replace("\\n", "\n"));
				break;
			}
		}
	}
}
