/*
 * Loads the HomeMain prefab asynchronously and places it under this object, then tells the
 * tutorial system that HomeScene has finished. home_instance stays null until then.
 */
using UnityEngine;
using System.Collections;

public class HomeScene : MonoBehaviour
{
	string main_path_ = "Prefabs/Home/HomeMain";
	public HomeMain home_instance{private set; get;}

	void Start ()
	{
		StartCoroutine( HomeMainLoad() );
	}

	private IEnumerator HomeMainLoad()
	{
		ResourceRequest req = Resources.LoadAsync( main_path_ );
		while( req.isDone == false )
		{
			yield return null;
		}

		GameObject main = (GameObject)GameObject.Instantiate( req.asset as GameObject );
		// Using the asset name drops the (Clone) suffix that Unity adds on Instantiate.
		main.name = req.asset.name;
		main.transform.SetParent( this.transform );

		home_instance = main.GetComponent<HomeMain>( );

		GameSystem.instance.tutorial_system.Call_OnCommunicationEnded( typeof( HomeScene ).Name );
	}



}
