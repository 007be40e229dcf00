/*
 * Drives one character's icon in the battle turn-order bar. IconSpriteSet binds a character and
 * picks the frame tint, the identifier label, the boss background and whether wait-time text is
 * shown. The base class places or slides the icon by slot index, and the overrides here refresh
 * the wait-time number and gauge around each move. Slot 0 is special: arriving there plays the
 * scale animation, leaving reverses it, and a non-ghost icon there shows a full gauge. Charge and
 * friendship effects are cloned on first use and afterwards only toggled.
 */
using UnityEngine;

namespace Battle.UI
{
    public class BattleOrderIcon : BattleOrderIconBase
    {
        /// <summary>
        /// Wait time that empties the gauge; SetWaitProgless maps 0..450 onto fillAmount 1..0.
        /// </summary>
        const int MAX_PROGRESS = 450;
        public Transform icon_centor_anchor_;

        public CharacterControl target_;

        /// <summary>
        /// Set from outside through wait_time and read only when UpdateWaitTime or a gauge update
        /// runs, so changing it alone updates nothing on screen.
        /// </summary>
        int wait_time_;

        [SerializeField]
        public Common.UI.ButtonObj button_;

        /// <summary>後光アニメ</summary>
        [SerializeField]
        AlphaAnimation halation_anime_;

        /// <summary>キャラアイコン</summary>
        [SerializeField]
        GameObject chara_icon_;

        /// <summary>ゴーストアイコン</summary>
        [SerializeField]
        GameObject ghost_icon_;

        /// <summary>このアイコンがゼロ位置にいく場合アイコン処理終了</summary>
        public bool is_end
        {
            get
            {
                bool result = true;
                // Parsed as alpha_anime_.isEnd() && (icon_scale_anime_.isEnd() == true), so both
                // animations must have finished.
                return alpha_anime_.isEnd() && icon_scale_anime_.isEnd() == result;
            }
        }

        /// <summary>
        /// 速度
        /// </summary>
        public int wait_time
        {
            get { return wait_time_; }
            set { wait_time_ = value; }
        }

        /// <summary>
        /// キャラアイコン表示処理
        /// </summary>
        public bool character_icon
        {
            set { chara_icon_.SetActive(value); }
        }

        /// <summary>
        /// ゴーストアイコン表示処理
        /// </summary>
        public bool ghost_icon
        {
            get
            {
                return this.ghost_icon_.activeSelf;
            }
            set
            {
                ghost_icon_.SetActive(value);
                // The halation animation is started only when the ghost icon is turned on; turning
                // it off leaves the animation as it is.
                if (value == true)
                {
                    halation_anime_.play();
                }
            }
        }

        public void SetCharaIconScale(float scale)
        {
            chara_icon_.transform.localScale = Vector3.one * scale;
        }
        
        /// <summary>
        /// 識別ラベル表示処理
        /// </summary>
        public bool indentify_text
        {
            get
            {
                return this.indentify_text_.gameObject.activeSelf;
            }
            set
            {
                indentify_text_.gameObject.SetActive(value);
            }
        }

        public bool ButtonColliderEnable
        {
            set { button_collider_.enabled = value; }
        }

        /// <summary>
        /// Rewinds the fade and scale animations that Dead starts, so the icon can be shown again.
        /// </summary>
        public void reset()
        {
            alpha_anime_.reset();
            icon_scale_anime_.reset();
        }

        public void Dead()
        {
            alpha_anime_.play();
            icon_scale_anime_.play();
        }

