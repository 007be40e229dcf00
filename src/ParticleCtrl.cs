/*
 * Shows a body object and plays a list of particle systems together, or stops them and hides the
 * body. play activates the body before playing, and stop halts the systems before deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleCtrl : MonoBehaviour {
	[SerializeField]
	private GameObject					body_;
	[SerializeField]
	private List<ParticleSystem>		particle_list_	= new List<ParticleSystem>();

	//シュイリンガンを再生する
	public void play() {
		body_.SetActive(true);
		foreach( ParticleSystem p in particle_list_ ){
			p.Play();
		}
	}
	
	//シュイリンガンを停止する
	public void stop() {
		foreach( ParticleSystem p in particle_list_ ){
			p.Stop();
		}
		body_.SetActive(false);
	}
}
