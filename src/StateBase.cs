using UnityEngine;

/// <summary>
/// ステートマシンの基底クラス.
/// </summary>
public abstract class StateBase<Context_t> where Context_t : class
{
	#region 変数
	/// <summary>
	/// ステートのオーナー.
	/// </summary>
	private Context_t owner_ = null;
	#endregion
	
	#region プロパティ
	/// <summary>
	/// ステートのオーナーアクセッサ.
	/// </summary>
	protected Context_t Owner{get{return owner_;} }
	#endregion
	
	#region パブリック関数
	/// <summary>
	/// オーナー設定.
	/// </summary>
	/// <param name="context"></param>
	public void SetContext( Context_t context )
	{
		// The owner is set by the context before any callback, and the state holds it for its
		// whole life.
		this.owner_ = context;
	}
	#endregion
	
	#region 通知関数
	/// <summary>
	/// amawake時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
	public virtual void OnAwake(Context_t context){}

	/// <summary>
	/// enter時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
    public virtual void OnEnter(Context_t context) { }

	/// <summary>
	/// Update時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
    public virtual void OnUpdate(Context_t context) { }

	/// <summary>
	/// FixedUpdate時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
    public virtual void OnFixedUpdate(Context_t context) { }
	 
	/// <summary>
	/// exit時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
    public virtual void OnExit(Context_t context) { }

	/// <summary>
	/// ポーズ時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
	public virtual void OnPause(Context_t context){ }

	/// <summary>
	/// ポーズ解除時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
	public virtual void OnResume(Context_t context){ }

	/// <summary>
	/// LateUpdate時に呼ばれる.
	/// </summary>
	/// <param name="context"></param>
	public virtual void OnLateUpdate(Context_t context){}
	#endregion
}
