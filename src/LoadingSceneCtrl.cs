/*
 * A MonoBehaviour whose Awake and Start methods have empty bodies.
 */
using UnityEngine;

public class LoadingSceneCtrl : MonoBehaviour
{
	void Awake()
	{
	}


	void Start()
	{
	}
}
