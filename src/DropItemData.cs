/*
 * Fills one row of an enemy drop list with the enemy's name and icon and, when wanted, its first
 * drop item. Both SetData overloads build the name text key from the enemy's parameters. They
 * spawn the enemy and item icons from the pool on first use and reuse them after that. They also
 * remember the enemy and the item master id, which OpenEnemyInformation and OpenItemInformation
 * pass to the push callbacks when those are set.
 */
using UnityEngine;
using WebClient.Struct;

public class DropItemData : MonoBehaviour
{
    public System.Action<DictionaryEnemyInfo, int> push_enemy_icon;
    public System.Action<int> push_item_icon;

    [SerializeField]
    Transform      common_icon_;
    [SerializeField]
    UILabel        enemy_name_;
    [SerializeField]
    GameObject     item_back_;
    [SerializeField]
    Transform      drop_parent;

    [SerializeField]
    GameObject symbol_obj_;
    [SerializeField]
    AssetBundleSprite symbol_sprite_;

    /// <summary>
    /// Set only when an item icon is shown; otherwise it keeps its previous value.
    /// </summary>
    private int item_master_id_;

    Transform         enemy_icon_trans_;
    MenuCommonIcon    enemy_icon_;
    Transform         item_icon_trans_;
    MenuCommonIcon    item_icon_;
    DictionaryEnemyInfo enemy_data_;

    public void SetData(DictionaryEnemyInfo info,bool need_item=true)
    {
        DictionaryDataSystem dictionary_data = GameSystem.instance.data_system.dictionary_data_system;
        string name_key = string.Empty;
        int character_id = 0;
        string icon_id = "0";

        //ドロップ情報はあるが、首輪ではない && 敵データのみ
        if (info.drop_item_list.Count != 0)
        {
            // The first digit of the first drop item id decides how the drop is shown; e.g.
            // 4012345 gives "4", which shows the emblem symbol below instead of an item icon.
            icon_id = info.drop_item_list[0].ToString().Substring(0, 1);	
        }

        enemy_data_ = info;
        var param = dictionary_data.GetEnemyParam(info.enemy_id);

        //敵データにキャラクターアバターが存在する
        if(param.CheckHumanModel)
        {
            // Human-model enemies use the avatar's character id mod 100, e.g. 1023 gives
            // "character_name_23".
            var avatar = dictionary_data.GetEnemyAvatar(param.OriginalCharacterID);
            name_key = "character_name_" + (avatar.character_id % 100).ToString("D2");
        }
        else
        {
            // Other enemies take digits five to seven of the original character id, e.g. 1234567
            // gives "enemy_name_567", so the id needs at least seven digits.
            character_id = param.OriginalCharacterID;
            name_key = string.Format("enemy_name_{0:D3}", character_id.ToString().Substring(4, 3));
        }

        enemy_name_.text = GameSystem.instance.text_manager.GetTextData(name_key).text;

        // Spawned once from the "Menu" pool and reused on later calls, placed 165 units to the
        // left within this row.
        if (enemy_icon_trans_ == null)
        {
            enemy_icon_trans_ = GameSystem.instance.pool_system.Spawn("Menu", common_icon_);
            enemy_icon_trans_.parent = transform;
            enemy_icon_trans_.localPosition = new Vector3(-165f, 0, 0);
            enemy_icon_trans_.localScale = Vector3.one;
            enemy_icon_ = enemy_icon_trans_.GetComponent<MenuCommonIcon>();
            enemy_icon_.SetBoxCollider(false);
        }

        enemy_icon_.SetIcon(info.enemy_id);

        //報酬が欲しくない場合は報酬項目のオブジェクトを不活性
        if (!need_item)
        {
            // Returns early, leaving any item icon and item_master_id_ as they were.
            item_back_.SetActive(false);
            return;
        }

        //報酬OFF
        if(info.drop_item_list.Count <= 0)
        {
            item_back_.SetActive(false);
            return;
        }

        item_back_.SetActive(true);

        // Non-emblem drops use one pooled item icon under drop_parent and record the item id for
        // OpenItemInformation.
        if(int.Parse(icon_id) != 4)
        {
            symbol_obj_.SetActive(false);
            if (item_icon_trans_ == null)
            {
                item_icon_trans_ = GameSystem.instance.pool_system.Spawn("Menu", common_icon_);
                item_icon_trans_.parent = drop_parent;
                item_icon_trans_.localPosition = Vector3.zero;
                item_icon_trans_.localScale = Vector3.one;
                item_icon_ = item_icon_trans_.GetComponent<MenuCommonIcon>();
                item_icon_.SetBoxCollider(false);
            }

            item_icon_.SetIcon(info.drop_item_list[0]);
            item_master_id_ = info.drop_item_list[0];
        }
        else
        {
            // Emblem drops show a fixed symbol texture and leave item_master_id_ unchanged.
            symbol_obj_.SetActive(true);
            symbol_sprite_.LoadTexture("AssetBundle/Icon/", "symbolicon", "emblem_icon_0000");
        }
        return;
    }

