using UnityEngine;

//--------------------------------------------------------------------------------------------------------
/// <summary>
/// 戦闘式計算
/// </summary>

public class BattleCalculationSystem : MonoBehaviour {

	/// <summary>
	///ダメージ計算式
	///<para>
	///物理と魔法がある
	///</para>
	/// </summary>
	public DamageCalculation damage_caluclation;

	/// <summary>
	///回復計算式
	/// </summary>
	public RecoveryCalculation recovery_caluclation;

	/// <summary>
	///各種パラメーター計算式
	/// </summary>
	public BattleParameterCalculation parameter_caluclation;

	/// <summary>
	///参照パラメーター計算式
	/// </summary>
	public ReferenceParamCalculation reference_parameter_aluclation;

	/// <summary>
	///状態異常処理計算式
	/// </summary>
	public ConditionCalculation condition_calculation;

	/// <summary>
	///WT計算式
	/// </summary>
	public WaitTimeCalculation wait_time_calculation;

}
