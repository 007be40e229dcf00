using UnityEngine;

/// <summary>
/// バフデータ
/// </summary>
[System.Serializable]
public class BuffData : EffectDataBase
{

}
