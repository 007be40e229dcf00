using System;

namespace Common
{
	/// <summary>
	/// The argument-carrying state machine (global ArgumentalStateContextBase) as the memoria
	/// screens use it: their states may take constructor arguments, given to SetState.
	/// </summary>
	public abstract class ArgumentalStateContextBase<T_This, T_ARG> : global::ArgumentalStateContextBase<T_This, T_ARG>
		where T_This : global::ArgumentalStateContextBase<T_This, T_ARG>
	{
		/// <summary>
		/// A state; SetState builds the next state with the given constructor arguments (one
		/// argument of the state machine's argument type also becomes the next state's argument).
		/// </summary>
		public new abstract class StateBase : global::ArgumentalStateContextBase<T_This, T_ARG>.StateBase
		{
			protected void SetState<T_NextState>(params object[] args)
				where T_NextState : global::ArgumentalStateContextBase<T_This, T_ARG>.StateBase
			{
				args = args ?? new object[0];
				var next = (global::ArgumentalStateContextBase<T_This, T_ARG>.StateBase)Activator.CreateInstance(typeof(T_NextState), args);
				if (args.Length == 1 && args[0] is T_ARG)
				{
					next.argument = (T_ARG)args[0];
				}
				SetState(next);
			}
		}
	}
}
