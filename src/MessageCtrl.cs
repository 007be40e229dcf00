using UnityEngine;

/// <summary>
/// The message layer of a story scene: the message window (message_obj), its skip and log
/// buttons, the scene's menu button (menu_button) and the anchors the adventure puts things
/// under. init places the layer under the named UI root at a panel depth.
/// </summary>
public class MessageCtrl : MonoBehaviour
{
	[SerializeField]
	private MessageObj message_obj_;

	[SerializeField]
	private QuestMenu menu_button_;

	[SerializeField]
	private Common.UI.ButtonObj message_button_skip_;

	[SerializeField]
	private Common.UI.ButtonObj message_button_log_;

	[SerializeField]
	private UIPanel panel_;

	public GameObject UITop;
	public GameObject UITopRight;
	public GameObject UITopLeft;
	public GameObject UICenter;
	public GameObject UIBottom;
	public GameObject UIBottomCenter;

	public FigureCtrl figure_ctrl;

	private bool is_init_ = false;
	private int message_no_ = 0;
	private bool is_skip_ = false;

	public MessageObj message_obj { get { return message_obj_; } }
	public QuestMenu menu_button { get { return menu_button_; } }
	public Common.UI.ButtonObj message_button_skip { get { return message_button_skip_; } }
	public Common.UI.ButtonObj message_button_log { get { return message_button_log_; } }

	public bool is_init { get { return is_init_; } }
	public int message_no { get { return message_no_; } }

	/// <summary>
	/// Set by the skip button: the scene should run to its end without waiting.
	/// </summary>
	public bool is_skip
	{
		get { return is_skip_; }
		set { is_skip_ = value; }
	}

	void Awake()
	{
		if (message_button_skip_ != null) message_button_skip_.SetDefaultMessage(gameObject, "PushSkip");
	}

	/// <summary>
	/// Places the layer under the UI root named ui_root (when there is one) at depth, for
	/// message window message_no; the menu button stays shown (the quest's field: give the quest
	/// up), unless hide_menu.
	/// </summary>
	public void init(int message_no, string ui_root, int depth, bool hide_menu = false)
	{
		message_no_ = message_no;
		if (!string.IsNullOrEmpty(ui_root))
		{
			GameObject root = GameObject.Find(ui_root);
			if (root != null && root.transform != transform.parent)
			{
				transform.SetParent(root.transform, false);
			}
		}
		if (panel_ != null) panel_.depth = depth;
		if (hide_menu) UIclose();
		else UIopen(QuestMenu.ScenType.QUEST);
		is_skip_ = false;
		is_init_ = true;
	}

	/// <summary>
	/// Closes message window message_no.
	/// </summary>
	public void close(int message_no = 0)
	{
		if (message_obj_ != null) message_obj_.close();
	}

	/// <summary>
	/// Shows the scene's menu button.
	/// </summary>
	public void UIopen(QuestMenu.ScenType scen_type)
	{
		if (menu_button_ == null) return;
		menu_button_.gameObject.SetActive(true);
		menu_button_.Open(scen_type);
	}

	/// <summary>
	/// Hides the scene's menu button.
	/// </summary>
	public void UIclose()
	{
		if (menu_button_ == null) return;
		menu_button_.Close();
		menu_button_.gameObject.SetActive(false);
	}

	public void PushSkip()
	{
		is_skip_ = true;
		if (message_obj_ != null) message_obj_.PushMessage();
	}
}
