/*
 * Forwards each drag's x component to a registered callback. Drags are ignored until SetDrag
 * supplies one.
 */
using UnityEngine;

public class MenuGachaDrag : MonoBehaviour
{
	public MenuGachaDragCallBack call_back_;

	public MenuGachaDrag()
	{
	}

	public void SetDrag( MenuGachaDragCallBack call_back ){
		call_back_ = call_back;
	}

	void OnDrag( Vector2 vec ){
		if( call_back_ != null ){
			call_back_( vec.x );
		}
	}
}
