/*
 * Wraps a serialized UnityEngine.Object reference, held in the base class field
 * holding_interface_, so it can be read back as the interface or class T. Validate decides whether
 * an asset may be assigned. GetValidComponent turns an accepted asset into the object to store:
 * either the asset itself or, for a GameObject, its T component.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// インターフェイスをセット可能なようにラップしたクラス.
/// </summary>
/// <typeparam name="T"> ラップするインスタンスの型.
/// タイプセーフなプロパティを通してのみアクセス可能</typeparam>
[System.Serializable]
public abstract class InterfaceContainer<T> : InterfaceContainerBase where T : class
{
	#region public method

	/// <summary>
	/// デフォルト引数なしのコンストラクタ
	/// </summary>
	protected InterfaceContainer() {
	}

	/// <summary>
	/// インターフェイスのプロパティ
	/// </summary>
	public T holding_interface {
		get {
			return holding_interface_ as T;
		}

		set {
			// A value that is not T is ignored and the previous reference stays. The getter
			// likewise yields null when the stored object is not T.
			if (value is T) {
				this.holding_interface_ = value as UnityEngine.MonoBehaviour;
			}
		}
	}
	#endregion

	/// <summary>
	/// 型パラメータで指定した方がコンポーネントを継承しているかを確認します.
	/// </summary>
	public bool IsTypeComponent() {
		return typeof(UnityEngine.Component).IsAssignableFrom(typeof(T));
	}


	#region InterfaceContainerBase implemented

	/// <summary>
	/// Validateの実装
	/// </summary>
	protected override bool Validate(UnityEngine.Object asset) {
		var is_valid = false;
		// A GameObject passes only when T is a Component type and the GameObject has a T
		// component; any other asset must itself be a T.
		if (IsTypeComponent() && asset is GameObject) {
			// 指定の型がコンポーネントならギミックいっぱい用意してあげるのだ
			is_valid = (asset as GameObject).GetComponent(typeof(T)) != null;
		}
		else {
			is_valid = asset is T;
		}

		if (!is_valid) {
			Debug.LogWarning(typeof(T).Name + "型以外は設定できないよ");
		}
		return is_valid;
	}


	/// <summary>
	/// GetValidComponentの実装
	/// </summary>
	protected override UnityEngine.Object GetValidComponent(UnityEngine.Object asset) {
		if (asset is T) {
			return asset;
		}

		// A GameObject with no T component gives null.
		if (asset is GameObject) {
			// ゲームオブジェクトならコンポーネントでがんばれ
			return (asset as GameObject).GetComponent(typeof(T));
		}

		return null;
	}
	#endregion
}
