using System.Collections.Generic;
using UnityEngine;

namespace UnityChan
{
    // The script that swings the (dynamic bone) based on the physic(物理演算にもとづいた(動的span)が動くようにするスクリプト)
	public class SpringBone : MonoBehaviour
    {
        public bool base_bone = false;
        public SetColliderKind kind;
        public bool use_root_move = true;

        public Transform child;		// The child object the bone points to

        public float gravityScale = 0.25f;                  // This is to set the influence of gravity（重力の影響を設定する）
		public Vector3 boneAxis = new Vector3(-1.0f, 0, 0);		// The direction of the bone
		public float radius = 0.05f;				// The radius of the bone used for collision
		public float stiffnessForce = 0.01f;            // Stiffness: how strongly the bone returns to its original posture
		public float dragForce = 0.4f;              // The strength of acceleration and deceleration (such as inertia)
		private float springLength;			// The length of the bone
		private Quaternion localRotation;		// the former posture(元々の姿勢)
		private Transform trs;

        public float threshold = 0.05f;// The bone is only updated while the manager's dynamic ratio exceeds this value
        private Vector3 gravityVector = Vector3.zero;

		private	Vector3 chilPos;	// The target position of the bone
		private Vector3 currTipPos;	// The current tip position of the bone
		private Vector3 prevTipPos; // The former position(１つ前の位置)

        private Transform org;
        private List<SpringCollider> collider_list_ = new List<SpringCollider>();
        public float dynamic_ratio_ = 0f;// Blend ratio between the original rotation and the simulated rotation

        private bool is_init_ = false;

        public bool set_gravity=false;
        public float addGravity = 0f;
        private float initHeight;
        private float initForceTime = 0f;

        /// <summary>
        /// Each enable adds a strong return-to-pose push that decays to zero over 0.2 seconds and
        /// settles the bone after it appears.
        /// </summary>
        private void OnEnable()
        {
            initForceTime = 1.0f;
        }

        public void SetCollider( List<SpringCollider> collider_list) {
            collider_list_ = collider_list;
        }

		/// <summary>
		/// The ratio is updated on every call, but the rest pose and length are captured only once.
		/// </summary>
		public void Init( float dynamicRatio) {
            dynamic_ratio_ = dynamicRatio;
            if ( is_init_ == true) {return;}
            
            is_init_ = true;

			trs = transform;
			localRotation = trs.localRotation;
			// The rest length is kept fixed afterward; the tip is always projected back onto this
			// distance.
			springLength = Vector3.Distance(trs.position, child.position);
            currTipPos = child.position;
            prevTipPos = child.position;

            if (set_gravity)
            {
                // The rest height drop from bone to tip; gravity later pushes in proportion to how
                // far the current drop differs from it.
                initHeight = trs.position.y - currTipPos.y;
            }
        }

        /// <summary>
        /// Zeroing velocity by equating the previous and current tips stops the bone from swinging
        /// after a teleport.
        /// </summary>
        public void PositionReset() {
            prevTipPos = currTipPos = child.position;
        }

		public void UpdateSpring()
		{
            // Bones that were never initialised have no trs and are skipped.
            if( trs == null)
                return;

            initForceTime -= Time.deltaTime / 0.20f;
            
            if (initForceTime < 0)
            {
                initForceTime = 0;
            }


            float time_scale = Time.timeScale;
            org = trs;

            // Restores the rest pose first, so the target direction below comes from the animated
            // parent and not from last frame's result.
            trs.localRotation = Quaternion.identity * localRotation;

            // Squared real frame time, scaled by timeScale; a zero or negative timeScale counts as
            // 1 so the divisions below never divide by zero.
            float limitTime = RealTime.deltaTime * RealTime.deltaTime;
            limitTime *=  ( (time_scale > 0 ? time_scale : 1.0f));
            
            //the External Force influences the bone movement. For example, simple gravity（外部の力がボーン分は、移動に影響を与える。例として重力を使用）
            Vector3 externalForce = trs.rotation * boneAxis * (stiffnessForce + initForceTime) / limitTime;

            //consider the stiffness of bone movement, according to its last condition etc（ボーン分の移動予定位置を計算、前回の状態などから剛性を考慮）
            externalForce += (prevTipPos - currTipPos) * dragForce / limitTime;
            
            Vector3 force = currTipPos;

            //Verlet interpret more stable physical calculation（Verlet積分で、より安定した物理計算）
            currTipPos = currTipPos - prevTipPos + currTipPos + externalForce * limitTime + gravityVector;

            //keep the length between child and parent same all the time（親と子の距離を常に一定に保つ処理）
            prevTipPos = force;

            // Length constraint: the tip is pulled back onto the sphere of radius springLength
            // around the bone origin.
            currTipPos = (currTipPos - trs.position).normalized * springLength + trs.position;


            //Collision judgment process of bone and specified sphere（ボーンと指定した球の当たり判定の処理）
            if (collider_list_ != null)
            {
                foreach (SpringCollider c in collider_list_)
                {
                    if (c == null)
                    {
                        Debug.LogError("SpringCollider is Missing! ");
                    }
                    else
                    {
                        // The sum of both radii scaled by the bone's x scale; a tip within this
                        // distance is pushed onto the boundary and then length-constrained again.
                        float r = (radius + c.radius ) * trs.lossyScale.x;
                        if (Vector3.Distance(currTipPos, c.tf_.position) <= r)
                        {
                            // push the bone（ボーンを押し出す処理）
                            Vector3 normal = (currTipPos - c.tf_.position);
                            Vector3 posNormal = normal.normalized ;
                            currTipPos = c.tf_.position + posNormal * (r);
                            currTipPos = (currTipPos - trs.position).normalized * springLength + trs.position;
                        }
                    }
                }
            }
            
            //rotation process（回転処理）
            Vector3 direction = trs.TransformDirection(boneAxis);
            Quaternion rotation = Quaternion.FromToRotation( direction, (currTipPos - trs.position));
            Quaternion result_rotation = rotation * trs.rotation;
            // org is the same transform as trs, so this blends from the rest pose to the simulated
            // pose by dynamic_ratio_; 0 keeps the rest pose.
            trs.rotation = Quaternion.Lerp(org.rotation, result_rotation, dynamic_ratio_);

            // Gravity computed here takes effect on the next step.
            gravityVector = Vector3.zero;

            // Gravity
            if (set_gravity)
            {
                // For example, with initHeight 0.3, a current drop of 0.2 and gravityScale 0.25,
                // the downward pull is 0.025.
                float h = trs.position.y - currTipPos.y + addGravity;
                h = (initHeight - h) * gravityScale;
                gravityVector = Vector3.down * Mathf.Abs(h);
            }
        }
	}
}
