/*
 * Generic MonoBehaviour state machine. Start_t is built in Awake, each Unity callback forwards to
 * the current state, and any state queued with SetState is applied afterwards. During Awake a new
 * state gets OnAwake; from Start on it gets OnEnter, and the old state gets OnExit first.
 */
using UnityEngine;

/// <summary>
/// ステートマシンベース.
/// </summary>
public abstract class StateContextBase<Context_t,Start_t> : MonoBehaviour 
	where Context_t : StateContextBase<Context_t, Start_t>
	where Start_t : StateBase<Context_t>, new()
{
	#region プロパティ
	/// <summary>
	/// 現在の状態の名前を返す.
	/// </summary>
	public string CurrentStateName{ get{ return state_.GetType().Name;} }
	
	/// <summary>
	/// 現在の状態のアクセッサ.
	/// </summary>
	protected StateBase<Context_t> CurrentState{ get{return state_;} }
	
	/// <summary>
	/// 前の状態のアクセッサ.
	/// </summary>
	protected StateBase<Context_t> PreviousState{ get{ return prev_state_; } }
	
	/// <summary>
	/// 現在の状態.
	/// </summary>
	private StateBase<Context_t> state_ = null;
	
	/// <summary>
	/// 次の状態.
	/// </summary>
	private StateBase<Context_t> next_state_ = null;
	
	/// <summary>
	/// 以前の状態.
	/// </summary>
	private StateBase<Context_t> prev_state_ = null;

	/// <summary> awake中か. </summary>
	private bool	is_awake_ = true;
	#endregion
	
	#region MonoBehaviour継承
	protected virtual void Awake()
	{
		is_awake_ = true;

		state_ = new Start_t();
		// The state gets its context before OnAwake, so Owner is already set when OnAwake runs.
		state_.SetContext(this as Context_t);

		state_.OnAwake(this as Context_t);

		DoTransition();
	}
	protected virtual void Start()
	{
		// From here on, transitions call OnEnter instead of OnAwake. The state current at this
		// point, possibly one switched in during Awake, gets its first OnEnter.
		is_awake_ = false;

		state_.OnEnter(this as Context_t);

		DoTransition();
	}
	protected virtual void Update()
	{
		state_.OnUpdate(this as Context_t);

		DoTransition();		
	}
	protected virtual void LateUpdate()
	{
		state_.OnLateUpdate(this as Context_t);

		DoTransition();		
	}
	protected virtual void FixedUpdate()
	{
		state_.OnFixedUpdate( this as Context_t );

		DoTransition();
	}
	protected virtual void OnDestroy()
	{
		state_.OnExit( this as Context_t );
	}
	protected virtual void OnPause()
	{
		state_.OnPause( this as Context_t );		
	}
	protected virtual void OnResume()
	{
		state_.OnResume( this as Context_t );		
	}
	#endregion
	
	#region Private関数
	/// <summary>
	/// ステート遷移を行う.
	/// </summary>
	private void DoTransition()
	{
		//次の状態がないため、切り替えをキャンセル
		if( next_state_ == null ) {
			return;
		}
		
		//Exitを呼んで、ステートを切り替え
		state_.OnExit(this as Context_t);
		prev_state_ = state_;
		state_ = next_state_;
		// next_state_ is cleared before the new state's callback, so a SetState made inside that
		// callback queues the next hop.
		next_state_ = null;
		
		if( is_awake_ ) {
			state_.OnAwake (this as Context_t);
		} else {
			state_.OnEnter (this as Context_t);
		}

		prev_state_ = null;
		// Recursing applies that next hop at once, so a chain of states that each switch in their
		// callback all run within one call.
		DoTransition();
	}
	

	/// <summary>
	/// State切り替え.
	/// </summary>
	/// <typeparam name="State_t">次の状態クラス</typeparam>
	protected void SetState<State_t>() where State_t : StateBase<Context_t> ,new()
	{
		// Only the latest call before the next DoTransition counts; an earlier queued state is
		// replaced without any callbacks.
		next_state_ = new State_t();
		next_state_.SetContext( this as Context_t );
	}
	#endregion
}
