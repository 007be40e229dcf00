using UnityEngine;

/// <summary>
/// A tap collider of a battle character; tells the tap which character it belongs to.
/// </summary>
public class CharacterControlCollider : MonoBehaviour
{
	private CharacterControl control_;

	/// <summary>
	/// The character this collider belongs to: the one set on it, else the nearest above it.
	/// </summary>
	public CharacterControl control
	{
		get
		{
			if (control_ == null)
			{
				control_ = GetComponentInParent<CharacterControl>();
			}
			return control_;
		}
		set { control_ = value; }
	}
}
