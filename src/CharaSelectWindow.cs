/*
 * Holds 28 selection units and two arrow callbacks. The owner registers the left and right
 * handlers, and the push methods forward button presses to them. SetCallBack hands one handler to
 * every unit in the list. ExecuteInEditMode makes the lifecycle methods run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode] 
public class CharaSelectWindow : MonoBehaviour
{
    public PiyoLeftCallBack call_back_left_;
    public PiyoRightCallBack call_back_right_;
    [SerializeField]
    public MenuSelectUnit[] board_coordinate_list_ = new MenuSelectUnit[28] ;
    public Vector2 scale_ = new Vector2();

    public void SetCallBackLeft(PiyoLeftCallBack call_back)
    {
        call_back_left_ = call_back;
    }
    public void SetCallBackRight(PiyoRightCallBack call_back)
    {
        call_back_right_ = call_back;
    }

    public void PushRightButton()
    {
        // Throws if no right-arrow callback has been set.
        call_back_right_();
    }

    public void PushLeftButton()
    {
        call_back_left_();
    }

	// Use this for initialization
	void Start ()
    {
    }

    public void SetCallBack( SelectUnitCallBack func ) {
        foreach(MenuSelectUnit u in board_coordinate_list_)
        {
            u.SetCallBack(func);
        }
    }
}
