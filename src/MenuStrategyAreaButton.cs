/*
 * One floor marker in the strategy menu's area strip. MenuStrategy spawns it and calls these
 * setters to show its number, highlight the current floor and reveal a box.
 */
using UnityEngine;

public class MenuStrategyAreaButton : MonoBehaviour
{
    [SerializeField]
    UISprite    area_sprite_;       // エリアボタン.
    [SerializeField]
    GameObject  human_object_;        // 人間オブジェクト.
    [SerializeField]
    GameObject  box_object_;        // 宝箱オブジェクト.
    [SerializeField]
    UILabel     floor_label_;       // フロアラベル.

    public void SetFloorLabel(int floor_number)
    {
        // D2 pads to two digits, so 3 shows as "03".
        floor_label_.text = string.Format("{0:D2}", floor_number);
    }

    public void SetNowArea()
    {
        area_sprite_.spriteName = "speedrun_tactics_stage_floor_02";
        human_object_.SetActive(true);
    }

    public void SetBox()
    {
        box_object_.SetActive(true);
    }
}
