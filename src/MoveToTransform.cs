/*
 * Moves an object toward another transform's world position using a SpringPosition; the target is
 * stored in the parent's local coordinates.
 */
using UnityEngine;

public class MoveToTransform : MonoBehaviour
{
    [SerializeField]
    protected SpringPosition spring_position_;

    protected Transform cacheed_transform_;

    public bool is_moving { get { return spring_position_.enabled; } }

    /// <summary>
    /// SetTarget and Reset rely on this cached transform, so they need Awake to have run.
    /// </summary>
    protected virtual void Awake()
    {
        cacheed_transform_ = transform;
    }

    public void SetTarget(Transform target)
    {
        // Requires a parent, because the target is converted into the parent's local space.
        spring_position_.target = cacheed_transform_.parent.InverseTransformPoint(target.position);
        spring_position_.enabled = true;
    }

    public virtual void Reset()
    {
        cacheed_transform_.localPosition = Vector3.zero;
        // Snaps to the parent origin and stops the spring, so is_moving becomes false.
        spring_position_.enabled = false;
    }
}
