using UnityEngine;

/// <summary>
/// Adding this component also forces an ExternalizedUILabel onto the same object.
/// </summary>
[RequireComponent( typeof(ExternalizedUILabel) )]
public class Insert : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
