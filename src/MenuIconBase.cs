/*
 * Base for menu icons that adds layered depth control, a collider toggle and no-op hooks for
 * subclasses to override. Awake records each listed widget's depth and caches the data system. The
 * depth property then offsets every recorded widget from that baseline. ReloadIcon replays
 * InitIcon with the stored equip param.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuIconBase : MenuCommonIcon {
    protected int depth_;
    [SerializeField]
    protected List<UIWidget> widgets_;
    /// <summary>
    /// Filled in Awake, so depth can only be set after Awake has run.
    /// </summary>
    protected Dictionary<UIWidget, int> original_depthes_ = null;

    public int depth
    {
        get
        {
            return depth_;
        }
        set
        {
            // Offsets apply to the recorded originals and do not accumulate: a widget recorded at
            // 5 becomes 15 for depth 10, then 8 for depth 3.
            foreach( var pair in original_depthes_ )
            {
                pair.Key.depth = pair.Value + value;
            }
            depth_ = value;
        }
    }

	protected DataSystem data_system_ = null;
	[SerializeField]
	protected BoxCollider collider_;

	public virtual void InitIcon( UserEquipParam data )
	{
        equip_data_ = data;
    }

    public void SetBoxColliderEnabled(bool enabled)
    {
        if (collider_ != null)
        {
            collider_.enabled = enabled;
        }

	}

    public override void SetButtonState(ButtonState button_state)
    {
        base.SetButtonState(button_state);
        var button = GetComponent<Common.UI.Button>();
        if (button != null)
        {
            button.state = button_state;
        }
        // Read without a null check, so a MenuDragScrollView is expected on the same object.
        var scrollView = GetComponent<MenuDragScrollView>();
        scrollView.state_ = button_state;
    }

    public void ReloadIcon()
    {
        // Goes through the virtual InitIcon, so a subclass redraws from the param it stored.
        InitIcon(equip_data_);
    }

	public virtual void InitIcon( int id, int chara_id = 0 )
	{/*dummy				*/}
	public virtual void SetEquip()
	{/*Equipdummy				*/}
	public virtual void SetOKIcon()
	{/*Equipdummy				*/}
	public virtual void SetNewIcon()
	{/*Equipdummy				*/}
    public virtual void SetIconTextType(SortType type)
    {
    }

    protected virtual void Awake()
    {
        original_depthes_ = new Dictionary<UIWidget, int>();
        foreach (var widget in widgets_)
        {
            // Dictionary.Add throws if the same widget is listed twice.
            original_depthes_.Add(widget, widget.depth);
        }

        data_system_ = GameSystem.instance.data_system;
    }
}
