/*
 * Keeps a shadow object under a target. In LateUpdate, when fixed_height_ is set, it moves to the
 * target's X and Z at a small fixed height with zero rotation. It also tints its own copy of the
 * shadow material. Target must be assigned before Start runs, or the object destroys itself.
 */
using UnityEngine;

public class ShadowContorol : MonoBehaviour
{

#region Private Numeric Member Variables
	const string material_property = "_TintColor";

	Material shadow_material = null;

	[SerializeField]
	Transform shadow_trs_ = null;
	//シャドウの色
	Color set_color = new Color32(62,62,113,186);

	Transform target_ = null;
	Transform tf_ = null;
	Vector3 to_ = Vector3.zero;
	#endregion

	#region Public Numeric Member Variables
	public bool fixed_height_;
	#endregion

	#region Properties
	public Transform Target
	{
		set { target_ = value;}
	}

	public bool fixed_height
	{
		set { fixed_height_ = value; }
	}

	public Color shadow_color
	{ 
		get
		{
			return set_color;
		}
		set
		{
			set_color = value;
			if (shadow_material != null)
			{
				shadow_material.SetColor(material_property , set_color);
			}
		}
	}

	public float shadow_alpha
	{ 
		get
		{
			return set_color.a;
		}
		set
		{
			set_color.a = value;
			if(shadow_material != null)
			{
				shadow_material.SetColor(material_property , set_color);
			}
		}
	}

	public Vector3 shadow_scale
	{
		get { return shadow_trs_.localScale; }
		set { shadow_trs_.localScale = value; }
	}
	#endregion

	void Start()
	{
		if (target_ == null)
		{
			Destroy(gameObject);
		}

		// Renderer.material gives this renderer its own material instance, which OnDestroy
		// releases.
		shadow_material = shadow_trs_.gameObject.GetComponent<Renderer>().material;
		shadow_material.SetColor(material_property, set_color);

		tf_ = transform;
	}

	/// <summary>
	/// Runs after Update, so the shadow follows where the target ended the frame; without
	/// fixed_height_ nothing is moved.
	/// </summary>
	void LateUpdate ()
	{
		if (target_ != null)
		{
			if(fixed_height_ == true){
				to_ = target_.position;
				to_.y = 0.003f;
				tf_.position = to_;
				tf_.localEulerAngles = Vector3.zero;
			}
		}
	}

	void OnDestroy()
	{
		if (shadow_material)
		{
			Destroy(shadow_material);
		}
	}
}

public class ProjecterLightAnchor : MonoBehaviour
{
}
