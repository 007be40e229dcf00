using UnityEngine;

/// <summary>
/// 顔モデルの参照
/// The parts of a face model the code works with: the face mesh and its materials, whether it is
/// a character's face (one that looks and blushes), the cheek (blush) strength and where the
/// eyes look.
/// </summary>
public class FaceResourceReference : MonoBehaviour
{
	/// <summary>
	/// Material property of the blush strength.
	/// </summary>
	public const string kCHEEK_PROPERTY = "_CheekPower";

	/// <summary>
	/// Texture of the eyes, moved to make the eyes look.
	/// </summary>
	public const string kEYE_TEXTURE = "_MainTex";

	/// <summary>
	/// True for a character's own face; other faces (masks, enemies) do not look or blush.
	/// </summary>
	public bool character_face = true;

	/// <summary>
	/// The face mesh.
	/// </summary>
	[HideInInspector] public SkinnedMeshRenderer face_mesh;

	/// <summary>
	/// How far the eye texture moves for a full look sideways and up.
	/// </summary>
	public Vector2 eye_move_range = new Vector2(0.05f, 0.03f);

	private float cheek_power_ = 0f;
	private Vector2 eye_offset_ = Vector2.zero;

	/// <summary>
	/// Blush strength, 0 (none) to 1.
	/// </summary>
	public float cheek_power
	{
		get { return cheek_power_; }
		set
		{
			cheek_power_ = Mathf.Clamp01(value);
			if (face_mesh != null)
			{
				foreach (Material material in face_mesh.materials)
				{
					if (material != null && material.HasProperty(kCHEEK_PROPERTY))
					{
						material.SetFloat(kCHEEK_PROPERTY, cheek_power_);
					}
				}
			}
		}
	}

	/// <summary>
	/// Where the eyes look, each axis -1 to 1 (right and up positive).
	/// </summary>
	public Vector2 eye_offset
	{
		get { return eye_offset_; }
		set
		{
			eye_offset_ = new Vector2(Mathf.Clamp(value.x, -1f, 1f), Mathf.Clamp(value.y, -1f, 1f));
			if (face_mesh != null)
			{
				Vector2 texture_offset = new Vector2(-eye_offset_.x * eye_move_range.x, eye_offset_.y * eye_move_range.y);
				foreach (Material material in face_mesh.materials)
				{
					if (material != null && material.name != null && material.name.ToLower().Contains("eye"))
					{
						material.SetTextureOffset(kEYE_TEXTURE, texture_offset);
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds the face mesh of a face model that came without this component set up: the first
	/// skinned mesh under it. A model without one is not a character face.
	/// </summary>
	public void Init()
	{
		if (face_mesh == null)
		{
			face_mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		}
		character_face = face_mesh != null;
		cheek_power = 0f;
		eye_offset = Vector2.zero;
	}
}
