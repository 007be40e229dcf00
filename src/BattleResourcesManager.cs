/*
 * Caches battle animation assets: weapon animator parameters keyed by Weapon, each loaded by its
 * own coroutine, and passive-skill animator controllers keyed by motion id, fetched through
 * AssetsDataLoad. Each request first records a false load flag so repeat requests are ignored. The
 * loading coroutine sets the flag to true only if the entry still exists, so an unload during a
 * load is respected. StopLoad drops weapons that are still loading, and AnimatorAllUnload clears
 * both caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleParam;

/*  
 * バトル用リソース管理
 */
public class BattleResourcesManager : MonoBehaviour
{
	/* プレイヤーバトルパラメータ */
	public Dictionary<CharacterParam, BattleParameter> player_battle_parameter = new Dictionary<CharacterParam, BattleParameter>();
	/* エネミーバトルパラメータ */
	public Dictionary<CharacterParam, BattleParameter> enemy_battle_parameter = new Dictionary<CharacterParam, BattleParameter>();
	/* 武器アニメータ */
	public Dictionary<Weapon, WeaponKindParam> weapon_anim_dic = new Dictionary<Weapon, WeaponKindParam>();
	/* 武器アニメータローダーコルーチン */
	public Dictionary<Weapon, IEnumerator> weapon_anim_load_col_dic_ = new Dictionary<Weapon, IEnumerator>();
	/* 武器アニメータロードフラグ */
	public Dictionary<Weapon, bool> weapon_anim_load_flag_dic_ = new Dictionary<Weapon, bool>();
	/* 武器アニメータリスト */
	public List<Weapon> weapon_list_ = new List<Weapon>();

	/* スキル(パッシブ)リスト */
	public List<RuntimeAnimatorController> passive_list_ = new List<RuntimeAnimatorController>();
	/* スキル(パッシブ)アニメータ */
	public Dictionary<int, RuntimeAnimatorController> passive_skill_anim_dic = new Dictionary<int, RuntimeAnimatorController>();
	/* スキル(パッシブ)ローダーフラグ */
	public Dictionary<int, bool> passive_controlor_load_flag_dic_ = new Dictionary<int, bool>();

	/* パッシブスキルがロードし終わっているかの判定 */
	public bool passive_skill_is_load
	{
		get
		{
			// Starts true, so it reports loaded when nothing was requested; any false flag makes
			// it false, so ids 1 and 2 with 2 still pending give false.
			bool flag = true; 
			/* すべてのアニメーターが読み込みを終えていたらtrue */
			foreach(KeyValuePair<int, bool> kvp in passive_controlor_load_flag_dic_)
			{
				if(kvp.Value == false)
					flag = false;
			}
			
			return flag;
		}
	}

	/* 不要な通信を停止する */
	public void StopLoad()
	{
		// Keys are collected first because AnimatorUnload removes from the dictionary being
		// iterated, which would break a running foreach.
		List<Weapon> remove_list = new List<Weapon>();
		foreach (KeyValuePair<Weapon, bool> kvp in weapon_anim_load_flag_dic_)
		{
			// weapon_anim_dic already holds this key, since animator_load adds it before its first
			// yield and StartCoroutine runs a coroutine up to that point at once.
			if (weapon_anim_dic[kvp.Key].is_loaded == false)
			{
				remove_list.Add(kvp.Key);
			}
		}

		foreach (Weapon remove in remove_list)
		{
			AnimatorUnload(remove);
		}
	}

	/* 武器アニメータ個別読み込み */
	public void AnimatorControlerLoad(Weapon controler_type)
	{
		// The flag dictionary doubles as the record of requests, so a weapon loads once until it
		// is unloaded; the enumerator is kept so AnimatorUnload can stop it.
		if(weapon_anim_load_flag_dic_.ContainsKey(controler_type) == false)
		{
			weapon_anim_load_flag_dic_.Add(controler_type, false);
			IEnumerator load_col = animator_load(controler_type);
			weapon_anim_load_col_dic_.Add(controler_type, load_col);
			StartCoroutine(load_col);
		}

	}
	
	/* パッシブスキルコントローラー個別読み込み(外部から呼ぶ用) */
	public void PassiveControlerLoad(int motion_id)
	{
		if(passive_controlor_load_flag_dic_.ContainsKey(motion_id) == false)
		{
			passive_controlor_load_flag_dic_.Add(motion_id, false);
			StartCoroutine(passive_load(motion_id));
		}
	}

