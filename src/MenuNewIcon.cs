/*
 * Shows a "new" marker made of an arrow sprite and a label, pointing up or down, and fades it in
 * or out with two alpha animations. SetDirection must run before SetColor, because it stores the
 * label colour that SetColor reuses with only the alpha changed.
 */
using UnityEngine;

public enum NewIconPattern
{
    Up,         //シェルター
    Down,       //図鑑
}

public class MenuNewIcon : MonoBehaviour
{
    [SerializeField]
    private UISprite arrow_sprite_;

    [SerializeField]
    private UILabel new_label_;

    //テキストやスプライトをアニメーションさせたい場合はここで指定(デフォルトではOFF)
    [SerializeField]
    private AlphaAnimation sprite_animation_;

    [SerializeField]
    private AlphaAnimationLabel label_animation_;


    //面倒だから頂点にくっついているのを移動させるときに元に戻すのを覚えておく
    private Color label_color_ = new Color();

    //矢印はどちらに向いているか
    [Tooltip("Upは矢印が上向き Downは下向き")]
    public NewIconPattern icon_pattern_ = NewIconPattern.Up;



    public void SetDirection()
    {
        label_color_ = new_label_.color;

        // Up turns the arrow 180 degrees and puts the label 26 units below the centre. Down leaves
        // the arrow unrotated and puts the label 25 units above.
        if (icon_pattern_ == NewIconPattern.Up)
        {
            arrow_sprite_.transform.rotation = Quaternion.Euler(0, 0, 180);
            new_label_.transform.localPosition = new Vector3(0, -26, 0);
        }
        else if (icon_pattern_ == NewIconPattern.Down)
        {
            arrow_sprite_.transform.rotation = Quaternion.Euler(0, 0, 0);
            new_label_.transform.localPosition = new Vector3(0, 25, 0);
        }
    }

    public void SetColor(bool active)           //アクティブであればラベルを表示させる
    {
        if (active)
        {
            arrow_sprite_.color = new Color(1, 1, 1, 1);
            new_label_.color = new Color(label_color_.r, label_color_.g, label_color_.b, 1);
        }
        else
        {
            // Both animations are reset before the marker is made fully transparent, so a later
            // play starts from the beginning.
            sprite_animation_.reset();
            label_animation_.reset();
            arrow_sprite_.color = new Color(1, 1, 1, 0);
            new_label_.color = new Color(label_color_.r, label_color_.g, label_color_.b, 0);
        }
    }

    //アニメーションは作中で常に再生されている状態なため、デフォで再生させては　保存が使われる
    //エリアに指が入った時はNOW LOADINGの点滅以外が再生されるようにしておく
    public void PlayAnimation(bool area_over)
    {
        // Leaving the area while neither animation is enabled runs both in reverse. Entering while
        // neither is enabled plays them. When both are running, their direction is flipped. If
        // only one is enabled, nothing happens.
        if (!area_over && !sprite_animation_.enabled && !label_animation_.enabled)       //エリア外に出た時に再生されていなければ　反応させない
        {
            sprite_animation_.reverse();
            label_animation_.reverse();
        }
        else if ( area_over && !sprite_animation_.enabled && !label_animation_.enabled)           //エリア内に出た時に再生されていなければ　アニメーション再生
        {
            sprite_animation_.play();
            label_animation_.play();
        }
        else if (sprite_animation_.enabled && label_animation_.enabled)
        {
            sprite_animation_.invert(!area_over);
            label_animation_.invert(!area_over);
        }
    }
}
