using UnityEngine;

/// <summary>
/// Draws the object's renderers (particle effects and the like) in front of the NGUI widgets: their
/// materials get a render queue after every widget of the panel above them.
/// </summary>
public class RenderFrontThanNGUI : MonoBehaviour
{
	// NGUI panels draw their widgets from this render queue upwards.
	private const int NGUI_RENDER_QUEUE_ = 3000;

	void Start()
	{
		Apply();
	}

	/// <summary>
	/// Sets the render queue of every material below this object past the panel's widgets.
	/// </summary>
	public void Apply()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		int widget_count = panel != null ? panel.GetComponentsInChildren<UIWidget>(true).Length : 0;
		int queue = NGUI_RENDER_QUEUE_ + widget_count + 1;

		foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material material in renderer.materials)
			{
				if (material != null) material.renderQueue = queue;
			}
		}
	}
}
