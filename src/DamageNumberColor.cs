/*
 * An asset of colors for battle gauges and numbers: player and enemy gauges each get a main,
 * bottom and damage color, and good, normal, bad and overkill damage, healing, hit counts and hit
 * text each get a main and a bottom color.
 */
using UnityEngine;

[System.Serializable]
public class DamageNumberColor : ScriptableObject
{
    public Color PlayerGaugeColor;
    public Color PlayerGaugeColorBottm;
    public Color PlayerGaugeDamageColor;
    
    /// <summary>
    /// Space(5) only inserts a five-pixel gap in the Inspector between groups of colors.
    /// </summary>
    [Space(5)] [SerializeField]
    public Color EnemyGaugeColor;
    public Color EnemyGaugeColorBottm;
    public Color EnemyGaugeDamageColor;

    [Space(5)]
    [SerializeField]
    public Color GoodDamageColor;
    public Color GoodDamageColorBottm;

    [SerializeField]
    [Space(5)]
    public Color NormalDamageColor;
    public Color NormalDamageColorBottm;

    [Space(5)]
    [SerializeField]
    public Color BadDamageColor;
    public Color BadDamageColorBottm;

    public Color OverKillDamageColor;
    public Color OverKillDamageColorBottm;

    [Space(5)]
    [SerializeField]
    public Color HealingColor;
    public Color HealingColorBottm;

    public Color HitNumberColorTop;
    public Color HitNumberColorBottom;

    public Color HitStringColorTop;
    public Color HitStringColorBottom;

}
