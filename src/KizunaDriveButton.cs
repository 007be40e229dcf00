/*
 * Adds a button that spawns its fire effect prefab as a child on Start and forwards presses to the
 * onpush_ delegate if one is set.
 */
using UnityEngine;
using PathologicalGames;

public class KizunaDriveButton : BattleUIBase
{
    public delegate void OnPush();
    public OnPush onpush_;

    [SerializeField] private GameObject fire_effect_;
    [SerializeField]
    public Collider col_;

    protected override void Start()
    {
        // SetParent with false keeps local values. The layer is copied to the whole effect
        // hierarchy so it matches this object.
        GameObject effect_object = GameObject.Instantiate(fire_effect_);
        effect_object.transform.SetParent(this.transform, false);
        effect_object.transform.localScale = Vector3.one;
        Utility.SetLayerAll(effect_object.transform, gameObject.layer);
    }

    private void Pushed()
    {
        if (onpush_ != null)
            onpush_();
    }
}