        /// <summary>
        /// Must run before SetEnemyIconIdentify and SkillInformationWindowOpen, which read target_.
        /// Frame tint follows SimpleKind, but the label checks KIND first: only an exact kFriend
        /// gets the support label, and any other non-enemy kind hides it.
        /// </summary>
        public void IconSpriteSet(CharacterControl target)
        {
            target_ = target;
            if (target.SimpleKind() == CharacterSimpleKind.kFriend)
            {
                wait_time_progress_frame_.color = new Color(181.0f / 255.0f, 237.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            else
            {
                wait_time_progress_frame_.color = new Color(1.0f, 178.0f / 255.0f, 178.0f / 255.0f, 1.0f);
            }

            if (target.KIND == CharacterKind.kFriend)
            {
                SetFriendIconIdentify();
            }
            else if(target.SimpleKind() == CharacterSimpleKind.kEnemy)
            {
                SetEnemyIconIdentify();
            }
            else
            {
                this.indentify_text = false;
            }

            if(target.KIND == CharacterKind.kBoss)
            {
                BackGroundSprite(true);
            }
            else
            {
                BackGroundSprite(false);
            }
            // Hides the charge-effect template; ChageEffectInit turns it back on just before
            // cloning so the clone starts active.
            chage_effect_prefab.gameObject.SetActive(false);

            // Wait-time numbers follow the user's display setting.
            if (GameSystem.instance.data_system.user_param.show_battle_wait_time)
            {
                WaitTimeRender(true);
            }
            else
            {
                WaitTimeRender(false);
            }

        }

        public void SetEnemyIconIdentify()
        {
            if (target_ == null)
            {
                return;
            }
            // PvP enemies always get the fixed letter; other enemies show their identifier only
            // when it is non-empty, otherwise the label is hidden.
            if (target_.KIND == CharacterKind.kPvpEnemy)
            {
                this.indentify_text = true;
                indentify_text_.text = "E";
            }
            else if (target_.CharaParam.identifier != string.Empty)
            {
                this.indentify_text = true;
                var id = target_.CharaParam.identifier;
                indentify_text_.text = id;
            }
            else
            {
                indentify_text = false;
            }
        }

        public void SetFriendIconIdentify()
        {
            this.indentify_text = true;
            indentify_text_.text = "サポート";
        }
        public void BackGroundSprite(bool flag){
            background_sprite.SetActive(flag);
        }
        /// <summary>
        /// 指定のインデックスに移動
        /// </summary>
        public override void MoveToIndexPosition(int index, bool ghost_flag)
        {
            // Only the text is refreshed here; the gauge is refreshed by MoveEnd when the slide
            // finishes, or at once through SetIndexPosition if the object is inactive.
            UpdateWaitTime();

            //回避行動した時にwaitゲージを増やす。
            if (current_pos_index < index)
            {
                // A larger index means the icon is pushed back in the order, so the gauge is set
                // from wait_time_ right away instead of waiting for MoveEnd.
                SetWaitProgless = wait_time_;
            }

            //移動終了時に待機時間アイコンを更新する。
            if (current_pos_index == 0 && index != 0)
            {
                // These checks still see the old index because base.MoveToIndexPosition stores the
                // new one only at the end of this method; leaving slot 0 shrinks the icon back,
                // reaching it enlarges it.
                icon_scale_anime_.reverse();
            }

            if(index == 0 && current_pos_index != 0)
            {
                icon_scale_anime_.play();
            }
            base.MoveToIndexPosition(index, ghost_flag);
        }
        
        /// <summary>
        /// 実際の待機時間表示更新
        /// </summary>
        public void UpdateWaitTime()
        {
            wait_time_text_.text = wait_time_.ToString();
        }

        /// <summary>
        /// 速度ゲージ更新
        /// </summary>
        public void UpdateWaitProgless()
        {
            // Example: an icon at slot 0 without a ghost gets SetWaitProgless 0, a full gauge;
            // anywhere else, wait_time_ 90 gives 1 - 90/450 = 0.8.
            if (current_pos_index_ == 0 && ghost_icon_.activeSelf == false)
            {
                SetWaitProgless = 0;
            }
            else
            {
                SetWaitProgless = wait_time_;
            }
        }
        /// <summary>
        /// 移動終了
        /// </summary>
        protected override void MoveEnd()
        {
            // Called by the base coroutine after the icon has snapped to its target, so the gauge
            // reflects the final slot.
            UpdateWaitProgless();
        }

        /// <summary>
        /// アイコンをセットする
        /// </summary>
        public void SetIcon(Texture2D texture)
        {
            texture_.enabled = true;
            texture_.mainTexture = texture;
        }

        /// <summary>
        /// インデックスポジションセット
        /// </summary>
        public override void SetIndexPosition(int index ,bool ghost_flag, int y_index=0 )
        {
            // Uses the ghost object's own active state, not ghost_flag.
            if (index == 0 && ghost_icon == false)
            {
                //拡大→縮小の切り替えのアクションのために入れてます
                icon_scale_anime_.resetEnd();
                chara_icon_.transform.localScale = Vector3.one;
            }
            // The gauge check here reads current_pos_index_ before base.SetIndexPosition stores
            // the new index.
            UpdateWaitTime();
            UpdateWaitProgless();
            base.SetIndexPosition(index, ghost_flag, y_index);
        }


        public void WaitTimeRender(bool render_flag)
        {
            this.wait_time_text_.gameObject.SetActive(render_flag);
        }

        public void SkillInformationWindowOpen()
        {
            // Opens the skill window for the character bound by IconSpriteSet.
            target_.GetManager.battle_main.ui_control.skill_information_controller.Open(target_);
        }

        #region revert
        /// <summary>
        /// 速度ゲージ更新
        /// </summary>
        int SetWaitProgless
        {
            set
            {
                // Example: value 225 gives 1 - 225/450 = 0.5; value 0 gives a full gauge.
                wait_time_progress_.fillAmount = 1 - (((float)value) / MAX_PROGRESS);
            }
        }
        #endregion

        #region ChageEffect

        [SerializeField]
        private GameObject chage_effect_prefab;
        private GameObject chage_effect;

        [SerializeField]
        private Transform chage_effect_adjustTransform;

        /// <summary>
        /// 敵のチャージ表示用プレファブ初期化
        /// </summary>
        public void ChageEffectInit()
        {
            //敵に入れるオブジェクトが未生成の場合
            if (chage_effect == null)
            {
                //敵に入れるオブジェクトの表示
                chage_effect_prefab.gameObject.SetActive(true);
                //敵に入れるオブジェクトの生成
                chage_effect = Instantiate(chage_effect_prefab);
                //敵に入れるオブジェクトの登録
                chage_effect.transform.parent = chage_effect_adjustTransform;
                //敵に入れるオブジェクトの初期位置設定
                chage_effect.gameObject.transform.localPosition = new Vector3(0, 0, 1);
            }
            //敵に入れるオブジェクトが生成済みの場合
            else
            {
                // Later calls only re-show the existing clone; after ChageEffectDestroy the
                // destroyed clone compares equal to null in Unity, so the next call clones again.
                chage_effect.gameObject.SetActive(true);
            }
        }

        [SerializeField]
        private Transform friendship_effect_prefab;
        private Transform friendship_effect_;

        public void FriendshipEffectActive(bool active)
        {
            // The effect is cloned only on the first request to show it; a hide request before
            // that does nothing. Once created it sits at the icon centre with zero offset and unit
            // scale.
            if (active == true && friendship_effect_ == null)
            {
                friendship_effect_ = Instantiate(friendship_effect_prefab);
                friendship_effect_.parent = icon_centor_anchor_;
                friendship_effect_.localPosition = Vector3.zero;
                friendship_effect_.localScale = Vector3.one;
            }
            if (friendship_effect_ != null)
            {
                friendship_effect_.gameObject.SetActive(active);
            }
        }


        /// <summary>
        /// 敵のチャージ表示用プレファブ表示管理
        /// </summary>
        public void ChageEffectRender(bool render)
        {
            //敵に入れるオブジェクトが生成されている場合
            if (chage_effect != null)
            {
                //敵に入れるオブジェクトの表示を管理
                chage_effect.gameObject.SetActive(render);
            }
        }

        /// <summary>
        /// 敵のチャージ表示用プレファブの破棄
        /// </summary>
        public void ChageEffectDestroy()
        {
            //敵に入れるオブジェクトが生成されている場合
            if (chage_effect != null)
            {
                //敵に入れているオブジェクトの削除
                Destroy(chage_effect);
            }
        }
        #endregion

        [SerializeField]
        UITexture texture_;

        [SerializeField]
        UILabel indentify_text_;

        [SerializeField]
        UILabel wait_time_text_;

        /// <summary>
        /// Fill sprite written only through SetWaitProgless.
        /// </summary>
        [SerializeField]
        UISprite wait_time_progress_;

        /// <summary>
        /// Frame tinted by side in IconSpriteSet.
        /// </summary>
        [SerializeField]
        UISprite wait_time_progress_frame_;

        /// <summary>消去、追加</summary>
        [SerializeField]
        AlphaAnimation alpha_anime_;

        /// <summary>スケーリングアニメーション</summary>
        [SerializeField]
        ScaleAnimation icon_scale_anime_;

        [SerializeField]
        private Collider button_collider_;

        [SerializeField]
        private GameObject background_sprite;
    }
}
