using System.Collections.Generic;
using UnityChan;
using UnityEngine;

/// <summary>
/// 揺れものの初期化
/// Gathers the spring bones of a character's parts (SpringBoneSetter) and the body's colliders
/// (SpringColliderSetter) into the character's SpringManager. A bone collides with the colliders
/// of its own SetColliderKind. Skirt bones are kept near their animated pose (the legs move them),
/// blended by skirt_follow_ratio after each simulation step.
/// </summary>
public class SpringBoneInitializer : MonoBehaviour
{
	/// <summary>
	/// Share (0-1) of the animated pose skirt bones keep after the simulation.
	/// </summary>
	public float skirt_follow_ratio = 0.5f;

	private SpringManager manager_;

	private List<SpringBoneSetter> bone_setter_list_ = new List<SpringBoneSetter>();
	private List<SpringColliderSetter> collider_setter_list_ = new List<SpringColliderSetter>();

	/// <summary>
	/// Colliders by kind; each bone holds the list of its kind.
	/// </summary>
	private Dictionary<SetColliderKind, List<SpringCollider>> collider_dic_ = new Dictionary<SetColliderKind, List<SpringCollider>>();

	private List<SpringBone> skirt_bone_list_ = new List<SpringBone>();
	private List<Quaternion> skirt_animated_rotation_list_ = new List<Quaternion>();

	/// <summary>
	/// The character's spring manager (made on first use).
	/// </summary>
	public SpringManager manager
	{
		get
		{
			if (manager_ == null)
			{
				manager_ = GetComponent<SpringManager>();
				if (manager_ == null)
				{
					manager_ = gameObject.AddComponent<SpringManager>();
				}
			}
			return manager_;
		}
	}

	/// <summary>
	/// Starts afresh for a new body whose root (what the springs move with) is root.
	/// </summary>
	public void Initialization(Transform root)
	{
		RemoveAllSpringBoneSetter();
		collider_setter_list_.Clear();
		collider_dic_.Clear();
		manager.Init(this, root);
	}

	/// <summary>
	/// Adds a part's bones to the simulation (once per setter).
	/// </summary>
	public void SetSpringBoneSetter(SpringBoneSetter setter)
	{
		if (setter == null || bone_setter_list_.Contains(setter))
		{
			return;
		}
		bone_setter_list_.Add(setter);
		// A bone without a tip to swing has nothing to simulate.
		List<SpringBone> bones = setter.GetSpringBones().FindAll(item => item.child != null);
		foreach (SpringBone bone in bones)
		{
			bone.Init(manager.dynamicRatio);
			bone.SetCollider(GetColliderList(bone.kind));
			bone.PositionReset();
			if (bone.kind == SetColliderKind.Skirt)
			{
				skirt_bone_list_.Add(bone);
				skirt_animated_rotation_list_.Add(bone.transform.localRotation);
			}
		}
		manager.AddSpringBone(bones);
	}

	/// <summary>
	/// Takes a part's bones out of the simulation.
	/// </summary>
	public void RemoveSpringBoneSetter(SpringBoneSetter setter)
	{
		if (setter == null || !bone_setter_list_.Remove(setter))
		{
			return;
		}
		List<SpringBone> bones = setter.GetSpringBones().FindAll(item => item.child != null);
		foreach (SpringBone bone in bones)
		{
			int index = skirt_bone_list_.IndexOf(bone);
			if (index >= 0)
			{
				skirt_bone_list_.RemoveAt(index);
				skirt_animated_rotation_list_.RemoveAt(index);
			}
		}
		manager.RemoveSpringBone(bones);
	}

	public void RemoveAllSpringBoneSetter()
	{
		foreach (SpringBoneSetter setter in new List<SpringBoneSetter>(bone_setter_list_))
		{
			RemoveSpringBoneSetter(setter);
		}
		bone_setter_list_.Clear();
		skirt_bone_list_.Clear();
		skirt_animated_rotation_list_.Clear();
	}

	/// <summary>
	/// Adds a body's colliders; bones already added collide with them from now on.
	/// </summary>
	public void SetSpringColliderSetter(SpringColliderSetter setter)
	{
		if (setter == null || collider_setter_list_.Contains(setter))
		{
			return;
		}
		collider_setter_list_.Add(setter);
		foreach (SpringCollider collider in setter.GetSpringColliders())
		{
			List<SpringCollider> list = GetColliderList(collider.kind);
			if (!list.Contains(collider))
			{
				list.Add(collider);
			}
		}
	}

	/// <summary>
	/// Before the simulation: remembers the animated pose of the skirt bones.
	/// </summary>
	public void SkirtPositionUpdata()
	{
		for (int i = 0; i < skirt_bone_list_.Count; i++)
		{
			if (skirt_bone_list_[i] != null)
			{
				skirt_animated_rotation_list_[i] = skirt_bone_list_[i].transform.localRotation;
			}
		}
	}

	/// <summary>
	/// After the simulation: pulls the skirt bones back toward their animated pose.
	/// </summary>
	public void SkirtRotateUpdate()
	{
		for (int i = 0; i < skirt_bone_list_.Count; i++)
		{
			SpringBone bone = skirt_bone_list_[i];
			if (bone != null)
			{
				bone.transform.localRotation = Quaternion.Lerp(bone.transform.localRotation, skirt_animated_rotation_list_[i], skirt_follow_ratio);
			}
		}
	}

	private List<SpringCollider> GetColliderList(SetColliderKind kind)
	{
		List<SpringCollider> list;
		if (!collider_dic_.TryGetValue(kind, out list))
		{
			list = new List<SpringCollider>();
			collider_dic_.Add(kind, list);
		}
		return list;
	}
}
