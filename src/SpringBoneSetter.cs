using System.Collections.Generic;
using UnityChan;
using UnityEngine;

/// <summary>
/// 揺れもの(髪・スカート・装飾)の登録単位
/// Sits on a model part and lists its spring bones, so the character's SpringBoneInitializer can
/// add them to the simulation when the part is put on and take them out when it comes off.
/// </summary>
public class SpringBoneSetter : MonoBehaviour
{
	/// <summary>
	/// The part's spring bones; when left empty, every SpringBone under this object.
	/// </summary>
	public List<SpringBone> spring_bone_list = new List<SpringBone>();

	public List<SpringBone> GetSpringBones()
	{
		if (spring_bone_list.Count == 0)
		{
			spring_bone_list.AddRange(GetComponentsInChildren<SpringBone>(true));
		}
		spring_bone_list.RemoveAll(bone => bone == null);
		return spring_bone_list;
	}
}
