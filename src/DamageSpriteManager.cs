/*
 * Spawns floating damage numbers and miss texts from a pool and owns a single critical label.
 * SetDamage takes a label from CreateLabel, gives it a new anchor object at the target's local
 * position, and starts either a number or a text. The critical label is cloned once in Start and
 * later placed on screen near a target.
 */
using UnityEngine;

using System.Collections.Generic;

using Battle.UI;
/// <summary>
/// ダメージスプライト  ここで作っておく
/// </summary>
public class DamageSpriteManager : BattleDamageBase
{
    Transform trs_;
    [SerializeField]
    Transform damagePrefab_;

    public DamageNumberColor color_pallet;

    Dictionary<Transform, BattlUIDamageLabel> pool_dictionary = new Dictionary<Transform,BattlUIDamageLabel>();

	[SerializeField]
	protected Transform adjustTransform;

    //クリティカルサンプル用ラベル
    [SerializeField]
    private BattlUIActionLabel CriticallabelPref;
    private BattlUIActionLabel critical_label;

    protected override void Start()
    {
        trs_ = transform;
        this.main = ui_control.battle_main;
        // Scales the container by 1.5, then takes and initialises one label at start.
        trs_.localScale = Vector3.one * 1.5f;
        var label = CreateLabel();
        label.Init(this, false);
        InstanceCriticalLabelObject();
        base.Start();
    }

    /// <summary>
    /// ダメージデータの設定
    /// </summary>
    /// <param name="damage">ダメージ量</param>
    /// <param name="advantage">属性の有利不利</param>
    /// <param name="invalid_flag">無効化するか</param>
    public void SetDamage(Transform target,int damage, AttributeAdvantage advantage , bool invalid_flag ,bool shield_flag = false )
    {
        var label = CreateLabel();
        // A new anchor GameObject is made on every call, copying the target's local position under
        // the same parent, and is handed to the label.
        Transform anchortrs = new GameObject().transform;
        anchortrs.name = "DamageSpriteAnchor";
        anchortrs.parent = target.parent;

        anchortrs.localPosition = target.localPosition;


		// Zero or negative damage shows text unless shield_flag is set, in which case the number
		// path runs even for 0. Healing with invalid_flag shows the invalid text for 1.5 s;
		// anything else shows the miss text for 1 s.
		if (damage <= 0 && !shield_flag ) {

			string text = string.Empty;
			float time = 0.0f;
			if (advantage == AttributeAdvantage.Healing && invalid_flag != false) {
				text = GameSystem.instance.text_manager.GetTextData ("battle", "condition_invalid").text;
				time = 1.5f;
			} else {
				text = GameSystem.instance.text_manager.GetTextData ("battle", "condition_miss").text;
				time = 1.0f;
			}
			label.StartMissDamage (this,anchortrs, text ,time );
		}else{
        label.StartDamage (this,anchortrs, damage, advantage );
		}
    }

    /// <summary>
    /// 表示用のオブジェクトを作って返す
    /// </summary>
    /// <returns></returns>
    private BattlUIDamageLabel CreateLabel()
    {
        var trs = damage_pool.Spawn(this.damagePrefab_);
        trs.parent = trs_;
        trs.localScale = Vector3.one;
        trs.position = Vector3.zero;
        BattlUIDamageLabel label = null;

        // Caches the component per pooled transform, so each reused object needs GetComponent only
        // once.
        if(pool_dictionary.ContainsKey(trs) )
        {
            label = pool_dictionary[trs];
        }
        else
        {
            label = trs.GetComponent<BattlUIDamageLabel>();
            pool_dictionary.Add(trs , label );
        }

        return label;
    }

    /// <summary>
    /// クリティカルのオブジェクトの生成
    /// </summary>
    private void InstanceCriticalLabelObject()
    {
        // Returns without creating anything when no prefab is assigned.
        if (CriticallabelPref == null)
        {
            return;
        }
        //インスタンス化
        critical_label = Instantiate(CriticallabelPref);
        var transform = critical_label.cachedTransform;
        //スケール変更
        transform.parent = adjustTransform;
        transform.localScale = Vector3.one;
        //オブジェクトの非表示化
        transform.gameObject.SetActive(false);
        critical_label.Init();
    }

    /// <summary>
    /// クリティカルラベルの表示切替
    /// </summary>
    public void DisplayCriticalLabel(bool display_flag)
    {
        //オブジェクトの表示切替
        critical_label.gameObject.SetActive(display_flag);
    }

    /// <summary>
    /// target_transform から いい感じの位置で クリティカルラベルを表示させる
    /// Physics.Raycastで 敵に当たった場合の表示位置
    /// </summary>
    public void DisplayCriticalLabel(Transform target_transform)
    {
        if (target_transform == null)
        {
            return;
        }

        Vector3 anchor_pos = Vector3.zero;
        // Projects the target through the 3D camera into screen pixels, shifts 250 left and 50 up,
        // converts back through the UI camera, fixes z at 2.5 and passes the point through
        // CheckOutScreenPosition with 0.1 and 0.9.
        Vector3 target_pos = maya_camera.mayacamera.WorldToScreenPoint(target_transform.position);
        float adjuster = 2.5f;
        anchor_pos.x = -100f * adjuster;
        anchor_pos.y = 50f;
        var hit_target_transform_pos = ui_camera.ScreenToWorldPoint(target_pos + anchor_pos);
        hit_target_transform_pos.z = 2.5f;
        critical_label.transform.position = CheckOutScreenPosition(hit_target_transform_pos, 0.1f, 0.9f);
        critical_label.BasePositionReset();
        // Scale, colours and animation are reset before showing, so each display replays from the
        // start.
        critical_label.SetScale(1f, 2f);
        critical_label.setColor(color_pallet.GoodDamageColor, color_pallet.GoodDamageColorBottm);
        critical_label.reset();
        critical_label.gameObject.SetActive(true);
        critical_label.play();
    }
}
