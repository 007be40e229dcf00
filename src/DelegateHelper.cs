using System;

/// <summary>
/// 処理を抽象化するためのデリゲートに対する拡張メソッドが含まれたクラスです。
/// </summary>
public static class DelegateHelper
{
    public static readonly Action Empty = () => { };

    /// <summary>
    /// Shared no-op targets used so events and actions never need null checks.
    /// </summary>
    public static readonly EventHandler EmptyHandler = (_, __) => { };

    /// <summary>
    /// 2つの値を取る処理を、カリー化されたものに変換します。
    /// </summary>
    /// <typeparam name="T1">第1パラメータの型。</typeparam>
    /// <typeparam name="T2">第2パラメータの型。</typeparam>
    /// <typeparam name="TResult">戻り値の型。</typeparam>
    /// <param name="func">カリー化したい処理。</param>
    /// <returns>カリー化された処理。</returns>
    public static Func<T1, Func<T2, TResult>> Curry<T1, T2, TResult>(Func<T1, T2, TResult> func)
    {
        // Curry(f)(a)(b) equals f(a, b). Used to fix the first argument ahead of a Select.
        return a => b => func(a, b);
    }
}
