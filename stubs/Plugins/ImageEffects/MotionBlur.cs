// Stands in for Unity's Standard Assets image effect MotionBlur (UnityStandardAssets.ImageEffects): settings only, nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>A camera's motion blur: keeps its shader and amount.</summary>
	public class MotionBlur : MonoBehaviour
	{
		public Shader shader;
		public float blurAmount;
	}
}