	/* 武器アニメータ個別破棄 */
	public void AnimatorUnload(Weapon controler_type)
	{
		// The coroutine entry exists only while loading, because animator_load removes it once it
		// finishes.
		if(weapon_anim_load_col_dic_.ContainsKey(controler_type))
		{
			StopCoroutine(weapon_anim_load_col_dic_[controler_type]);
			weapon_anim_load_col_dic_.Remove(controler_type);
		}
		weapon_list_.Remove(controler_type);
		// The copied param is unloaded before its entry is removed; the weapon must have been
		// requested through AnimatorControlerLoad.
		weapon_anim_dic[controler_type].Unload();
		weapon_anim_dic.Remove(controler_type);
		weapon_anim_load_flag_dic_.Remove(controler_type);
	}

	/* 武器アニメータ全破棄 */
	public void AnimatorAllUnload()
	{	
		// Running load coroutines are stopped here, so none still in progress can add a weapon
		// again after this clear.
		foreach (KeyValuePair<Weapon, IEnumerator> col in weapon_anim_load_col_dic_)
		{
			StopCoroutine(col.Value);
		}
		weapon_anim_load_col_dic_.Clear();
		weapon_list_.Clear();
		foreach (KeyValuePair<Weapon, WeaponKindParam> param in weapon_anim_dic)
		{
			param.Value.Unload();
		}
		weapon_anim_dic.Clear();
		weapon_anim_load_flag_dic_.Clear();
		PassiveControlerAllUnload();
	}
	    
	/* パッシブスキルコントローラー全破棄 */
	void PassiveControlerAllUnload()
	{	
		// Passive load coroutines keep running, but their callback and final flag check find the
		// cleared dictionaries and store nothing.
		passive_list_.Clear();
		passive_skill_anim_dic.Clear();
		passive_controlor_load_flag_dic_.Clear();
	}

	/* 武器アニメータ読み込み */
	IEnumerator animator_load(Weapon controler_type)
	{
		/* 読み込み用スクリプト取得 */
		AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
		DataSystem system = GameSystem.instance.data_system;
		/* 読み込みデータ設定 */
		WeaponKindParam animators_ctrl = Instantiate(system.resources_data_system.GetWeaponKindParam((int)controler_type)) as WeaponKindParam;
		weapon_anim_dic.Add(controler_type, animators_ctrl);
		weapon_list_.Add(controler_type);

		AssetsDataLoad.AssetsData asset = animators_ctrl.GetAssetsData();
		StartCoroutine(assets_data_load.loadAsset(asset));
		// Polls once per frame until AssetsDataLoad marks the asset finished.
		while(asset.is_end == false)
		{
			yield return null;
		}



		// Guarded in case the entries were removed while waiting.
		if(weapon_anim_load_flag_dic_.ContainsKey(controler_type))
		{
			weapon_anim_load_flag_dic_[controler_type] = true;
		}

		if(weapon_anim_load_col_dic_.ContainsKey(controler_type))
		{
			weapon_anim_load_col_dic_.Remove(controler_type);
		}
	}

	/* パッシブスキル読み込み */
	IEnumerator passive_load(int motion_id)
	{
		AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;

		AssetsDataLoad.AssetsData asset = new AssetsDataLoad.AssetsData();
		asset.path = "AssetBundle/BattleAnimator/";
		// D2 pads to two digits: motion id 5 gives "battleanimator_ps_05" and 123 gives
		// "battleanimator_ps_123".
		asset.name = "battleanimator_ps_" + motion_id.ToString("D2");
		asset.is_platform = true;
		asset.callback = (AssetsDataLoad.AssetsData in_data)=>
		{
			// Skipped when the flags were cleared during the load or the id was already added.
			if(passive_controlor_load_flag_dic_.ContainsKey(motion_id) && passive_skill_anim_dic.ContainsKey(motion_id) == false)
			{
				passive_skill_anim_dic.Add(motion_id, in_data.assets as RuntimeAnimatorController);
				passive_list_.Add(passive_skill_anim_dic[motion_id]);
			}
		};


		// Waits until the nested loadAsset coroutine has finished before setting the flag.
		yield return StartCoroutine(assets_data_load.loadAsset(asset));


		// Nothing is re-added if PassiveControlerAllUnload cleared the flags meanwhile, since it
		// does not stop this coroutine.
		if(passive_controlor_load_flag_dic_.ContainsKey(motion_id))
		{
			passive_controlor_load_flag_dic_[motion_id] = true;
		}
	}
}
