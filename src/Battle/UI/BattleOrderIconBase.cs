/*
 * Places turn-order icons by slot index, with each slot 100 units further left, either instantly
 * or by a per-frame slide coroutine. Both paths store the new index before SetDepth, because
 * widget depth is computed from it, giving icons in later slots higher depth. Any running slide is
 * stopped before a new placement. Subclasses override MoveEnd to react once a slide has finished,
 * and is_move is true only while a slide is under way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Battle.UI
{
    /// <summary>
    /// アイコン別物共通処理(移動,登録,Widget処理)
    /// </summary>
    public class BattleOrderIconBase : MonoBehaviour
    {
        private const float MOVE_SPEED = 40f;
        private const float REV_MOVE_SPEED = 20f;
        public const int MOVE_LENGHT = 100;
        private const int DEFAULT_DEPTH = 30;
        private const int GHOST_ADD_DEPTH = 10;
        /// <summary>
        /// Running slide coroutine; stopped before any new placement so two slides never write the
        /// position at once.
        /// </summary>
        IEnumerator move_col;
        bool move_ = false;
        UnityEngine.Transform cached_transform_;

        /// <summary>キャッシュTransform</summary>
        public UnityEngine.Transform cached_transform
        {
            get
            {
                if (cached_transform_ == null)
                {
                    cached_transform_ = transform;
                }
                return cached_transform_;
            }
        }

        /// <summary>
        /// 現在移動中か（true:移動中。false移動終了）
        /// </summary>
        public bool is_move
        {
            get { return move_; }
        }

        /// <summary>
        /// 現在のインデックスポジション
        /// </summary>
        protected int current_pos_index_ = -1;
        public int current_pos_index
        {
            get { return current_pos_index_; }
            set { current_pos_index_ = value; }
        }

        /// <summary>
        /// 指定した位置に配置
        /// </summary>
        public virtual void SetIndexPosition(int index, bool ghost_flag , int y_index=0)
        {
            if (move_col != null)
            {
                StopCoroutine(move_col);
            }

            current_pos_index_ = index;
            SetDepth(ghost_flag);
            // Example: index 3 with y_index 1 gives (-300, 40, 0); MOVE_SPEED doubles as the
            // vertical step here.
            cached_transform.localPosition = Vector3.left * MOVE_LENGHT * index + Vector3.up * MOVE_SPEED * y_index;
            move_ = false;
        }

        /// <summary>
        /// 指定のインデックスに移動
        /// </summary>
        public virtual void MoveToIndexPosition(int index ,bool ghost_flag)
        {
			// gameobjectがアクティブじゃないと
			// StartCoroutineメソッドは使えないらしい
			if (gameObject.activeInHierarchy == false)
			{
				// 移動先にアイコンを即時セットする
				SetIndexPosition(index, ghost_flag);

			}else{ 

	            // Heading to a lower index means moving right, which uses the slower
	            // REV_MOVE_SPEED.
	            bool right = (current_pos_index_ > index);

	            current_pos_index_ = index;
	            SetDepth(ghost_flag);

	            if (move_col != null)
	            {
	                StopCoroutine(move_col);
	            }
	            // The target has no vertical part, so a y_index offset set earlier ends at 0 when
	            // the slide finishes.
	            move_col = MoveIndexCoroutine(Vector3.left * MOVE_LENGHT * index, right);
				StartCoroutine(move_col);
			}
        }

        private IEnumerator MoveIndexCoroutine(Vector3 to_move, bool right)
        {
            Vector3 current_pos = cached_transform.localPosition;

            float frame = 0.0f;
            if (right == true)
            {
                var pos = cached_transform.localPosition;
                // Frame budget at time scale 1: from x -300 to -100 moving right takes 200/20 = 10
                // frames; the same distance leftward takes 200/40 = 5.
                frame = Mathf.Abs(pos.x - to_move.x) / REV_MOVE_SPEED;
            }
            else
            {
                frame = Mathf.Abs(cached_transform.localPosition.x - to_move.x) / MOVE_SPEED;
            }
            // Each frame moves speed × timeScale and spends timeScale of the budget, so the
            // position reaches the target as the budget runs out; at time scale 0 the loop waits.
            // With zero distance the body never runs, move_ stays false and MoveEnd runs at once.
            while (frame > 0.0f)
            {
                move_ = true;

                if (right == true)
                {
                    current_pos.x = Mathf.MoveTowards(current_pos.x, to_move.x, REV_MOVE_SPEED * Time.timeScale);
                }
                else
                {
                    current_pos.x = Mathf.MoveTowards(current_pos.x, to_move.x, MOVE_SPEED * Time.timeScale);
                }
                cached_transform.localPosition = current_pos;
                frame -= 1.0f * Time.timeScale;
                yield return null;
            }
            // Snaps exactly onto the target before the hook runs.
            cached_transform.localPosition = to_move;
            MoveEnd();
            move_ = false;
        }

        protected virtual void MoveEnd()
        {
        }

        protected void SetDepth(bool ghost_flag)
        {
            // Example: index 2 with three widgets gives depths 50, 51, 52, or 60, 61, 62 for a
            // ghost; widgets are numbered in list order.
            int ghost_add_depth = GHOST_ADD_DEPTH * current_pos_index_;
            int widget_index = 0;
            foreach (var widget in wiget_list_)
            {
                if (ghost_flag == false)
                {
                    widget.depth = DEFAULT_DEPTH + ghost_add_depth + widget_index++;
                }
                else
                {
                    widget.depth = DEFAULT_DEPTH + GHOST_ADD_DEPTH + ghost_add_depth + widget_index++;
                }
            }
        }
        [SerializeField]
        List<UIWidget> wiget_list_ = new List<UIWidget>();

        void Awake()
        {
            // The getter also fills this if a place is set before Awake runs.
            this.cached_transform_ = transform;
        }
    }
}
