namespace Common
{
	/// <summary>
	/// The argument-carrying state machine (global ArgumentalStateContextBase) under the name the
	/// memoria screens use; it adds nothing.
	/// </summary>
	public abstract class ArgumentalStateContextBase<T_This, T_ARG> : global::ArgumentalStateContextBase<T_This, T_ARG>
		where T_This : global::ArgumentalStateContextBase<T_This, T_ARG>
	{
	}
}
