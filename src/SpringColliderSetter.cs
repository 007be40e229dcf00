using System.Collections.Generic;
using UnityChan;
using UnityEngine;

/// <summary>
/// 揺れものの当たり判定の登録単位
/// Sits on a body and lists the spheres its spring bones collide with.
/// </summary>
public class SpringColliderSetter : MonoBehaviour
{
	/// <summary>
	/// The body's colliders; when left empty, every SpringCollider under this object.
	/// </summary>
	public List<SpringCollider> spring_collider_list = new List<SpringCollider>();

	public List<SpringCollider> GetSpringColliders()
	{
		if (spring_collider_list.Count == 0)
		{
			spring_collider_list.AddRange(GetComponentsInChildren<SpringCollider>(true));
		}
		spring_collider_list.RemoveAll(collider => collider == null);
		return spring_collider_list;
	}
}
