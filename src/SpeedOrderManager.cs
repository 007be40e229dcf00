using UnityEngine;

public class SpeedOrderManager : MonoBehaviour {

	// Use this for initialization
	public void Start ()
    {
	}
}
