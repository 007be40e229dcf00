/*
 * Spring movement toward a BattleUIControl anchor, with an optional scale animation played at the
 * same time.
 */
using UnityEngine;

/// <summary>
/// アンカー指定でアニメーションして移動する奴
/// </summary>
public class MoveToAnchor : MoveToTransform
{
    public BattleUIControl ui_control_;

    [SerializeField] private ScaleAnimation anim_;
    public Anchor target_anchor_ = Anchor.Centor;

    public bool is_move
    {
        // False when anim_ is null, even while the spring is still moving.
        get { return is_moving && (anim_ != null && !anim_.isEnd()); }
    }

    public override void Reset()
    {
        base.Reset();

        if (anim_ != null)
            anim_.reset();
    }

    public void Play()
    {
        if (anim_ != null)
            anim_.play();

        // The anchor is resolved each time Play is called.
        SetTarget(ui_control_.GetAnchor(target_anchor_).transform);
    }
}
