/*
 * Shows the battle turn order as a row of pooled BattleOrderIcon objects, one per
 * CharacterControl, plus optional ghost icons that preview where a character would land after a
 * skill. Icon textures are loaded asynchronously from streaming assets, cached by sprite name, and
 * applied to every matching icon when they arrive. UpdateOrder first moves icons to slot i + 1. A
 * coroutine then waits for all movement to stop, shifts each icon back one slot, and refreshes the
 * attribute sprite. Deaths take the icon out of the dictionary at once, close the gap in slot
 * indices, and despawn it after its death animation. Each change resizes the line panel's clip
 * region to match the icon count.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle.UI
{
    public class BattleOrderIconManager : BattleUIBase
    {
        [SerializeField]
        private Transform window_anchor_;

        [SerializeField]
        private SpawnPool pool_;

        [SerializeField]
        private Transform body_; 

        [SerializeField]
        private Transform ghost_body_;

        [SerializeField]
        private Transform icon_prefab;

        [SerializeField]
        private UIPanel line_panel_;

        [SerializeField]
        private UISprite attribute_icon_sprite_;

        [SerializeField]
        private UISprite ghost_line_;

        /// <summary>
        /// Holds the effect spawned by SetFriendshipFireEffect until friendship_fire_col despawns
        /// it.
        /// </summary>
        Transform friendship_fire_effect_;

        [SerializeField]
        private Transform friendship_fire_effect_pref;

        /// <summary>
        /// Cache keyed by sprite name; a null value means a load for that name is still in flight.
        /// </summary>
        private Dictionary<string, Texture2D> texture_dic = new Dictionary<string, Texture2D>();
        /// <summary>
        /// One icon per living character; DeadOrderIcon removes the entry immediately.
        /// </summary>
        private Dictionary<CharacterControl, BattleOrderIcon> icon_dic_ = new Dictionary<CharacterControl, BattleOrderIcon>();
        /// <summary>
        /// Ghost icons shown now; SetGhostIcon clears this list before adding a new one, so it
        /// normally holds at most one.
        /// </summary>
        private List<BattleOrderIcon> ghost_icon_list_ = new List<BattleOrderIcon>();

        /// <summary>
        /// True from the moment the fire effect is spawned until it has finished moving and is
        /// despawned.
        /// </summary>
        private bool friendship_is_move_;
        public bool friendship_is_move { get { return friendship_is_move_; } }
        public Transform window_anchor { get { return window_anchor_; } }
        public GameObject body_object { get { return body_.gameObject; } }
        /// <summary>
        /// Makes Initialize run at most once.
        /// </summary>
        private bool init_;

        /// <summary>
        /// Turns button colliders on or off for both the regular icons and the ghost icons.
        /// </summary>
        public void ButtonEnable(bool active)
        {
            foreach (var icon in icon_dic_)
            {
                icon.Value.ButtonColliderEnable = active;
            }

            foreach (var icon in ghost_icon_list_)
            {
                icon.ButtonColliderEnable = active;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(List<OrderControl> list)
        {
            if (init_)
                return;

            init_ = true;
            // Slots start at 1 here, as UpdateOrder also places icons at i + 1 before its delayed
            // shift back one slot.
            int index = 1;
            foreach(var order in list)
            {
                IconCreate(index++, order.character_control);
            }
            // Requests one extra texture by fixed name; SetTexture only applies a texture to icons
            // whose character icon_sprite equals that name.
            LoadTexture("ch_action_icon_010001005");

            // Initialize sizes the clip with the full icon count, while the update paths pass
            // Count - 1.
            UpdatePanel(icon_dic_.Count);
        }

        //大連携中
        public void SetFriendshipEffect(bool active)
        {
            // The dictionary indexer throws KeyNotFoundException if the passive main character or
            // any chain member has no icon, for example after DeadOrderIcon removed it.
            icon_dic_[ui_control.battle_main.battle_state.passive_main_chara_].FriendshipEffectActive(active);

            foreach (CharacterControl ctrl in ui_control.battle_main.battle_state.chain_action_list_)
            {
                icon_dic_[ctrl].FriendshipEffectActive(active);
            }
        }

        //大連携　発動エフェクト動作
        public void SetFriendshipFireEffect(CharacterControl target)
        {
            // Set before spawning so anyone polling friendship_is_move sees true for the whole
            // sequence.
            friendship_is_move_ = true;

            friendship_fire_effect_ = pool_.Spawn(friendship_fire_effect_pref);
            friendship_fire_effect_.parent = icon_dic_[target].icon_centor_anchor_;
            // Placed 100 units above the target icon's centre anchor, in that anchor's local
            // space.
            friendship_fire_effect_.localPosition = Vector3.up * 100;

            StartCoroutine(friendship_fire_col());
        }

        //大連携　発動エフェクト動作コルチン
        private IEnumerator friendship_fire_col()
        {
            
            // Timeline: first sound at 0.15 s, second at 1.0 s, then the effect flies to the chain
            // bonus body and is despawned once its spring stops.
            yield return new WaitForSeconds(0.15f);
            GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_56", false);

            yield return new WaitForSeconds(0.85f);
            GameSystem.instance.sound_ctrl.PlaySE("se_qu_00_000_57", false);

            var move = friendship_fire_effect_.GetComponent<MoveToTransform>();
            move.SetTarget(ui_control.chain_bonus_controller.body.transform);

            // is_moving reflects SpringPosition.enabled, so this loop ends when the spring
            // disables itself.
            while (move.is_moving)
                yield return null;

            friendship_is_move_ = false;

            pool_.Despawn(friendship_fire_effect_);
        }

        /// <summary>
        /// ゴーストーアイコンの生成
        /// </summary>
        public void SetGhostIcon(CharacterControl chara, MotionParam skill)
        {
            // The previous ghost is removed first, so only the newest preview is shown.
            DeleteGhostIcon();

            List<BattleOrderIcon> sort_list = new List<BattleOrderIcon>(icon_dic_.Values);
            // Ascending by wait_time: waits 30, 10, 20 become 10, 20, 30.
            sort_list.Sort((a, b) =>
            {
                return a.wait_time - b.wait_time;
            });

            var ghost_icon = GhostIconCreate(chara, skill);
            int insert_pos = 0;
            // Scans from the back for the last icon waiting less than the ghost. With sorted waits
            // 10, 20, 30 and a ghost of 25, i = 2 fails and i = 1 matches, so insert_pos = 1. If
            // no entry from index 1 up matches, insert_pos stays 0.
            for (int i = sort_list.Count - 1; i > 0; i--)
            {
                if (sort_list[i].wait_time < ghost_icon.wait_time)
                {
                    insert_pos = i;
                    break;
                }
            }

            // The line grows 100 units per slot, the same step as LINE_SIZE, so insert_pos 1 gives
            // width 100.
            ghost_line_.width = insert_pos * 100;

            ghost_icon.SetIndexPosition(insert_pos, true);
        }

        /// <summary>
        /// ゴーストアイコン削除
        /// </summary>
        public void DeleteGhostIcon()
        {
            // Each ghost plays Dead before its transform goes back to the pool.
            foreach (var ghost_icon in ghost_icon_list_)
            {
                ghost_icon.Dead();
                pool_.Despawn(ghost_icon.cached_transform);
            }
            ghost_icon_list_.Clear();
            ghost_line_.width = 0;
        }

        /// <summary>
        /// 値を更新
        /// </summary>
        public void UpdateIcon(CharacterControl chara)
        {
            // Characters without an icon are skipped, but the panel is still resized.
            if (icon_dic_.ContainsKey(chara))
            {
                icon_dic_[chara].wait_time = chara.order_control.wait_time;
                icon_dic_[chara].UpdateWaitTime();
                icon_dic_[chara].UpdateWaitProgless();
                
                // A chage_turn of 1 or more starts the charge effect; 0 or less hides it.
                if(chara.order_control.chage_turn >= 1)
                {
                    icon_dic_[chara].ChageEffectInit();
                }
                else
                {
                    icon_dic_[chara].ChageEffectRender(false);
                }
            }

            UpdatePanel(icon_dic_.Count - 1);
        }

        /// <summary>
        /// 順番を更新
        /// </summary>
        public void UpdateOrder(List<OrderControl> list)
        {
            // Icons move to slot i + 1, one slot right of where they end up; UpdateCoroutine later
            // shifts every icon back by one.
            for (int i = 0; i < list.Count; i++)
            {
                if (icon_dic_.ContainsKey(list[i].character_control))
                {
                    icon_dic_[list[i].character_control].wait_time = list[i].wait_time;
                    icon_dic_[list[i].character_control].MoveToIndexPosition(i + 1, false);
                }
                else
                {
                    // A newly seen character is created at slot i + 1, the same slot used for
                    // existing icons in this loop.
                    IconCreate(i + 1, list[i].character_control);
                }
            }
            UpdatePanel(icon_dic_.Count - 1);
            // Passes a copy, so the caller can change its list while the coroutine is still
            // waiting.
            StartCoroutine(UpdateCoroutine(new List<OrderControl>(list)));
        }
        
        /// <summary>
        /// 死亡
        /// </summary>
        public void DeadOrderIcon(CharacterControl chara)
        {
            // Unknown characters are ignored. A second call for the same character is a no-op
            // because deadCoroutine removes the entry before its first yield.
            if (icon_dic_.ContainsKey(chara))
            {
                icon_dic_[chara].ChageEffectDestroy();
                StartCoroutine(deadCoroutine(chara));
            }
        }

        /// <summary>
        /// アイコンの作成
        /// </summary>
        private BattleOrderIcon IconCreate(int index, CharacterControl chara)
        {
            // Pooled instances are reparented under body_ and have their scale reset before reuse.
            BattleOrderIcon icon = pool_.Spawn(icon_prefab).GetComponent<BattleOrderIcon>();
            icon.cached_transform.parent = body_;
            icon.cached_transform.localScale = Vector3.one;
            icon.character_icon = true;
            icon.ghost_icon = false;
            icon.IconSpriteSet(chara);
            // Regular icons use scale 0.7 and ghosts use 0.6.
            icon.SetCharaIconScale(0.7f);
            icon.reset();
            icon.wait_time = chara.order_control.wait_time;
            icon.SetIndexPosition(index, false);

            // Dictionary.Add throws ArgumentException on a duplicate character; callers create
            // icons only for characters not yet in the dictionary.
            icon_dic_.Add(chara, icon);
            // The texture is requested after the icon is registered, so a cached texture can find
            // this icon in SetTexture.
            LoadTexture(chara.CharaParam.icon_sprite);

            return icon;
        }

        /// <summary>
        /// ゴーストアイコンの作成
        /// </summary>
        private BattleOrderIcon GhostIconCreate(CharacterControl chara, MotionParam param)
        {
            BattleOrderIcon icon = pool_.Spawn(icon_prefab).GetComponent<BattleOrderIcon>();
            icon.cached_transform.parent = ghost_body_;
            icon.cached_transform.localScale = Vector3.one;
            icon.ghost_icon = true;
            icon.character_icon = true;
            icon.IconSpriteSet(chara);
            // The ghost's wait comes from the time line controller, given the character and the
            // skill's wait time.
            icon.wait_time = chara.GetManager.battle_main.battle_system_control.time_line_controller.GetSkillWaitTime(chara,param.SkillWaitTime);
            // Added to the list before LoadTexture, so a cache hit applies the texture to this
            // ghost at once.
            ghost_icon_list_.Add(icon);
            LoadTexture(chara.CharaParam.icon_sprite);
            icon.reset();
            icon.SetCharaIconScale(0.6f);
            return icon;
        }

        private void LoadTexture(string target)
        {
            // On a cache hit the texture is applied immediately. If the cached value is still
            // null, SetTexture returns and the pending callback applies it later.
            if (texture_dic.ContainsKey(target))
            {
                SetTexture(target, texture_dic[target]);
                return;
            }
            else
            {
                // The null placeholder stops a second load for the same name while the first is
                // pending.
                texture_dic.Add(target, null);
                LoadStreamingAssets m_LoadAsset = new LoadStreamingAssets();
                StartCoroutine(m_LoadAsset.ReadTextureOnStreamingAssets(ELEMEN_PATH, target, (txture) =>
                {
                    // テクスチャが非同期で取得できた場合に呼ばれます
                    texture_dic[target] = txture;
                    SetTexture(target, txture);

                    return;
                }));
            }
        }

        private void UpdatePanel( int count)
        {
            // NGUI clip region (centre x, centre y, width, height), using integer math. For count
            // 3: x = 300 / -2 - 50 = -200, y = 50, width = 300, height = 50.
            line_panel_.baseClipRegion = new Vector4(count * LINE_SIZE / -2 - LINE_SIZE / 2, LINE_SIZE / 2, count * LINE_SIZE, LINE_SIZE / 2);
        }

        private void SetTexture(string tex_name, Texture2D tex)
        {
            // Ignores null, which covers the placeholder stored while loading.
            if (tex == null)
                return;

            // Every ghost and regular icon sharing the sprite name gets the texture, so one load
            // serves them all.
            foreach (var ghost_icon in ghost_icon_list_)
            {
                if(ghost_icon.target_.CharaParam.icon_sprite == tex_name)
                {
                    ghost_icon.SetIcon(tex);
                }
            }

            foreach(var icon in icon_dic_)
            {
                if(icon.Value.target_.CharaParam.icon_sprite == tex_name)
                {
                    icon.Value.SetIcon(tex);
                }
            }
        }

        /// <summary>
        /// 順番を更新するコルチン
        /// </summary>
        private IEnumerator UpdateCoroutine(List<OrderControl> list)
        {
            // Hidden while icons move; IconChange shows it again at the end.
            attribute_icon_sprite_.gameObject.SetActive(false);

            // Polls once per frame until no icon reports is_move.
            while (true)
            {
                bool end = true;
                foreach (var icon in icon_dic_.Values)
                {
                    if (icon.is_move)
                    {
                        end = false;
                    }
                }

                if (end)
                    break;

                yield return null;
            }

            yield return new WaitForSeconds(0.15f);

            for (int i = 0; i < list.Count; i++)
            {
                if (icon_dic_.ContainsKey(list[i].character_control))
                {
                    // Shifts each listed icon one slot left from its current index, so an icon
                    // placed at slot 2 settles at slot 1.
                    icon_dic_[list[i].character_control].MoveToIndexPosition(icon_dic_[list[i].character_control].current_pos_index - 1, false);
                }
            }

            //画像変更
            IconChange();
        }

        /// <summary>
        /// 死亡処理
        /// </summary>
        private IEnumerator deadCoroutine(CharacterControl target_ctrl)
        {
            // Removed before the first yield, so other calls see the character as gone
            // immediately.
            BattleOrderIcon dead_icon = icon_dic_[target_ctrl];
            icon_dic_.Remove(target_ctrl);
            var dead_pos = dead_icon.current_pos_index;
            dead_icon.Dead();

            // Closes the gap: if the dead icon was at slot 2 and others are at 1, 3 and 4, they
            // become 1, 2 and 3.
            foreach (var icon in icon_dic_.Values)
            {
                if (icon.current_pos_index > dead_pos)
                {
                    icon.current_pos_index -= 1;
                }
            }

            // Waits for the death animation to report is_end before returning the icon to the
            // pool.
            while (!dead_icon.is_end)
            {
                yield return null;
            }

            pool_.Despawn(dead_icon.cached_transform);
            // Clears the character reference so the pooled instance does not keep it.
            dead_icon.target_ = null;
            UpdatePanel(icon_dic_.Count - 1);
            foreach (var icon in icon_dic_.Values)
                icon.MoveToIndexPosition(icon.current_pos_index, false);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Start()
        {
            // Subscribes when the menu closes; OnSceneChange removes the same handler.
            ui_control.menu_control.callBack_close += WaitTimeCallBack;
            base.Start();
        }

        /// <summary>
        /// シーン変更時に実行
        /// </summary>
        public override void OnSceneChange()
        {
            var button_manager = GameSystem.instance.button_manager;
            foreach (var icon in icon_dic_)
            {
                // Unregisters each regular icon's button from the global button manager.
                button_manager.RemoveButton(icon.Value.button_);
            }
            ui_control.menu_control.callBack_close -= WaitTimeCallBack;
        }

        /// <summary>
        /// Applies the user's show_battle_wait_time setting to every icon and to the command menu.
        /// </summary>
        private void WaitTimeCallBack()
        {
            bool flag = false;
            if (GameSystem.instance.data_system.user_param.show_battle_wait_time)
                flag = true;
            else
                flag = false;

            foreach (var icon in icon_dic_.Values)
                icon.WaitTimeRender(flag);

            if (ui_control != null)

                ui_control.command_battle_menu_manager.WaitTimeRender(flag);
        }

        /// <summary>
        /// 画像変更
        /// </summary>
        private void IconChange()
        {
            // The sprite name uses the acting character's attack attribute as two digits, so
            // attribute 3 gives battle_elements_icon_03.
            CharacterControl active = ui_control.battle_main.battle_state.action_chara_;

            //画像入れ替え

            attribute_icon_sprite_.gameObject.SetActive(true);
            
            string element_icon_name = "battle_elements_icon_" + ((int)active.CharaParam.attribute_attack_).ToString("D2");
            attribute_icon_sprite_.spriteName = element_icon_name;
        }

        #region constanst
        /// <summary>パス</summary>
        private const string ELEMEN_PATH = "data/battleordericon/";
        /// <summary>ラインの横幅</summary>
        private const int LINE_SIZE = 100;
        #endregion
    }
}
