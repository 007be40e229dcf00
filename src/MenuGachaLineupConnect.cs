// ラインナップ取得
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuGachaLineupConnect : MenuPrefabBase
{
	MenuGachaMain main_;
	/// <summary>
	/// Created together with the component, so every Init reuses this one request object.
	/// </summary>
	gatshaGetLineupAPI lineupAPI_ = new gatshaGetLineupAPI();

	public override void Init()
	{
		Debug.Log("MenuGachaLineupConnect Init");
		
		GameObject obj = GameObject.Find("MenuGachaMain");
		main_ = obj.GetComponent<MenuGachaMain>();
		
		main_.PlayLoadingAnim();
		StartCoroutine(listCoroutine());
	}
	
	IEnumerator listCoroutine()
	{
		// The lineup to fetch comes from gacha_system, so it must be set before this step runs.
		var lineup_id = GameSystem.instance.data_system.gacha_system.select_lineup_id;
		lineupAPI_.Request(lineup_id);
		
		while(true)
		{
			if (lineupAPI_.is_end)
			{
				break;
			}
			yield return null;
		}

		// On error the loading animation stops and the state moves to Failed; otherwise it moves
		// to Success.
		if (lineupAPI_.is_error)
		{
			main_.StopLoadingAnim();
			NextState( "Failed" );
			yield break;
		}
		main_.StopLoadingAnim();
		NextState( "Success" );
		yield return null;
	}
}
