using UnityEngine;

/// <summary>
/// Unity MonoBehaviour ベースのステートマシン コンテキスト基底クラス.
/// </summary>
/// <typeparam name="T_This"> ステートマシンを保持するクラス </typeparam>
/// <typeparam name="T_ARG"> 渡す引数の型 </typeparam>
public abstract class ArgumentalStateContextBase<T_This, T_ARG> : MonoBehaviour where T_This : ArgumentalStateContextBase<T_This, T_ARG>
{
	/// <summary> State クラス の基底.  </summary>
	public abstract class StateBase
	{
		/// <summary> ステートマシンコンテキスト </summary>
		public T_This	owner { get; set; }
		
		/// <summary> 状態遷移時、次次のステートに渡す引数 </summary>
		public T_ARG argument { get; set; }

		/// <summary> awake 時に呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnAwake(T_This context) {}

		/// <summary> enter時に呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnEnter(T_This context) {}
		
		/// <summary> update 時に毎フレーム呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnUpdate(T_This context) {}

		/// <summary> FixedUpdate 時に毎フレーム呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnFixedUpdate(T_This context) {}
		 
		/// <summary> exit 時に呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnExit(T_This context) {}

		/// <summary> ゲームポーズ時に呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnPause(T_This context) {}

		/// <summary> ゲームポーズ解除時に呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnResume(T_This context) {}

		/// <summary> LateUpdate 時に毎フレーム呼ばれます </summary>
		/// <param name="context"> ステートマシンを保持するクラス </param>
		public virtual void OnLateUpdate(T_This context) {}

		/// <summary> 次のステートをセットします </summary>
		protected void SetState<T_NextState>()
				where T_NextState : StateBase, new()
		{
			owner.SetState<T_NextState>(default(T_ARG));
		}
		
		/// <summary> 次のステートを引数付きでセットします </summary>
		/// <param name="argument"> 次のステートにわたす引数 </param>
		protected void SetState<T_NextState>( T_ARG argument )
				where T_NextState : StateBase, new()
		{
			owner.SetState<T_NextState>(argument);
		}
		
		/// <summary> 次のステートをセットします </summary>
		/// <param name="next_state"> 次の状態 </param>
		protected void SetState( StateBase next_state )
		{
			// The transition only happens in the owner's next DoTransition, after the current
			// callback returns.
			owner.SetState( next_state );
		}


		/// <summary> ゲームシステムアクセサ </summary>
		protected GameSystem game_system { get { return GameSystem.instance; } }
	}

	#region シリアライズ変数
	/// <summary> ステートマシンの現在の状態名 </summary>
	[SerializeField]
	private string	current_state_name_;
	
	/// <summary> ステートマシンの以前の状態名 </summary>
	[SerializeField]
	private string	prev_state_name_;
	#endregion

	#region 変数
	/// <summary> 以前の状態 </summary>
	protected StateBase	prev_state_		= null;

	/// <summary> 現在の状態 </summary>
	protected StateBase	current_state_	= null;
	
	/// <summary> ステートマシンを保持するクラスへの参照 </summary>
	private T_This this_				= null;	
	#endregion

	#region プロパティ
	/// <summary> 現在の状態名の取得 </summary>
	public string current_state_name	{ get { return current_state_name_; } }
		
	/// <summary> 以前の状態名の取得 </summary>
	public string prev_state_name		{ get { return prev_state_name_; } }

	/// <summary> 最初の状態を生成します. </summary>
	/// <returns> 最初の状態 </returns>
	protected abstract StateBase CreateFirstState();

	/// <summary> awake中か. </summary>
	private bool	is_awake_ = true;
	#endregion
	
	#region パブリック関数
	/// <summary> 指定された状態が現在の状態か判定  </summary>
	/// <typeparam name="T_State"> 状態クラスのクラス </typeparam>
	/// <returns>  指定された状態が現在の状態なら true を返す. </returns>
	public bool StateIs<T_State>()
			where T_State : StateBase
	{
		// Matching is by simple type name, so two state classes with the same name in different
		// scopes would match.
		return typeof(T_State).Name == current_state_name_;
	}
	
	/// <summary> 指定された状態が直前の状態か判定  </summary>
	/// <typeparam name="T_State"> 状態クラスのクラス </typeparam>
	/// <returns>  指定された状態が直前の状態なら true を返す. </returns>
	public bool PreviousStateIs<T_State>()
			where T_State : StateBase
	{
		return typeof(T_State).Name == prev_state_name_;
	}

