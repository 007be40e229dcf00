// Part of the NGUI replacement (stand-in for the NGUI plug-in): a place drag-and-drop items can be dropped on.
using UnityEngine;

/// <summary>Marks a drop target; a dropped UIDragDropItem moves under reparentTarget (or this object).</summary>
public class UIDragDropContainer : MonoBehaviour
{
	/// <summary>Parent given to dropped items; this object when null.</summary>
	[HideInInspector] public Transform reparentTarget;
}
