/*
 * Shows a hit label and hit count beside up to four targets of a multi-hit attack. Start builds
 * four slots, each a parent object under adjustTransform holding a hit label and a number label,
 * all hidden. SetHitSprite fills a free slot, replays every slot's labels and then moves each slot
 * that has a target to a screen offset from that target. HitSpritelabelEnd hides all labels.
 */
using UnityEngine;

using Battle.UI;


public class HitSpriteManager : BattleDamageBase
{
	[SerializeField]
	private BattlUIActionLabel hit_sprite_label_prefab_; 

    [SerializeField]
    private BattlUIActionLabel hit_num_sprite_label_prefab_;
    
    [SerializeField]
	protected Transform adjustTransform;//　戦闘の3D座標系⇔(Battle3dUIScript)2D画像

	[SerializeField]
	private DamageNumberColor color_pallet;

    /// <summary>ヒットラベル</summary>
    private BattlUIActionLabel[] hit_label_ = new BattlUIActionLabel[4];
    /// <summary>ヒット数ラベル</summary>
    private BattlUIActionLabel[] hit_num_label_ = new BattlUIActionLabel[4];
    /// <summary>ヒットラベル親オブジェクト</summary>
    private GameObject[] parent_list_ = new GameObject[4];

    /// <summary>ダメージスキルの同時攻撃個数</summary>
    private int damage_character_number = 4;

    /// <summary>ヒットと数字の生成場所</summary>
    protected Vector3 hit_and_number_position = Vector3.zero;

    /// <summary>ヒットラベルをつけるターゲットトランスフォーム</summary>
    protected Transform[] targetTransform = new Transform[4];

	protected override void Start()
	{
		main = ui_control.battle_main;

        //ヒットオブジェクト・ヒット数オブジェクトインスタンス化
        InstanceHitNumberObject();

		base.Start();
	}
   
    /// <summary>
    /// ヒットと数字を生成する
    /// </summary>
    private void InstanceHitNumberObject()
    {
        // Both prefabs are needed; if either is missing no slot is built.
        if (hit_sprite_label_prefab_ == null || hit_num_sprite_label_prefab_ == null)
        {
            return;
        }


        for (int i = 0; i < damage_character_number; i++)
        {
            //ヒットオブジェクトをインスタンス化
            BattlUIActionLabel HitLabel = Instantiate(hit_sprite_label_prefab_);
            //トランスフォーム取得
            var transform = HitLabel.cachedTransform;
            //設定
            transform.parent = adjustTransform;
            transform.localScale = Vector3.one;
            //非表示化
            transform.gameObject.SetActive(false);
            hit_label_[i] = HitLabel;
            hit_label_[i].Init();

            //ヒット数オブジェクトをインスタンス化
            BattlUIActionLabel HitNumLabel = Instantiate(hit_num_sprite_label_prefab_);
            //トランスフォーム取得
            var num_transform = HitNumLabel.cachedTransform;
            //設定
            num_transform.parent = adjustTransform;
            num_transform.localScale = Vector3.one;
            //非表示化
            num_transform.gameObject.SetActive(false);
            hit_num_label_[i] = HitNumLabel;
            hit_num_label_[i].Init();

            //ヒットラベル親オブジェクト作成
            GameObject label = new GameObject();
            //トランスフォーム取得
            var parent_transform = label.transform;
            //設定
            parent_transform.parent = adjustTransform;
            parent_transform.localScale = Vector3.one;
            //表示
            parent_transform.gameObject.SetActive(true);
            //オブジェクト名設定
            parent_transform.name = "hit_parent";
            //ヒット親オブジェクト登録
            parent_list_[i] = label;

            //ヒット・ヒット数ラベルの親オブジェクト設定
            hit_label_[i].transform.parent = parent_list_[i].transform;
            hit_num_label_[i].transform.parent = parent_list_[i].transform;
        }
    }

    /// <summary>
    /// ヒットラベルを敵の近くに設定する
    /// </summary>
    private void SetHitLabelPosition()
    {
        for (int i = 0; i < damage_character_number; i++)
        {
            // targetTransform entries are never cleared, so every slot used before is moved to its
            // target's current place again.
            if (targetTransform[i] != null)
            {
                // Target world position goes to screen pixels via the 3D camera, is offset by
                // hit_and_number_position, converted back via the UI camera at z 2.5 and passed
                // through CheckOutScreenPosition.
                Vector3 target_pos = maya_camera.mayacamera.WorldToScreenPoint(targetTransform[i].position);
                var hit_target_transform_pos = ui_camera.ScreenToWorldPoint(target_pos + hit_and_number_position);
                hit_target_transform_pos.z = 2.5f;
                parent_list_[i].transform.position = CheckOutScreenPosition(hit_target_transform_pos, 0.1f, 0.9f);
            }
        }
        
    }

