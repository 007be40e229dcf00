using UnityEngine;

/// <summary>
/// Holder of the worker controls (file, JSON, encryption) on the GameSystem object. The controls
/// do each piece of work as soon as it is ordered, on the calling frame, so a run repeats exactly;
/// the returned task objects keep the polling interface (is_end) of a worker thread.
/// </summary>
public class ThreadSystem : MonoBehaviour
{
}
