using UnityEngine;

// defines a certain sized circumference of spheres (球の円周を指定した大きさの球の円弧の数分だけ定義)
namespace UnityChan
{
    /// <summary>
    /// A sphere that spring bones are pushed out of; radius is local and scaled by the bone's lossy
    /// x scale.
    /// </summary>
    public class SpringCollider : MonoBehaviour
    {
        public bool base_collider = false;
        public Transform tf_;
        public SetColliderKind kind = SetColliderKind.Body;

        public float radius = 0.5f;
        /// <summary>
        /// tf_ is cached in Awake, so bones read it only after this object has woken.
        /// </summary>
        void Awake() {
            tf_ = transform;
        }
    }
}
