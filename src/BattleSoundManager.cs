/*
 * Plays battle sound effects by passing an effect id and a loop flag to the game's sound
 * controller under "sound_quest"; SoundNumber names the ids.
 */
using UnityEngine;



/// <summary>
/// 戦闘用効果音の再生を管理
/// </summary>
public class BattleSoundManager : MonoBehaviour
{
    /// <summary>
    /// 再生音のナンバー
    /// </summary>
    public enum SoundNumber
    {
        BATTLE_SE00,
        BATTLE_SE01,
        BATTLE_SE02,
        BATTLE_SE03,
        BATTLE_SE04,
        BATTLE_SE05,
        BATTLE_SE06,
        BATTLE_SE07,
        BATTLE_SE08,
        BATTLE_SE09,
        BATTLE_SE10,
        BATTLE_SE11,
        BATTLE_SE12,
        BATTLE_SE13,
        BATTLE_SE14,
        BATTLE_SE15,
        BATTLE_SE16,
        BATTLE_SE17,
        BATTLE_SE18,
        BATTLE_SE19,
        BATTLE_SE20,
        BATTLE_SE21,
        BATTLE_SE22,
        BATTLE_SE23,
        BATTLE_SE24,
        BATTLE_SE25,
        BATTLE_SE26,
        BATTLE_SE27,
        BATTLE_SE28,
        BATTLE_SE29,
        BATTLE_SE30,
        BATTLE_SE31,
        BATTLE_SE32,
        BATTLE_SE33,
        BATTLE_SE34,
        BATTLE_SE35,
        BATTLE_SE36,
        BATTLE_SE37,
        BATTLE_SE38,
        BATTLE_SE39,
        BATTLE_SE40,
        BATTLE_SE41,
        BATTLE_SE42,
        BATTLE_SE43,
        BATTLE_SE44,
        BATTLE_SE45,
        BATTLE_SE46,
        BATTLE_SE47,
        BATTLE_SE48,
        BATTLE_SE49,
        BATTLE_SE50,
        BATTLE_SE51,
        /// <summary>
        /// BATTLE_SE00 through BATTLE_SE51 take the values 0 to 51, so BATTLE_SE_MAX is 52, the
        /// count of effects before it.
        /// </summary>
        BATTLE_SE_MAX,
    }

    /// <summary>
    /// 再生
    /// </summary>
    public void Play(int sound_effect_Id, float wait_time, bool loop)
    {
        //再生
        GameSystem gameSystem = GameSystem.instance;
        // The id is a plain int, so callers cast a SoundNumber, and looping is left to PlaySE.
        gameSystem.sound_ctrl.PlaySE("sound_quest", sound_effect_Id, loop);
    }
}