    /// <summary>
    /// ヒットと数字の設定
    /// </summary>
    private void SetHitNumberPosition()
    {
        float adjuster = 2.5f;
        // Screen-pixel offset: 500 right and 50 down from the target.
        hit_and_number_position.x = 200f * adjuster;
        hit_and_number_position.y = -50f;
    }

    /// <summary>
    /// ヒットとヒット数を表示
    /// </summary>
    /// <param name="target">対象トランスフォーム</param>
    /// <param name="hit_num">ヒット数</param>
    public void SetHitSprite(Transform target, int hit_num)
    {
        // Single hits show nothing; only counts of 2 or more get labels.
        if (hit_num <= 1)
        {
            return;
        }

        SetHitNumberPosition();

        //使われていないオブジェクトのインデックスを取得する
        //(非表示化の前に利用できるかを確認している為２度手間どうしても起きる。)
        int not_used_index = 0;
        // Picks the last slot whose number label is hidden; for example, slots 0 and 2 hidden
        // gives 2. If all four are shown, slot 0 is reused.
        for (int i = 0; i < damage_character_number; i++)
        {
            if (hit_num_label_[i].gameObject.activeSelf == false)
            {
                not_used_index = i;
            }
        }

        // Both labels use scale 1; in the chosen slot the hit label sits 140 units right of the
        // count inside the shared parent, the target is recorded, and both labels are coloured
        // from the palette and shown.
        float adjuster = 1;
        //対象のトランスフォーム設定(下記の為　使用可能なオブジェクトの決定後　終えている)
        targetTransform[not_used_index] = target;

        //ヒットオブジェクトの場所設定
        hit_label_[not_used_index].transform.localPosition = new Vector3(140, 0, 0);
        //ヒットオブジェクトのリセット
        hit_label_[not_used_index].BasePositionReset();
        //ヒットオブジェクトのスケール設定
        hit_label_[not_used_index].SetScale(adjuster, adjuster);
        //ヒットオブジェクトのカラー設定
        hit_label_[not_used_index].setColor(color_pallet.HitStringColorTop, color_pallet.HitStringColorBottom);
        //ヒットオブジェクト表示
        hit_label_[not_used_index].gameObject.SetActive(true);
        //ヒット数に数設定
        hit_num_label_[not_used_index].Num = hit_num;
        //ヒット数オブジェクトの場所設定
        hit_num_label_[not_used_index].transform.localPosition = new Vector3(0, 0, 0);
        //ヒット数オブジェクトのリセット
        hit_num_label_[not_used_index].BasePositionReset();
        //ヒット数オブジェクトのスケール設定
        hit_num_label_[not_used_index].SetScale(adjuster, adjuster);
        //ヒット数オブジェクトのカラー設定
        hit_num_label_[not_used_index].setColor(color_pallet.HitNumberColorTop, color_pallet.HitNumberColorBottom);
        //ヒット数オブジェクト表示
        hit_num_label_[not_used_index].gameObject.SetActive(true);

        //ヒットオブジェクト・ヒット数オブジェクト再生
        for (int i = 0; i < damage_character_number; i++)
        {
            // Every slot is replayed, including ones still showing from earlier calls and hidden
            // ones.
            hit_label_[i].play();
            hit_num_label_[i].play();
        }

        //ヒットオブジェクトとヒット数オブジェクトの場所設定
        SetHitLabelPosition();

    }

    /// <summary>
    /// エネミーにヒットした時のヒット数オブジェクトが動かないので消す
    /// </summary>
    public void HitSpritelabelEnd()
    {
        // Hides labels only; targets stay recorded in targetTransform.
        for (int i = 0; i < damage_character_number; i++)
        {
            if (hit_label_[i].gameObject.activeSelf == true)
            {
                //非表示
                hit_label_[i].gameObject.SetActive(false);
            }

            if (hit_num_label_[i].gameObject.activeSelf == true)
            {
                hit_num_label_[i].gameObject.SetActive(false);
            }
        }
    }



}
