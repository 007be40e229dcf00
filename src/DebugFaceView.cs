/*
 * Debug OnGUI panel. When closed it shows only an Open button; when open it adds Close, Attack_01,
 * Win and thirteen Skill_NN buttons that play those states on motion_control_.
 */
using UnityEngine;
using UnityChan;

/// <summary>
/// キャラクター表情読み込みテストクラス
/// </summary>
public class DebugFaceView : MonoBehaviour
{
	private enum state
	{
		Close,
		Open,
	}

	private state state_;
	[SerializeField]
	private BattleModelMotionControl motion_control_;

	Rect GUI_BUTTON_RECT(float map_count,int x_count=0)
	{
		float width = Screen.width/7f;
		float height = Screen.height/10f;
		
		return new Rect(width*x_count,height*map_count,width,height);		
	}

	void OnGUI()
	{
		int i = 0;
		switch ( state_)
		{
		case state.Close:
			if (GUI.Button (GUI_BUTTON_RECT (i++), "Open")) 
			{
				state_=state.Open;
			}
			return;
		case state.Open:
			if (GUI.Button (GUI_BUTTON_RECT (i++),  " Close")) 
			{
				state_=state.Close;
				return;
			}
			break;
		}
		

		if (GUI.Button (GUI_BUTTON_RECT (0,1),  "Attack_01"))
		{
			motion_control_.AnimatorPlay("Attack_01",true);
		}
		if (GUI.Button (GUI_BUTTON_RECT (0,2),  "Win"))
		{
			motion_control_.AnimatorPlay("Win",true);
		}
		// Skills fill columns of five in rows 1 to 5: j 0-4 use column 0, 5-9 column 1 and 10-12
		// column 2, with i wrapping from 6 back to 1.
		for (int j=0;j<13;++j) 
		{
			if (GUI.Button (GUI_BUTTON_RECT (i++,Mathf.FloorToInt( j/5)),  "Skill_"+j.ToString("D2")))
			{
				motion_control_.AnimatorPlay("Skill_"+j.ToString("D2"),true);
			}
			if (i >5)i=1;
		}
	}
}
