using UnityEngine;

/// <summary>
/// 戦闘背景のパラメータ (one a battle floor)
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/BattleBackGroundParam", fileName = "BattleBackGroundParam", order = 0)]
public class BattleBackGroundParam : ScriptableObject
{
	/// <summary>
	/// A place and heading the background may be put at when it is shown.
	/// </summary>
	[System.Serializable]
	public class Location
	{
		[Header("位置")]
		public Vector3 position = Vector3.zero;
		[Header("Y軸の角度")]
		public float angle;
	}

	[Header("背景のアセットバンドル名")]
	public string battle_map_asset_pass = string.Empty;

	[Header("背景プレハブ名")]
	public string battle_map_name = string.Empty;

	[Header("ランダムな配置")]
	public Location[] random_location = new Location[0];
}