    public void SetData(EnemyInfo info, bool need_item = true)
    {
        DictionaryDataSystem dictionary_data = GameSystem.instance.data_system.dictionary_data_system;
        string name_key = string.Empty;
        int character_id = 0;

        // Copies only the id, the boss flag and the drop list into enemy_data_, which
        // OpenEnemyInformation passes on later.
        enemy_data_.enemy_id = info.enemy_id;
        enemy_data_.is_boss = info.is_boss;
        enemy_data_.drop_item_list = info.drop_item_list;

        //モデルデータからキャラクターIDを取得（敵情報は、現在所持ユーザー情報の為種類情報がない）
        character_id = dictionary_data.GetEnemyParam(info.enemy_id).OriginalCharacterID;
        // Unlike the other overload, no human-model check is made here; the key uses digits five
        // to seven of the original character id.
        name_key = string.Format("enemy_name_{0:D3}", character_id.ToString().Substring(4, 3));
        enemy_name_.text = GameSystem.instance.text_manager.GetTextData(name_key).text;

        if (enemy_icon_trans_ == null)
        {
            enemy_icon_trans_ = GameSystem.instance.pool_system.Spawn("Menu", common_icon_);
            enemy_icon_trans_.parent = transform;
            enemy_icon_trans_.localPosition = new Vector3(-165f, 0, 0);
            enemy_icon_trans_.localScale = Vector3.one;
            enemy_icon_ = enemy_icon_trans_.GetComponent<MenuCommonIcon>();
        }

        enemy_icon_.SetIcon(info.enemy_id);

        //報酬が欲しくない場合は報酬項目のオブジェクトを不活性
        if (!need_item)
        {
            item_back_.SetActive(false);
            return;
        }

        //報酬があるかどうか
        if (info.drop_item_list.Count > 0)
        {
            // Any drop item gets the pooled item icon here; this overload makes no emblem check.
            if (item_icon_trans_ == null)
            {
                item_icon_trans_ = GameSystem.instance.pool_system.Spawn("Menu", common_icon_);
                item_icon_trans_.parent = drop_parent;
                item_icon_trans_.localPosition = Vector3.zero;
                item_icon_trans_.localScale = Vector3.one;
                item_icon_ = item_icon_trans_.GetComponent<MenuCommonIcon>();
            }

            item_icon_.SetIcon(info.drop_item_list[0]);
            item_master_id_ = info.drop_item_list[0];
        }
        else
        {
            item_back_.SetActive(false);
        }
    }

    public void OpenItemInformation()
    {
        // Does nothing when no listener is set.
        if(push_item_icon != null)
        {
            push_item_icon(item_master_id_);
        }
    }

    public void OpenEnemyInformation()
    {
        if(push_enemy_icon != null)
        {
            push_enemy_icon(enemy_data_, 1);
        }
    }
}
