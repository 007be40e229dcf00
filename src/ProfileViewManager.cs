/*
 * When the view starts, points each localized profile label at a text key built from the selected
 * member's master_id.
 */
using WebClient;
using WebClient.API.character;
using UnityEngine;

public class ProfileViewManager : MonoBehaviour
{
    //データ反映用
    public UILabel Name, BirthDay, Constellation, BloodType, Height, Hobby, Like,Hate, CV, SelfIntro;
    //ローカライズ用
    [Space(10)]
    public LocalizeUILabel Name_L, BirthDay_L, Constellation_L, BloodType_L, Height_L, Hobby_L, Like_L,Hate_L, CV_L, SelfIntro_L;
    //ローカライズ用ラベルとデータ反映ラベルの結合用
    [Space(10)]
    public LocalizeUILabel BirthDay_HL, Constellation_HL, BloodType_HL, Height_HL, Hobby_HL, Like_HL, Hate_HL, CV_HL, SelfIntro_HL;
    void Start ()
    {
        SetProfile();
    }
    void SetProfile()
    {
        string master_id = GameSystem.instance.data_system.menu_system.SelectedMemberData.master_id.ToString();
        // The full-name key uses only the last two digits of master_id, while the other keys use
        // the whole id. A master_id of 1012 gives "character_full_name_12" and "hobby_1012".
        // master_id needs at least two digits or Substring throws.
        string id = master_id.Substring(master_id.Length - 2, 2);


        //名前全
        Name_L.Key = "character_full_name_" + id;
        //誕生日.
        BirthDay_L.Key = "birthday_" + master_id;
        //趣味
        Hobby_L.Key = "hobby_" + master_id;
        //星座
        Constellation_L.Key = "constellation_" + master_id;
        //好きなもの
        Like_L.Key = "like_" + master_id;
        //嫌なもの
        Hate_L.Key = "hate_" + master_id;
        //血液型
        BloodType_L.Key = "bloodtype_" + master_id;
        //身長
        Height_L.Key = "height_" + master_id;
        //声優
        CV_L.Key = "cv_" + master_id;
        //自己紹介.
        SelfIntro_L.Key = "selfintro_" + master_id;
    }
}