	/// <summary> 指定された状態が次の状態か判定  </summary>
	/// <typeparam name="T_State"> 状態クラスのクラス </typeparam>
	/// <returns>  指定された状態が次の状態なら true を返す. </returns>
	public bool NextStateIs<T_State>()
			where T_State : StateBase
	{
		// A transition set during the current callback but not yet applied.
		if( next_state == null ) return false;

		return typeof(T_State).Name == next_state.GetType().Name;
	}
	#endregion
	
	#region プロパティ
	/// <summary>
	/// 以前の状態のClassが変わった場合、名前も合わせて変更する
	/// </summary>
	protected StateBase prev_state
	{
		get { return this.prev_state_; }
		private set 
		{
			this.prev_state_ = value;
			// A null value keeps the old name. current_state clears its name to empty instead.
			if( prev_state_ != null ) {
				this.prev_state_name_ = value.GetType().Name;
			}
		}
	}

	/// <summary>
	/// 現在の状態のClassが変わった場合、名前も合わせて変更する
	/// </summary>
	protected StateBase current_state
	{
		get { return this.current_state_; }
		private set
		{
			this.current_state_ = value;
			this.current_state_name_ = (value == null) ? string.Empty : value.GetType().Name;
		}
	}
	
	/// <summary>
	/// 次の状態のプロパティ
	/// </summary>
	protected StateBase next_state { get; private set; }
	
	/// <summary> 次の状態に切り替える関数 </summary>
	/// <typeparam name="T_NextState"> Stateクラス </typeparam>
	/// <param name="argument"> 次のステートにわたす引数 </param>
	protected void SetState<T_NextState>( T_ARG argument )
				where T_NextState : StateBase, new()
	{
		next_state = new T_NextState();
		next_state.owner = this_;
		next_state.argument = argument;
	}
	
	/// <summary> 次の状態をセット </summary>
	/// <param name="next_state"> 次の状態 </param>
	protected void SetState( StateBase next_state )
	{
		this.next_state = next_state;
		next_state.owner = this_;
	}
	#endregion
	
	protected virtual void Awake()
	{
		// T_This must be the derived class itself. Otherwise this_ is null and owner is left
		// unset.
		this_				= this as T_This;
		current_state		= CreateFirstState();
		current_state.owner	= this_;
		current_state.argument	= default(T_ARG);

		current_state.OnAwake (this_);

		// The first state may set a next state in OnAwake. Those are chained with OnAwake rather
		// than OnEnter until Start runs.
		DoTransition();
	}
	protected virtual void Start()
	{
		is_awake_ = false;

		// Only the state current at Start gets OnEnter here. States entered during Awake got
		// OnAwake.
		current_state.OnEnter (this_);
		DoTransition();
	}
	protected virtual void Update()
	{
		current_state.OnUpdate(this_);
		DoTransition();
	}
	protected virtual void LateUpdate()
	{
		current_state.OnLateUpdate(this_);
		DoTransition();
	}
	protected virtual void FixedUpdate()
	{
		current_state.OnFixedUpdate(this_);
		DoTransition ();
	}
	protected virtual void OnDestroy()
	{
		// The current state gets OnExit when the object is destroyed.
		current_state.OnExit(this_);
	}
	protected virtual void OnPause()
	{
		current_state.OnPause(this_);
	}
	protected virtual void OnResume()
	{
		current_state.OnResume(this_);
	}

	#region パライベート関数
	/// <summary> 状態切り替え. </summary>
	private void DoTransition()
	{
		//次の状態がないため、切り替えをキャンセル
		if( next_state == null ) {
			// No transition is queued, so nothing happens.
			return;
		}
		
		//Exitを呼んで、ステートを切り替え
		current_state.OnExit(this_);
		// OnExit runs before the swap, so the outgoing state still sees itself as current.
		prev_state = current_state;
		current_state = next_state;
		next_state = null;

		if( is_awake_ ) {
			current_state.OnAwake (this_);
		} else {
			// 通信中の終了.
			GameSystem.instance.tutorial_system.Call_OnCommunicationEnded( current_state_name_ );
			current_state.OnEnter (this_);
		}
		
		// prev_state is kept only while the new state's entry callback runs, though its name stays
		// recorded.
		prev_state	= null;
		// Recursive, so chained SetState calls in entry callbacks all run in the same frame. A
		// state that always sets a next state would loop without end.
		DoTransition();
	}
	#endregion
}
