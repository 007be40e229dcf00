/*
 * Steps the spring-bone simulation once per LateUpdate through UpdateOrderController. Bones are
 * split into two lists by use_root_move. SpringUpdate temporarily moves the target transform
 * before stepping each list and restores it afterwards. The initializer's skirt position update
 * runs before the bone step and its skirt rotation update after it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UnityChan
{
	public class SpringManager : MonoBehaviour
    {
        /// <summary>
        /// OnUpdateClear sets this to null, which turns off the skirt calls in SpringUpdate.
        /// </summary>
        private SpringBoneInitializer initializer_ = null;
        private Transform target_ = null;
		public	float dynamicRatio = 1.0f;						// dynamic_ratio_（ダンピングの動きを調整するための係数）
        private List<SpringBone> move_spring_bone_list_ = new List<SpringBone>();
        private List<SpringBone> no_move_spring_bone_list_ = new List<SpringBone>();
		/// <summary>
		/// An offset added to the target's position while the root-move bones are stepped. Init
		/// resets it to zero.
		/// </summary>
		public	Vector3 springForce = new Vector3( 0.0f, -0.0001f, 0.0f);		// The force of the string that points in the specified direction（メッシュが指定方向に伸びるバネの力）
        /// <summary>
        /// Unlike springForce, this is an absolute position assigned to the target while the other
        /// bones are stepped. Init sets it to the target's current position.
        /// </summary>
        public Vector3 springForceMove = new Vector3(0.0f, -0.0001f, 0.0f);     // The force of the string that points in the specified direction（メッシュが指定方向に伸びるバネの力）

        public void springForceAdd( Vector3 force ) {
			springForce    += force;
            springForceMove += force;
        }

        public void PositionReset()
        {
            foreach ( var bone in move_spring_bone_list_ )
            {
                bone.PositionReset();
            }
            foreach (var bone in no_move_spring_bone_list_)
            {
                bone.PositionReset();
            }
        }

        public void Init( SpringBoneInitializer initializer , Transform target = null)
        {
            initializer_ = initializer;
            if (target == null)
            {
                target_ = initializer_.transform;
            }
            else {
                target_ = target;
            }
            move_spring_bone_list_.Clear();
            no_move_spring_bone_list_.Clear();
            springForce = Vector3.zero;
            springForceMove = target_.position;
            PositionReset();
        }

        public void OnUpdateClear() {
            initializer_ = null;
        }

        public void AddSpringBone( List<SpringBone> spring_bone_list) {
            foreach (var bone in spring_bone_list)
            {
                // RemoveSpringBone checks the same flag to find the list, so a bone's
                // use_root_move must not change while the bone is registered.
                if(bone.use_root_move)
                move_spring_bone_list_.Add(bone);
                else
                no_move_spring_bone_list_.Add(bone);
            }
        }

        public void RemoveSpringBone(List<SpringBone> spring_bone_list)
        {
            foreach (var bone in spring_bone_list)
            {
                // A removed bone loses its collider list, so its collision step is skipped until
                // SetCollider is called again.
                bone.SetCollider(null);
                if (bone.use_root_move)
                    move_spring_bone_list_.Remove(bone);
                else
                    no_move_spring_bone_list_.Remove(bone);
            }
        }

        void Start() {
            UpdateOrderController updot = GetComponent<UpdateOrderController>();
            if (updot == null)
            {
                updot = gameObject.AddComponent<UpdateOrderController>();
            }
            // Registers SpringUpdate as the late-update callback, adding the controller if the
            // object has none. This replaces any earlier SpringManagerUpdate handler.
            updot.SpringManagerUpdate = SpringUpdate;
        }

		// Update is called after all Animations
        public void SpringUpdate()
        {
            if ( initializer_ != null)
                initializer_.SkirtPositionUpdata();

            if ( dynamicRatio != 0 && target_ != null)
            {
                // Suppose the target is at (0,1,0) and springForce is (0,-0.0001,0). The root-move
                // bones then see the target at (0,0.9999,0), the other bones see it at
                // springForceMove, and afterwards the saved position bp is restored.
                Vector3 bp = target_.position;
                target_.position += springForce;
                UpdateSpringBone( move_spring_bone_list_);

                target_.position = springForceMove;
                UpdateSpringBone( no_move_spring_bone_list_);
                target_.position = bp;

            }

            if (initializer_ != null)
                initializer_.SkirtRotateUpdate();
        }

        private void UpdateSpringBone( List<SpringBone> spring_bone_list)
        {
            for (int i = 0; i < spring_bone_list.Count; ++i)
            {
                if (spring_bone_list[i] != null)
                {
                    // A bone is stepped only while dynamicRatio exceeds its threshold. With the
                    // defaults of 1.0 and 0.05 every bone updates, and a ratio of 0 skips the
                    // whole step above.
                    if (dynamicRatio > spring_bone_list[i].threshold)
                        spring_bone_list[i].UpdateSpring();
                }
            }
        }
    }
}
