/*
 * Shows the synthesis effect and decides when the synthesis screen returns to input. The effect
 * runs for a fixed 1.5 seconds: item texts refresh at 0.16 s and the state changes at 1.5 s. A tap
 * on the effect cuts this short by running both steps at once.
 */
using UnityEngine;
using System.Collections;

public class SynthesisEffectManager : MonoBehaviour
{
    [SerializeField]
    private SynthesisManager manager_;
    [SerializeField]
    private Transform spawn_effect;
    private GameSystem game_system_;
    private Transform spawn_;
    private SynthesisStartEffect effect_;
    private bool add_check_;
    Coroutine coroutine_;
    void Awake()
    {
        game_system_ = GameSystem.instance;
        add_check_ = false;
    }

    public void SpawnedEffectPrefab()
    {
        game_system_.button_system.state = ButtonState.All;

        spawn_ = game_system_.pool_system.Spawn("Menu", spawn_effect, Vector3.zero, Quaternion.identity, transform);
        spawn_.localPosition = new Vector3(0, manager_.effect_height, 0);
        spawn_.localScale = Vector3.one;
        // The render-order component is added only on the first spawn of this manager's lifetime.
        if(!add_check_)
        {
            spawn_.gameObject.AddComponent<RenderFrontThanNGUI>();
            add_check_ = true;
        }
        effect_ = spawn_.GetComponent<SynthesisStartEffect>();
        effect_.SpawnEffect(PushScreenCollider);
        game_system_.sound_ctrl.PlaySE("se_mm_0024");
        coroutine_ = StartCoroutine(WaitEffectCoroutine());
    }


    /// <summary>
    /// Two waits totalling 1.5 seconds; the coroutine handle is kept so a tap can stop it.
    /// </summary>
    private IEnumerator WaitEffectCoroutine()
    {
        yield return new WaitForSeconds(0.16f);
        manager_.ConnectionCompletion();
        yield return new WaitForSeconds(1.34f);
        StateTransition();
    }

    /// <summary>
    /// Tap path: stops the sound and the timed coroutine, then runs the same completion and
    /// transition steps at once.
    /// </summary>
    void PushScreenCollider()
    {
        game_system_.sound_ctrl.StopSE("se_mm_0024");
        StopCoroutine(coroutine_);
        manager_.ConnectionCompletion();
        StateTransition();
    }

    /// <summary>
    /// Returns the effect to the pool, clears the synthesis flag so plate colliders are managed
    /// again, and restores normal buttons before the PushScreen state.
    /// </summary>
    void StateTransition()
    {
        game_system_.pool_system.Despawn("Menu", spawn_);
        manager_.synthesis_flag_ = false;
        manager_.SetBoxCollider(true);
        game_system_.button_system.state = ButtonState.Normal;
        manager_.NextState("PushScreen");
    }

}
