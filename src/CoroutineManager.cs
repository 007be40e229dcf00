/*
 * Runs coroutines either untracked on the GameSystem instance through UnstoppableRun, or tracked
 * through Run, which wraps each routine in a CoroutineImplementation started on the MonoBehaviour
 * passed to the constructor. Tracked wrappers stay in running_coroutines until the routine ends
 * and the wrapper calls OnCoroutineEnded, or until Stop or StopAllCoroutines stops and removes
 * them. Each wrapper is a CustomYieldInstruction, so other coroutines can yield on it until it
 * ends. Inside, every value the routine yields is translated: WWW and CustomYieldInstruction are
 * polled each frame, YieldInstructions pass through, and a nested IEnumerator is started as a
 * further tracked coroutine through GameSystem's manager and waited on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CoroutineManager
{
    // 今動いているコルーチン達
    List<CoroutineImplementation> running_coroutines = new List<CoroutineImplementation>();

    // このクラスを実体として使っているクラス = これが無いと動かない
    MonoBehaviour actual_runner_ = null;

    public CoroutineManager(MonoBehaviour actual_runner)
    {
        actual_runner_ = actual_runner;
    }

    /// <summary>
    /// Coroutineを生成し、管理する
    /// </summary>
    public YieldInstruction UnstoppableRun(IEnumerator routine)
    {
        // ゲーム管理クラスはアンストッパブルランでしか動かない(強制動作系なのでシステム管理外)
        var ret = GameSystem.instance.StartCoroutine(routine);
        // Not added to running_coroutines, so Stop and StopAllCoroutines cannot reach it; the
        // returned Coroutine can still be yielded on.
        return ret;    // 管理クラスはシステムの実体を一つしか動かさない機構によって 確定でGameSystemのインスタンスがある
    }

    public ManagedCoroutine Run(IEnumerator routine, Action on_ended = null, Action on_stopped = null)
    {
        // The wrapper's constructor starts the routine at once, so it has run up to its first
        // yield before it is added to the list.
        var ret = new CoroutineImplementation(routine, on_ended, on_stopped, actual_runner_, OnCoroutineEnded);

        running_coroutines.Add(ret);
        return ret;
    }

    public void Stop(ManagedCoroutine routine)
    {
        StopTarget((running) =>
        {
            // Matched by reference; a handle not in the list, such as one already ended, is
            // ignored.
            return running == routine as CoroutineImplementation;
        });
    }

    public void StopAllCoroutines()
    {
        running_coroutines.ForEach((running) =>
        {
            // Stop does not remove a wrapper from the list, so the list is cleared in one step
            // after all are stopped.
            running.Stop();
        });
        running_coroutines.Clear();

    }

    void StopTarget(Predicate<CoroutineImplementation> predicator)
    {
        var target = running_coroutines.Find(predicator);
        if (target != null)
        {
            target.Stop();
            running_coroutines.Remove(target);
        }
    }

    void OnCoroutineEnded(CoroutineImplementation ended_coroutine)
    {
        // Reached only when a routine finishes normally; stopped routines are removed by
        // StopTarget instead.
        running_coroutines.Remove(ended_coroutine);
    }

    [System.Serializable]
    class CoroutineImplementation : ManagedCoroutine
    {
        /// <summary>
        /// Lets a coroutine yield on this object and wait until the routine ends. Drops to false
        /// after a Stop.
        /// </summary>
        public override bool keepWaiting
        {
            get { return keepWaiting_; }
        }
        public Action on_stopped { get; private set; }
        public IEnumerator source { get; private set; }
        public string routine_name { get; private set; }

        /// <summary>
        /// Set true on the wrapper's first step and false when the routine ends or is stopped.
        /// </summary>
        bool keepWaiting_ = false;

        MonoBehaviour runner_ = null;

        IEnumerator outer_ = null;
        /// <summary>
        /// Held only while a yielded WWW is in flight so Stop can dispose it.
        /// </summary>
        WWW running_www_ = null;

        public CoroutineImplementation(IEnumerator in_source_routine,
            Action in_source_on_end,
            Action in_source_on_stopped,
            MonoBehaviour in_runner,
            Action<CoroutineImplementation> in_outer_on_end)
        {
            runner_ = in_runner;
            source = in_source_routine;
            routine_name = in_source_routine.GetType().Name;
            on_stopped = in_source_on_stopped;
            // The outer enumerator is kept so Stop can pass this same instance to StopCoroutine.
            outer_ = OuterCoroutine(in_source_routine, in_source_on_end, in_outer_on_end);
            runner_.StartCoroutine(outer_);
        }

        // このクラスが外部からStartCoroutineされた際に呼ばれるコルーチンすべての入口
        // 変数のバインドやnull化を行っている
        // keepWaiting_は外部クラスから監視されている。trueならCoroutine管理プロセスからは取りうる行動がほぼ無い。
        IEnumerator OuterCoroutine(IEnumerator in_source, Action in_source_on_end, Action<CoroutineImplementation> in_outer_on_end)
        {
            keepWaiting_ = true;

            // WaitEnumerator steps the source property, which the constructor set to this same
            // routine.
            var managing_enumerator = WaitEnumerator(in_source);

            while (managing_enumerator.MoveNext())
            {
                yield return managing_enumerator.Current;
            }

            // The end callback runs before keepWaiting_ drops, so code yielding on this wrapper
            // resumes only after it.
            if (in_source_on_end != null)
            {
                in_source_on_end();
            }
            keepWaiting_ = false;
            in_outer_on_end(this);
        }

        // 外部からの入力を解読し、Unityに理解できるように変換する。
        // 同一出力の出力値は統一する、同じ出力でも持っているデータが違う場合の処理は知らないので書いてない
        // あんまsystem感ない機構なのでEngineCollectionとして別に切り出すことを考えた方がいい。絶対使い回しできる。
        IEnumerator WaitEnumerator(IEnumerator routine)
        {
            while (source.MoveNext())
            {
                // WWWだった場合無理矢理読み込み待ちをさせる 本来なら問答無用のエラーを吐く
                // 最終的になんであってもUnity側が解釈できるか自分が知ってるやつに変える方針になったので変数保持しない
                if (source.Current is WWW)
                {
                    running_www_ = source.Current as WWW;
                    // The WWW is polled for isDone each frame rather than handed to Unity.
                    while (!(running_www_).isDone)
                    {
                        yield return null;
                    }
                    running_www_ = null;
                }
                else if (source.Current is YieldInstruction)
                {
                    var current_as_yieldinst = source.Current as YieldInstruction;
                    // A nested Coroutine is still yielded, but it is not tracked, hence the
                    // warning.
                    if (source.Current is Coroutine)
                    {
                        Debug.LogWarning("WOOOOOOWOWOWOW\r\n" + "Nested StartCoroutine in ManagedCoroutine is unrecommended.\r\n" + "Because Manager can't know what Coroutine returns and can't handle them.\r\n" + "Please use \"CoroutineManager.Run\" or return IEnumerator directry instead.");
                    }
                    yield return current_as_yieldinst;
                }
                else if (source.Current is CustomYieldInstruction)
                {
                    var casted_instruction = source.Current as CustomYieldInstruction;
                    // keepWaiting is checked once per frame here instead of letting Unity poll it.
                    while (casted_instruction.keepWaiting)
                    {
                        yield return null;
                    }
                }
                else if (source.Current is IEnumerator)
                {
                    // ネストさせたSourceはし終わらない限りソースを見にいかないような状態に入るので、GameSystemのCoroutineManagerを経由して諸々のマネージャーにかからない自由な状態の動きをさせる
                    yield return GameSystem.instance.coroutine_manager.Run(source.Current as IEnumerator);
                }
                else
                {
                    // Anything else, including null, goes to Unity unchanged.
                    yield return source.Current;
                }
            }
        }

        // 走っている動作を終了させる。 Manager側で自動で実行されるがクラスの動作中に途中で特殊な形でstopさせたい場合ここを呼ぶ。
        public void Stop()
        {
            // is_done is true after a normal end, so stopping a finished or already stopped
            // routine does nothing.
            if (is_stopped || is_done)
            {
                return;
            }

            if (running_www_ != null)
            {
                running_www_.Dispose();
                running_www_ = null;
            }
            // The end callbacks in OuterCoroutine never run after this, so removal from the
            // manager's list falls to StopTarget or StopAllCoroutines.
            runner_.StopCoroutine(outer_);
            keepWaiting_ = false;

            if (source != null)
            {
                // For a C# iterator method, Dispose runs any pending finally blocks of the stopped
                // routine.
                var disposable = source as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            else
            {
                Debug.LogError("Source is missing : TYPE : " + routine_name);
            }


            if (on_stopped != null)
            {
                on_stopped();
            }
            // Set last; from here keepWaiting is false and is_stopped true, so is_done stays
            // false.
            is_stopped = true;
        }
    }
}
