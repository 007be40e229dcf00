using UnityEngine;

/// <summary>
/// リザルトポイント情報プレート.
/// </summary>
public class ResultPointInfoPlate : MenuPrefabBase
{
	#region MonoBehaviour継承
	/// <summary>
	/// Left empty. The plate's content is not filled by this class.
	/// </summary>
	private void Awake()
	{
	}
	#endregion
	
	#region PrefabBase継承
	/// <summary>
	/// スポーン時コール.
	/// </summary>		
	private void OnSpawned()
	{
	}
	
	/// <summary>
	/// デスポーン時コール.
	/// </summary>		
	private void OnDespawned()
	{
	}
	#endregion
}
