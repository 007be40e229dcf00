using UnityEngine;

namespace UnityChan
{
	public class RandomWind : MonoBehaviour
	{	
		SpringManager	springManager;				// SpringManager.cs
		public	bool	isWindActive = true;		// Flag for turning the wind ON/OFF

		// Use this for initialization
		public void Starting () {
			// Get the SpringManager component
			springManager = GetComponent<SpringManager> ();
		}
		
		// Update is called once per frame
		void Update () {
			// Resets to zero each frame, so turning the wind off also clears the force on the
			// springs.
			Vector3 randForce = Vector3.zero;
			if (isWindActive) {
				// Calculate strength for force
				randForce = new Vector3 (Mathf.PerlinNoise (Time.time, 0.0f) * 0.0075f, 0, 0);
			}
			// Starting must run first; until then the manager is null and no force is sent.
			if (springManager != null) {
				// Transmit the wind value to the spring force
				springManager.springForce = randForce;
			}
		}

		void OnGUI () {
			// Flag controlling Wind ON/OFF
			Rect rect = new Rect (10, Screen.height - 40, 400, 30);
			isWindActive = GUI.Toggle (rect, isWindActive, "Random Wind");
		}

	}
}
