/*
 * Shared gauge logic for one side chosen by target. It keeps a clamped chain point, writes it into
 * the global kizuna_gauge entry for that side, and shows it as a number and fill amount. Start
 * instantiates the chain icon, text and light objects under the order icon manager's window
 * anchor. AddChainPointStart plays them in sequence and commits the value only at the end.
 * Subclasses set target before calling base.Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KizunaGaugeControllerBase : BattleUIBase
{
    /// <summary>
    /// Indexes data_system's kizuna_gauge array; subclasses must set it before base.Start.
    /// </summary>
    protected KizunaGaugeTarget target;

    [SerializeField]
    GameObject body_;

    [SerializeField]
    protected GameObject gauge_nonmax_object_;

    [SerializeField]
    private UISprite gauge_sprite_;

    [SerializeField]
    private GameObject ui_chain_light_anchor_;

    GameObject ui_chain_icon_;
    Transform ui_chain_text;
    Transform ui_chain_text_light_;
    MoveToTransform move_to_chain_text_;

    [SerializeField]
    private Transform ui_chain_icon_pref_;
    [SerializeField]
    private Transform ui_chain_light_pref_;
    [SerializeField]
    private Transform ui_chain_text_pref_;
    [SerializeField]
    private Transform ui_chain_text_light_pref_;

    [SerializeField]
    private UILabel kizuna_numerator_; // キズナゲージ分子
    [SerializeField]
    private UILabel kizuna_denominator_; // キズナゲージ分母

    /// <summary>
    /// Assigned in Start. Methods that read it earlier would throw NullReferenceException.
    /// </summary>
    protected DataSystem data_system;

    private int current_hain_point_;
    public int current_chain_point
    {
        get { return current_hain_point_; }
        // Clamps to the range 0 to Max_Chain_point: with a max of 100, 130 becomes 100 and -5
        // becomes 0.
        set
        { 
            current_hain_point_ = value;
            if (current_hain_point_ < 0)
                current_hain_point_ = 0;
            else if (current_hain_point_ > Max_Chain_point)
                current_hain_point_ = Max_Chain_point;
        }
    }

    public GameObject body { get { return body_; } }

    public int Max_Chain_point     // チェインポイントの最大数 
    {
        get
        {
            // Read from global data on every access.
            return GameSystem.instance.data_system.battle_data_system.Kizuna_Gauge_Coefficient;
        }
    }

    /// <summary>
    /// 絆ゲージの総数を返す
    /// </summary>
    public int GetKizunaGaugeNum()
    {
        return data_system.battle_data_system.kizuna_gauge[(int)target].kizuna_gauge_num;
    }

    public virtual bool KizunaDriveEnable()
    {
        // A drive is allowed only when the stored gauge is at or above the max and fever is off.
        bool result = (GetKizunaGaugeNum() >= Max_Chain_point && !GetFeverFlag()) ? true : false;
        return result;
    }

    protected void SetChainPointText(float gauge_point) 
    {
        kizuna_numerator_.text = gauge_point.ToString();
        // Fill is the fraction of the max, so 50 of 100 gives 0.5.
        gauge_sprite_.fillAmount = gauge_point / Max_Chain_point;
    }

    protected override void Start() 
    {
        //ライトを生成して消す。
        var light = GameObject.Instantiate(ui_chain_light_pref_);
        light.SetParent(ui_chain_light_anchor_.transform,false);
        light.localScale = Vector3.one;
        // The light anchor stays hidden until an add sequence finishes.
        ui_chain_light_anchor_.SetActive(false);

        var chain_icon = GameObject.Instantiate(ui_chain_icon_pref_);
        // Needs ui_control.order_icon_maanager to exist when Start runs.
        chain_icon.parent = ui_control.order_icon_maanager.window_anchor;
        chain_icon.localPosition = Vector3.down * 120;
        ui_chain_icon_ = chain_icon.gameObject;
        ui_chain_icon_.SetActive(false);

        var chain_text = GameObject.Instantiate(ui_chain_text_pref_);
        chain_text.parent = ui_control.order_icon_maanager.window_anchor;
        chain_text.localPosition = Vector3.zero;
        ui_chain_text = chain_text;
        ui_chain_text.gameObject.SetActive(false);

        var chain_text_light = GameObject.Instantiate(ui_chain_text_light_pref_);
        chain_text_light.parent = ui_control.order_icon_maanager.window_anchor;
        chain_text_light.localPosition = Vector3.zero;
        ui_chain_text_light_ = chain_text_light;
        move_to_chain_text_ = ui_chain_text_light_.gameObject.GetComponent<MoveToTransform>();
        ui_chain_text_light_.gameObject.SetActive(false);

        data_system = GameSystem.instance.data_system;
        // The denominator is set once here, so later changes to the max are not shown.
        kizuna_denominator_.text = "/" + Max_Chain_point.ToString();
        base.Start();
    }

    public void AddChainPointStart() 
    {
        // Unity cannot start a coroutine on an inactive object, so an inactive gauge commits the
        // value without animation.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(AddChainPointCol());
        }
        else 
        {
            SetChainPoint();
        }
    }

    protected IEnumerator AddChainPointCol() 
    {
        // Icon shows for 0.3 s, then text for 0.6 s, then the light flies to the anchor before the
        // value is committed.
        const float keep_time = 0.3f;

        ui_chain_light_anchor_.SetActive(false);
        ui_chain_icon_.SetActive(true);

        yield return new WaitForSeconds(keep_time);

        move_to_chain_text_.Reset();
        ui_chain_text.gameObject.SetActive(true);
        GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_53");

        yield return new WaitForSeconds(keep_time * 2);
        ui_chain_text.gameObject.SetActive(false);
        ui_chain_text_light_.gameObject.SetActive(true);
        move_to_chain_text_.SetTarget(ui_chain_light_anchor_.transform);


        while (move_to_chain_text_.is_moving)
            yield return null;
        GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_54");
        ui_chain_light_anchor_.SetActive(true);
        ui_chain_text_light_.gameObject.SetActive(false);
        ui_chain_icon_.SetActive(false);

        // The stored kizuna_gauge_num stays at the old value until this point.
        SetChainPoint();
    }

    /// <summary>
    /// ゲージの数値をセット
    /// </summary>
    public virtual void SetChainPoint() 
    {
        // Writes the value to shared data first, then to the labels and fill.
        data_system.battle_data_system.kizuna_gauge[(int)target].kizuna_gauge_num = current_chain_point;
        SetChainPointText(current_chain_point); 
    }

    /// <summary>
    /// ハートゲージが熱血状態かどうか
    /// </summary>
    public bool GetFeverFlag(KizunaGaugeTarget target)
    {
        // Reads the side given by the argument, not this controller's target.
        return data_system.battle_data_system.kizuna_gauge[(int)target].fever_flag;
    }

    ///<summary>
    ///保存されたゲージの値で初期化し直す。
    ///</summary>
    public virtual void VariableInitHeatup() {
        // Reloads the value from stored data and redraws.
        current_chain_point = GetKizunaGaugeNum();
       SetChainPoint();
    }
    
    /// <summary>
    /// ハートゲージが熱血状態かどうか
    /// </summary>
    public bool GetFeverFlag()
    {
        return data_system.battle_data_system.kizuna_gauge[(int)target].fever_flag;
    }

    /// <summary>
    /// ハートゲージの操作をする処理
    /// </summary>
    /// <param name="FeverFlag">熱血状態にするか</param>
    public void SetFeverFlag(bool FeverFlag)
    {
        data_system.battle_data_system.kizuna_gauge[(int)target].fever_flag = FeverFlag;
    }

    /// <summary>
    /// ゲージの値を最大にする
    /// </summary>
    public void MaxChainPoint(KizunaGaugeTarget target)
    {
        current_chain_point = Max_Chain_point;
        SetChainPoint();
    }

    /// <summary>
    /// ゲージの値を初期化（に最も近い値）にする
    /// </summary>
    public void ResetChainPoint()
    {
        // Goes through the clamping setter, then stores and redraws.
        current_chain_point = 0;
        SetChainPoint();
    }
}
