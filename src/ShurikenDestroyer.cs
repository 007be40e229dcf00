/*
 * Destroys this object once no particle system on it or its children is still alive, or at once if
 * there are none.
 */
using UnityEngine;

public class ShurikenDestroyer : MonoBehaviour {
	[SerializeField]
	private ParticleSystem[] particles;
	
	// Use this for initialization
	void Awake () {
		//初期化
		particles = GetComponentsInChildren<ParticleSystem>();
	}

	// 生死判定して消す
	void Update () {	
		bool isAlive = true;
		foreach(ParticleSystem ps in particles) {
			
			if (ps.IsAlive ()) {
				isAlive = false;
			}
		}
		//全パーティクル消えたら削除
		if (isAlive) {
			Destroy(this.gameObject);
		}
	}
}
