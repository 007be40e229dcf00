/*
 * A list entry for one user: weapon and costume icons, name, rank, last login and up to three
 * action buttons. Icons are instantiated once in Awake. InitializeInstance sets the parent scroll
 * view and the buttons, and UpdateInformation fills the user fields and the plate id. Each button
 * tap calls its callback with that id, and pool spawn and despawn reset the id and the first two
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlate : MonoBehaviour
{
	[SerializeField]
	protected MenuEquipIcon	weapon_icon_original_;
	/// <summary>
	/// Clones of the serialized icon originals, made in Awake and refilled by UpdateInformation.
	/// </summary>
	protected MenuEquipIcon	weapon_icon_instance_;
	[SerializeField]
	protected Transform		weapon_icon_parent_;
	[SerializeField]
	protected MenuEquipIcon	costume_icon_original_;
	protected MenuEquipIcon	costume_icon_instance_;
	[SerializeField]
	protected Transform		costume_icon_parent_;
	[SerializeField]
	protected UILabel user_name_label_;
	[SerializeField]
	protected LocalizeUILabel rank_localizer_;
	[SerializeField]
	protected UILabel last_login_label_;

	[SerializeField]
	protected List< MenuDragScrollView> drag_scroll_view_list_;
	protected Action< int>	callback_button_1_;
	protected Action< int>	callback_button_2_;
	protected Action< int>	callback_button_3_;

	[SerializeField]
	protected GameObject button_1;
	[SerializeField]
	protected GameObject button_2;
	[SerializeField]
	protected GameObject button_3;
	[SerializeField]
	protected LocalizeUILabel localize_label_1_;
	[SerializeField]
	protected LocalizeUILabel localize_label_2_;
	[SerializeField]
	protected LocalizeUILabel localize_label_3_;

	/// <summary>
	/// -1 marks a plate with no user data yet; UpdateInformation sets the real index.
	/// </summary>
	protected int plate_id = -1;
	protected void Awake()
    {
		weapon_icon_instance_ = InstantiateWrapper( weapon_icon_original_, weapon_icon_parent_);
		costume_icon_instance_ = InstantiateWrapper( costume_icon_original_, costume_icon_parent_);
    }

    /*̴  instantiate wrapper  ̴*/
    protected T InstantiateWrapper< T>( T obj, Transform parent) where T : Component
    {
        // Instantiate copies the original; the clone is then parented and placed at the parent's
        // origin with unit scale.
        var ins = Instantiate( obj);
        var tra = ins.transform;
        // Setting parent directly keeps the world position, which the next two lines then reset in
        // local terms.
        tra.parent = parent;
        tra.localPosition = Vector3.zero;
        tra.localScale = Vector3.one;

        // Raises every widget depth in the clone by 20, so a depth of 3 becomes 23; in NGUI that
        // moves the widget later in draw order.
        foreach ( var widget in ins.GetComponentsInChildren<UIWidget>())
            widget.depth += 20;
        return ins;
    }

    /*̴  instantiate initializer  ̴*/
    private void InitParam()
    {
        // Clears state on pool spawn and despawn so a reused plate starts with no id; only the
        // first two callbacks are cleared here.
        plate_id = -1;
        callback_button_1_ = null;
        callback_button_2_ = null;
    }

    private void OnSpawned()
    {
        InitParam();
    }
    
    private void OnDespawned()
    {
        InitParam();
    }

    /*̴  public interface  ̴*/
    public void InitializeInstance( UIScrollView parent_scroll, Action<int> on_tap_button1,
        Action<int> on_tap_button2, Action<int> on_tap_button3,
        string text_key_button_1, string text_key_button_2, string text_key_button_3)
    {
        //親のスクロールビューを登録
        if(parent_scroll != null && !drag_scroll_view_list_.IsNullOrEmpty()) {
            // Points each drag handler at the list's scroll view; skipped when either the scroll
            // view or the handler list is missing.
            foreach( var drag_scroll in drag_scroll_view_list_) {
                drag_scroll.scrollView = parent_scroll;
            }
        }

        // 引数に null を渡すと非表示になるのでここで改めて表示非表示を制御
        if(button_1 != null) {
            // A null callback hides its button, so passing null for an action removes that action
            // from the plate.
            callback_button_1_ = on_tap_button1;
            localize_label_1_.Key = text_key_button_1;
            button_1.SetActive( on_tap_button1 != null);// Sprite設定時にもう一回ONされるので, explicit に書く必要あるよ.
        }
        if(button_2 != null) {
            callback_button_2_ = on_tap_button2;
            localize_label_2_.Key = text_key_button_2;
            button_2.SetActive( on_tap_button2 != null);// Sprite設定時にもう一回ONされるので, explicit に書く必要あるよ.
        }
        if(button_3 != null) {
            callback_button_3_ = on_tap_button3;
            // Button 3's label is optional, unlike the other two.
            if ( localize_label_3_ != null) {
                localize_label_3_.Key = text_key_button_3;
            }
            button_3.SetActive( on_tap_button3 != null);// Sprite設定時にもう一回ONされるので, explicit に書く必要あるよ.
        }
    }

    /// <summary>
    /// The icons use the weapon and costume id, level and rarity; the plate id passed here is what
    /// button taps report.
    /// </summary>
    public virtual void UpdateInformation( FollowAPI.FollowCommonData data, int plate_id)
    {
        //装備の情報設定
        weapon_icon_instance_.InitIcon( data.weapon_item_id, data.weapon_level, data.weapon_rarity);
        costume_icon_instance_.InitIcon( data.costume_item_id, data.costume_level, data.costume_rarity);

        //本来なら文字列以外は、 親クラスでやるべき
        this.plate_id = plate_id;
        user_name_label_.text = data.name;
        // A level of 12 shows as "RANK 12".
        rank_localizer_.SetText( "RANK " + data.level.ToString());
        // last_login is converted as Unix time in the "before" pattern.
        last_login_label_.text = Utility.ConvertUnixTimeToTime( data.last_login, Utility.TextPattern.Before);
    }

    /*̴  button tap action  ̴*/
    private void PushButton1()
    {
        // Sends this plate's id, which is -1 if UpdateInformation hasn't run since the last reset.
        callback_button_1_( plate_id);
    }
    
    private void PushButton2()
    {
        callback_button_2_( plate_id);
    }
    
    private void PushButton3()
    {
        callback_button_3_( plate_id);
    }
}
