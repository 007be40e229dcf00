/*
 * Shows HP as two sprites, the HP bar and an effect bar, whose widths map HP linearly from a
 * minimum width up to the HP sprite's starting width. On damage the HP bar drops at once while the
 * effect bar tweens down from the old value in the damage colour; on recovery the effect bar jumps
 * up in the recovery colour while the HP bar tweens up. HpInitialization must run first because it
 * records the full width and the maximum.
 */
using UnityEngine;

namespace Battle.UI
{
    public class HpControl : MonoBehaviour
    {
        [SerializeField]
        VolumAnimation volumAnimation;

        protected float m_HPMax;					// 最大HP
        protected float currentHP;

        [SerializeField]
        public UISprite sprite_HP;

        [SerializeField]
        public UISprite sprite_Ef;

        float hp_sprite_max;

        int min_size = 8;

        public Color damegeColor = new Color(1.0f, 0.2f, 0.1f);
        public Color recoverColor = new Color(0.0f, 1.0f, 0.15f);


        public bool is_end
        {
            get {
                return volumAnimation.isEnd();
            }
        }

        /// <summary>
        /// HP初期化
        /// </summary>
        public void HpInitialization(int max, int current)
        {
            // Takes the sprite's current width as the full width, so it must run while the bar is
            // at its laid-out size.
            hp_sprite_max = sprite_HP.width - min_size;
            m_HPMax = max;
            currentHP = current;
            SetHPGauge(currentHP);
            SetEffectGauge(currentHP);
        }

        /// <summary>
        /// ダメージ受けたとき
        /// </summary>
        public void SetHP(float hitPoint)
        {
            // damage
            if (currentHP > hitPoint)
            {

                SetHPGauge(hitPoint);
                GaugeUp(false);
                // The tween runs from the old HP to the new one, passing each value to the effect
                // bar.
                volumAnimation.param_start_ = currentHP;
                volumAnimation.param_end_ = hitPoint;
                volumAnimation.OnTween = SetEffectGauge;
                volumAnimation.play();
            }
            // recover
            else if (currentHP < hitPoint)
            {
                SetEffectGauge(hitPoint);
                GaugeUp(true);
                volumAnimation.param_start_ = currentHP;
                volumAnimation.param_end_ = hitPoint;
                volumAnimation.OnTween = SetHPGauge;
                volumAnimation.play();
            }
          
            // Equal values skip both branches; only the stored HP is updated.
            currentHP = hitPoint;
            
        }

        /// <summary>
        /// ゲージ増減 回復かダメージか
        /// </summary>
        /// <param name="up"></param>
        void GaugeUp(bool up)
        {
            if (up == false)
            {
                sprite_Ef.color = damegeColor;
            }
            else
            {
                sprite_Ef.color = recoverColor;
            }
        }

        void SetHPGauge(float val)
        {
            sprite_HP.width = (int)GetHpRatio(val);
        }

        void SetEffectGauge(float val)
        {
            sprite_Ef.width = (int)GetHpRatio(val);
        }

        float GetHpRatio(float var)
        {
            if (var > m_HPMax)
            {
                var = m_HPMax;
            }

            // Example: starting width 208 (so hp_sprite_max 200), max 1000 and value 500 give 8 +
            // 200 * 0.5 = 108; values above max clamp to the full 208.
            return min_size + hp_sprite_max * (var / m_HPMax);
        }
    }
}
