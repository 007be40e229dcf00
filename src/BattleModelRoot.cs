using UnityEngine;

/// <summary>
/// 戦闘モデル関係コンポーネント最上位.
/// </summary>
public class BattleModelRoot : MonoBehaviour
{
    /// <summary>
    /// アンカー
    /// </summary>
    [SerializeField]
    private Transform[] model_anchors_ = new Transform[2];

    /// <summary>
    /// ペアレント用親
    /// </summary>
    [SerializeField]
    private Transform[] model_roots_ = new Transform[2];

    /// <summary>
    /// Not read by any code in this class.
    /// </summary>
    public EnemySize enemy_size;

    [SerializeField]
    public BattlRootParams root_param_;


    /// <summary>
    /// モデルルートを取得
    /// </summary>
    public Transform[] model_roots { get { return model_roots_; } }
    /// <summary>
    /// プレイヤー側、エネミー側のどちらかのアンカーを取得する.
    /// </summary>
    /// <returns>The model anchors.</returns>
    /// <param name="enemy">エネミー側か否か</param>
    public Transform GetModelAnchors(bool enemy) { return model_anchors_[enemy ? 1 : 0]; }

    /// <summary>
    /// モデルルートに角度を設定.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="local_euler"></param>
    public void SetModelRoot(int index, Vector3 local_euler)
    {
        // index must be 0 or 1 to stay within the two-element root array.
        model_roots_[index].localEulerAngles = local_euler;
    }

    //戦闘ルートパラム読み込み
    public void LoadRootParam()
    {
    }
}
