/*
 * Spins the assigned transform 15 degrees around z every frame.
 */
using UnityEngine;

// 回るスプライトのコンポーネント.
public class IndicatorSprite : MonoBehaviour {

	[SerializeField]
	private Transform transform_;

	private void Update() {
		transform_.Rotate(new Vector3(0f, 0f, 15f));
	}
}
