using UnityEngine;

/// <summary>
/// 首の追従
/// Turns the head (its bending segments) toward a target transform or a world position, eased,
/// plus a tilt of its own (AngleZ). Run after the animation by UpdateOrderController through
/// HeadLook. AngleH and AngleV hold the current turn and pitch, so a new model can take them
/// over.
/// </summary>
public class HeadLookController : MonoBehaviour
{
	/// <summary>
	/// The body the angles are measured in.
	/// </summary>
	[System.NonSerialized]
	public Transform rootNode;

	public BendingSegment[] segments = new BendingSegment[0];

	/// <summary>
	/// The body's forward direction in rootNode space.
	/// </summary>
	public Vector3 headLookVector = Vector3.forward;

	/// <summary>
	/// The body's up direction in rootNode space.
	/// </summary>
	public Vector3 headUpVector = Vector3.up;

	/// <summary>
	/// When true the segments start each frame from their rest pose instead of the animated one.
	/// </summary>
	public bool overrideAnimation = false;

	/// <summary>Current turn (degrees, right positive).</summary>
	public float AngleH;
	/// <summary>Current pitch (degrees, up positive).</summary>
	public float AngleV;
	/// <summary>Neck tilt (degrees), set from outside.</summary>
	public float AngleZ;

	private Transform target_;
	private Vector3 target_positon_ = Vector3.zero;
	private bool use_position_ = false;
	private Quaternion[] rest_rotations_ = new Quaternion[0];

	/// <summary>
	/// Per segment, the pose before the last bend and the pose the bend left; when nothing
	/// (no animation) has posed the bone since, the bend is taken back before the next one, so
	/// bends never pile up.
	/// </summary>
	private Quaternion[] unbent_rotations_ = new Quaternion[0];
	private Quaternion[] bent_rotations_ = new Quaternion[0];

	/// <summary>
	/// The transform looked at; setting it (null too) forgets a position set before, so null
	/// means looking ahead.
	/// </summary>
	public Transform target
	{
		get { return target_; }
		set
		{
			target_ = value;
			use_position_ = false;
		}
	}

	/// <summary>
	/// World position looked at while no target transform is set.
	/// </summary>
	public Vector3 target_positon
	{
		get { return target_positon_; }
		set
		{
			target_positon_ = value;
			use_position_ = true;
		}
	}

	/// <summary>
	/// Takes the rest pose of the segments; call once the segments are set.
	/// </summary>
	public void Init()
	{
		if (rootNode == null)
		{
			rootNode = transform;
		}
		rest_rotations_ = new Quaternion[segments.Length];
		unbent_rotations_ = new Quaternion[segments.Length];
		bent_rotations_ = new Quaternion[segments.Length];
		for (int i = 0; i < segments.Length; i++)
		{
			Transform bone = segments[i] != null ? segments[i].lastTransform : null;
			rest_rotations_[i] = bone != null ? bone.localRotation : Quaternion.identity;
			unbent_rotations_[i] = rest_rotations_[i];
			bent_rotations_[i] = rest_rotations_[i];
		}
	}

	/// <summary>
	/// One step of the look: eases the angles toward the target and bends the segments.
	/// </summary>
	public void HeadLook()
	{
		if (rootNode == null || segments == null)
		{
			return;
		}
		if (rest_rotations_.Length != segments.Length)
		{
			Init();
		}

		for (int i = 0; i < segments.Length; i++)
		{
			BendingSegment segment = segments[i];
			if (segment == null || segment.lastTransform == null)
			{
				continue;
			}
			Transform bone = segment.lastTransform;
			if (overrideAnimation)
			{
				bone.localRotation = rest_rotations_[i];
			}
			else if (bone.localRotation == bent_rotations_[i])
			{
				bone.localRotation = unbent_rotations_[i];
			}
			unbent_rotations_[i] = bone.localRotation;

			// The angles wanted: toward the target, else straight ahead.
			float wanted_h = 0f;
			float wanted_v = 0f;
			if (target_ != null || use_position_)
			{
				Vector3 look_pos = target_ != null ? target_.position : target_positon_;
				Vector3 dir = rootNode.InverseTransformDirection(look_pos - bone.position);
				if (dir.sqrMagnitude > 0.0001f)
				{
					Vector3 forward = headLookVector.normalized;
					Vector3 up = headUpVector.normalized;
					Vector3 right = Vector3.Cross(up, forward);
					float x = Vector3.Dot(dir, right);
					float y = Vector3.Dot(dir, up);
					float z = Vector3.Dot(dir, forward);
					wanted_h = Mathf.Atan2(x, z) * Mathf.Rad2Deg;
					wanted_v = Mathf.Atan2(y, Mathf.Sqrt(x * x + z * z)) * Mathf.Rad2Deg;
				}
			}
			wanted_h = Mathf.Clamp(wanted_h * segment.bendingMultiplier, -segment.maxBendingAngle, segment.maxBendingAngle);
			wanted_v = Mathf.Clamp(wanted_v * segment.bendingMultiplier, -segment.maxBendingAngle, segment.maxBendingAngle);

			// Small changes are ignored; the wanted angle never runs too far ahead.
			if (Mathf.Abs(wanted_h - AngleH) > segment.thresholdAngleDifference)
			{
				wanted_h = Mathf.Clamp(wanted_h, AngleH - segment.maxAngleDifference, AngleH + segment.maxAngleDifference);
				AngleH = Mathf.Lerp(AngleH, wanted_h, Mathf.Clamp01(Time.deltaTime * segment.responsiveness));
			}
			if (Mathf.Abs(wanted_v - AngleV) > segment.thresholdAngleDifference)
			{
				wanted_v = Mathf.Clamp(wanted_v, AngleV - segment.maxAngleDifference, AngleV + segment.maxAngleDifference);
				AngleV = Mathf.Lerp(AngleV, wanted_v, Mathf.Clamp01(Time.deltaTime * segment.responsiveness));
			}

			// Bend about the body's axes: turn about up, pitch about right, tilt about forward.
			Vector3 world_up = rootNode.TransformDirection(headUpVector);
			Vector3 world_forward = rootNode.TransformDirection(headLookVector);
			Vector3 world_right = Vector3.Cross(world_up, world_forward);
			Quaternion bend = Quaternion.AngleAxis(AngleH, world_up)
				* Quaternion.AngleAxis(-AngleV, world_right)
				* Quaternion.AngleAxis(AngleZ, world_forward);
			bone.rotation = bend * bone.rotation;
			bent_rotations_[i] = bone.localRotation;
		}
	}
}
