/*
 * Player-side gauge controller. It adds the drive button, routes chain point changes to either
 * this controller or the enemy controller, writes fever flags, and tints characters during the
 * fever aura. The button is shown when the base rule allows a drive, and its collider follows
 * whether the command menu is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KizunaGaugeController : KizunaGaugeControllerBase
{
    /// <summary>
    /// Delay in seconds before each character's aura change.
    /// </summary>
    private const float AuraRenderWait = 0.2f;
    /// <summary>
    /// Number of frames used by each colour fade.
    /// </summary>
    private const float PROCESSING_FRAME_NUM = 20f;
    [SerializeField] private KizunaDriveButton kizuna_drive_button;

    protected override void Start () 
    {
        target = KizunaGaugeTarget.kPLAYER;
        base.Start();
        // Presses on the drive button are routed to OnPush.
        kizuna_drive_button.onpush_ = OnPush;
    }

    /// <summary>
    /// キズナゲージオープン
    /// </summary>
    public void KizunaGaugeOpen()
    {
        // The collider is enabled only when the gauge is full and not in fever; the override also
        // notifies the tutorial.
        if(KizunaDriveEnable())
        {
            kizuna_drive_button.col_.enabled = true;
        }
    }

    /// <summary>
    ///キズナゲージクローズ
    /// </summary>
    public void KizunaGaugeClose()
    {
        kizuna_drive_button.col_.enabled = false;
    }

    /// <summary>
    /// ゲージ表示切り替え
    /// </summary>
    private void KizunaDriveButton(bool active)
    {
        // The drive button and the non-max gauge object are shown in opposition.
        kizuna_drive_button.gameObject.SetActive(active);
        gauge_nonmax_object_.SetActive(!active);
    }

    /// <summary>
    /// キズナドライブが使用できるか
    /// </summary>
    public bool KizunaDrive(KizunaGaugeTarget target)
    {
        bool result = false;
        // Returns the stored fever_flag for the given side.
        if (data_system.battle_data_system.kizuna_gauge[(int)target].fever_flag == true)
        {
            result = true;
        }
        return result;
    }

    public override bool KizunaDriveEnable()
    {
        bool result = base.KizunaDriveEnable();
        if(result)
        {
            // Every true result notifies the tutorial, including calls made from SetChainPoint and
            // KizunaGaugeOpen.
            GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("DRIVE_AVAILABLE");
        }
        return result;
    }
        

    /// <summary>
    /// ボタンを押したときのコールバック
    /// </summary>
    private void OnPush()
    {
        // The gauge closes first so the collider is off before the drive starts.
        KizunaGaugeClose();
        ui_control.battle_log_manager.StartKizunaDrive();
        ui_control.battle_main.battle_state.StartKizunaDrive();
        ui_control.menu_control.Close();
    }

    /// <summary>
    /// キズナゲージを操作する処理
    /// </summary>
    /// <param name="target">どちらのキズナゲージを操作するか</param>
    /// <param name="chain_point">キズナゲージに加えるポイント数</param>
    public void AddChainPoint(KizunaGaugeTarget target, int chain_point)
    {
        int now_point = 0;
        // キズナゲージを加える
        if (target == KizunaGaugeTarget.kPLAYER)
        {
            // The setter clamps, so now_point becomes the actual change. For current 90, max 100
            // and an add of 20, the value becomes 100 and the change is 10.
            now_point = current_chain_point;
            current_chain_point = now_point + chain_point;
            now_point = current_chain_point - now_point;
        }
        else
        {
            now_point = ui_control.kizuna_gauge_controllerenemy.current_chain_point;
            // The enemy's new value is its stored kizuna_gauge_num plus chain_point, clamped, and
            // the change is measured against its previous current_chain_point.
            ui_control.kizuna_gauge_controllerenemy.current_chain_point = data_system.battle_data_system.kizuna_gauge[(int)target].kizuna_gauge_num + chain_point;
            now_point = ui_control.kizuna_gauge_controllerenemy.current_chain_point - now_point;
        }

        // キズナゲージを増やす処理
        if (now_point > 0)
        {
            // A positive change runs the animated add, a negative change applies at once, and zero
            // does nothing.
            if (target == KizunaGaugeTarget.kPLAYER)
                AddChainPointStart();
            else
                ui_control.kizuna_gauge_controllerenemy.AddChainPointStart();
        }
        // キズナゲージを減らす処理
        else if(now_point < 0)
        {
            if (target == KizunaGaugeTarget.kPLAYER)
                SetChainPoint();
            else
                ui_control.kizuna_gauge_controllerenemy.SetChainPoint();
        }
    }

    /// <summary>
    /// ハートゲージを操作する処理
    /// </summary>
    /// <param name="target">どちらのキズナゲージを操作するか</param>
    /// <param name="FeverFlag">熱血状態にするか</param>
    public void SetFeverFlag(KizunaGaugeTarget target, bool FeverFlag)
    {
        // ハートゲージを増減する
        if (target == KizunaGaugeTarget.kPLAYER)
            SetFeverFlag(FeverFlag);
        else
            ui_control.kizuna_gauge_controllerenemy.SetFeverFlag(FeverFlag);
    }

    /// <summary>
    /// After storing the value, button visibility follows KizunaDriveEnable and the collider
    /// follows whether the command menu is open.
    /// </summary>
    public override void SetChainPoint() 
    {
        base.SetChainPoint();
        if (KizunaDriveEnable())
        {
            KizunaDriveButton(true);
        }
        else 
        { 
            KizunaDriveButton(false); 
        }
        if(ui_control.command_battle_menu_manager.open)
        {
            kizuna_drive_button.col_.enabled = true;
        }
        else
        {
            kizuna_drive_button.col_.enabled = false;
        }
        
    }

    public void SetAllHeatUpEffect(List<CharacterControl> player_list,bool flag)
    {
        StartCoroutine(SetFerverAura(player_list,flag));
    }

    private IEnumerator SetFerverAura(List<CharacterControl> player_list, bool flag)
    {
        // Sorts the caller's list in place by ascending player_number; the loops then go from the
        // highest number down.
        player_list.Sort((a, b) =>
        {
            return a.player_number - b.player_number;
        });

        //白に近い黄色
        Color ChengeColor = new Color(225/255f, 225/255f, 170/255f, 255/255f);



        //入りのとき
        if (flag)
        {
            // Each character waits 0.2 s before its turn, so with four characters the last changes
            // at 0.8 s.
            for (int i = player_list.Count - 1; i >= 0; i --)
            {
                yield return new WaitForSeconds(AuraRenderWait);
                player_list[i].SetFerverAura(flag);
                // Each fade runs in its own coroutine, so fades overlap.
                StartCoroutine(SetColor(player_list[i],Color.white,ChengeColor,PROCESSING_FRAME_NUM));
            }
        }
        //戻るとき
        else
        {
            for (int i = player_list.Count - 1; i >= 0; i --)
            {
                yield return new WaitForSeconds(AuraRenderWait);
                player_list[i].SetFerverAura(flag);
                StartCoroutine(SetColor(player_list[i], ChengeColor, Color.white, PROCESSING_FRAME_NUM));

            }
        }

    }
    
    private IEnumerator SetColor(CharacterControl character, Color start, Color end,float frame)
    {
        bool is_end = false;
        float count = 0;
        // 終了値までの割合をフレーム状に
        Color add_color = new Color((end.r - start.r) / frame, (end.g - start.g) / frame, (end.b - start.b) / frame, 0);
        while (!is_end)
        {
            // 1フレームごとに値を減らしていく
            start += add_color;
            character.SetBodyColor(start);
            // count is pre-incremented, so the loop stops after exactly frame steps and lands on
            // end, up to float rounding.
            if (frame == ++count)
            {
                is_end = true;
            }
            yield return null;
        }
    }
}
