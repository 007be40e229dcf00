using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// インターフェイスラッパーの基底クラス
/// </summary>
[System.Serializable]
public abstract class InterfaceContainerBase
{
	/// <summary>
	/// 型に応じて値を変更するかどうか判断する 
	/// </summary>
	/// <remarks>
	/// 同じ型のみに値を変更したい場合に使用 
	/// </remarks>
	/// <param name="asset">変更の対象</param>
	/// <returns>true: 変更を許可する</returns>
	protected abstract bool Validate(UnityEngine.Object asset);

	/// <summary>
	/// 型に応じてProxyオブジェクトを返却する
	/// </summary>
	/// <remarks>
	/// インターフェイスの取得やコンポーネント取得等  
	/// </remarks>
	/// <param name="asset">変換の対象</param>
	/// <returns>変換した型</returns>
	protected abstract UnityEngine.Object GetValidComponent(UnityEngine.Object asset);

	// 任意の型に変更できないようにする.
	[Tooltip("型パラメータで指定した型以外は弾かれます")]
	[FormerlySerializedAs("target_")]
	[SerializeField]
	protected Object holding_interface_;
}
