// Stands in for Unity's Standard Assets image effect Twirl (UnityStandardAssets.ImageEffects): settings only, nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>A camera's twirl: keeps its shader, radius and angle.</summary>
	public class Twirl : MonoBehaviour
	{
		public Shader shader;
		public Vector2 radius;
		public float angle;
	}
}
