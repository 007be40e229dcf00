/*
 * Asset that holds one AvatarEquipment reference, null until assigned.
 */
using UnityEngine;



[CreateAssetMenu(fileName = "AvatarEquipmentObj", menuName = "ScriptableObject/AvatarEquipmentObj")]
public class AvatarEquipmentObj : ScriptableObject
{
	public AvatarEquipment param_ = null;
}
