/*
 * Cycles a MeshRenderer through an array of materials, starting from index when Start runs.
 */
using UnityEngine;

public class BackgroundChanger : MonoBehaviour {
	public int index;  //Current Background;
	
	public Material []materials;//Materials to set programmatically;
	
	private MeshRenderer mr;
	// Use this for initialization
	void Start () {
		mr = GetComponent<MeshRenderer>();
		mr.material = materials[index];
	}//Use this for initialization;
	
	public void NextBG(){
		index++;
		
		// Wraps back to the first material; with three materials, index goes 0, 1, 2, 0.
		if( index >= materials.Length){
			index = 0;
		}
		mr.material = materials[index];
	}//End of the setting background;
}// End of the class;
