/*
 * A MonoBehaviour whose only member, Awake, has an empty body.
 */
using UnityEngine;

public class InitSceneCtrl : MonoBehaviour
{
	void Awake()
	{
	}
}
