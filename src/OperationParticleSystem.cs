/*
 * Resets itself to the parent origin and unit scale on Start, allows repositioning, and plays or
 * stops every listed child particle system together.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperationParticleSystem : MonoBehaviour 
{
    [SerializeField] List<ParticleSystem> child_particle_;

    void Start()
    {
        // A SetPosition call made before Start runs is overwritten here.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// エフェクトを出す位置を指定する
    /// </summary>
    /// <param name="position"></param>
    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    /// <summary>
    /// エフェクトを再生する
    /// </summary>
    /// <param name="flag">false：停止 true：再生</param>
    public void PlayAnimation(bool flag)
    {
        // true plays every listed system, false stops them all.
        if (flag)
        {
            foreach (ParticleSystem child_partilce in child_particle_)
                child_partilce.Play();
        }
        else
        {
            foreach (ParticleSystem child_partilce in child_particle_)
                child_partilce.Stop();
        }
    }
}
