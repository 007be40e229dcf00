using UnityEngine;

/// <summary>
/// 属性攻撃エフェクト
/// The hit effects of plain hits (HitEffects) and of each attribute, and the delay of the
/// attribute follow-up after a hit.
/// </summary>
public class AttributeAttackEffects : ScriptableObject
{
	[Header("属性エフェクトの遅延時間")]
	public float delay_time = 0.2f;

	[Header("通常ヒット")]
	public AttributeEffect HitEffects = new AttributeEffect();
	[Header("火")]
	public AttributeEffect FireEffects = new AttributeEffect();
	[Header("水")]
	public AttributeEffect WaterEffects = new AttributeEffect();
	[Header("風")]
	public AttributeEffect WindEffects = new AttributeEffect();
	[Header("光")]
	public AttributeEffect ShineEffects = new AttributeEffect();
	[Header("闇")]
	public AttributeEffect DarkEffects = new AttributeEffect();

	/// <summary>
	/// Readies the table after loading: a missing entry or effect gets an empty hit effect (a
	/// hidden object carrying BillboardEffect, as every hit effect does), so a hit always has
	/// something to spawn.
	/// </summary>
	public void Initialize()
	{
		HitEffects = Complete(HitEffects, "hit");
		FireEffects = Complete(FireEffects, "fire");
		WaterEffects = Complete(WaterEffects, "water");
		WindEffects = Complete(WindEffects, "wind");
		ShineEffects = Complete(ShineEffects, "shine");
		DarkEffects = Complete(DarkEffects, "dark");
	}

	private static AttributeEffect Complete(AttributeEffect effect, string name)
	{
		if (effect == null)
		{
			effect = new AttributeEffect();
		}
		if (effect.GoodEffect == null)
		{
			effect.GoodEffect = MakeEmptyEffect("ef_" + name + "_good");
		}
		if (effect.NormalEffect == null)
		{
			effect.NormalEffect = MakeEmptyEffect("ef_" + name + "_normal");
		}
		if (effect.BadEffect == null)
		{
			effect.BadEffect = MakeEmptyEffect("ef_" + name + "_bad");
		}
		return effect;
	}

	/// <summary>
	/// Empty effects made so far, shared by every load of the table.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, GameObject> empty_effects_ = new System.Collections.Generic.Dictionary<string, GameObject>();

	private static GameObject MakeEmptyEffect(string name)
	{
		GameObject obj;
		if (empty_effects_.TryGetValue(name, out obj) && obj != null)
		{
			return obj;
		}
		obj = new GameObject(name);
		obj.AddComponent<BillboardEffect>();
		obj.SetActive(false);
		Object.DontDestroyOnLoad(obj);
		empty_effects_[name] = obj;
		return obj;
	}
}
