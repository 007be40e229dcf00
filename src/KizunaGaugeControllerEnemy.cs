/*
 * Enemy-side gauge: sets its target, runs the base setup, then deactivates itself, so later adds
 * apply immediately without animation.
 */
using UnityEngine;

public class KizunaGaugeControllerEnemy : KizunaGaugeControllerBase
{
    protected override void Start () 
    {
        target = KizunaGaugeTarget.kENEMY;
        base.Start();
        gameObject.SetActive(false);
    }
}
