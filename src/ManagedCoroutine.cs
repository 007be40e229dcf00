/*
 * Yieldable coroutine handle whose is_done is true only when waiting ended without a stop.
 */
using UnityEngine;

public abstract class ManagedCoroutine : CustomYieldInstruction
{
    public bool is_stopped
    {
        get; protected set;
    }

    public bool is_done
    {
        get
        {
            return !keepWaiting && !is_stopped;
        }
    }
}
