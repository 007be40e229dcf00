using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラクター共通リソース. What every character model shares outside battle: the character
/// shaders (high and low quality body and face, enemy variants) and the animator controller of each
/// personality, loaded once and kept; and the "Character" spawn pool.
/// </summary>
public class CharacterCommonResources : MonoBehaviour
{
	/// <summary>Bundle of the character shaders.</summary>
	public const string SHADER_PATH = "AssetBundle/Shader/";
	public const string SHADER_NAME = "charactershader";
	public const string BODY_SHADER_HIGH = "character_body_high";
	public const string BODY_SHADER_LOW = "character_body_low";
	public const string FACE_SHADER_HIGH = "character_face_high";
	public const string FACE_SHADER_LOW = "character_face_low";
	/// <summary>An enemy variant of a shader is named like it with this ending.</summary>
	public const string ENEMY_SHADER_SUFFIX = "_enemy";

	/// <summary>Bundles of the personality animator controllers: name + the personality number, two digits.</summary>
	public const string ANIMATOR_PATH = "AssetBundle/CharacterAnimator/";
	public const string ANIMATOR_NAME = "characteranimator_";

	/// <summary>Pool tag of the character models.</summary>
	public const string CHARACTER_POOL_TAG = "Character";

	/* 性格別アニメータ */
	public Dictionary<CharacterPersonality, RuntimeAnimatorController> controlor_dic_ = new Dictionary<CharacterPersonality, RuntimeAnimatorController>();
	/* 性格別アニメータロードフラグ */
	public Dictionary<CharacterPersonality, bool> controlor_load_flag_dic_ = new Dictionary<CharacterPersonality, bool>();
	/* 性格別アニメータローダーコルーチン */
	Dictionary<CharacterPersonality, Coroutine> controlor_load_col_dic_ = new Dictionary<CharacterPersonality, Coroutine>();

	/* キャラクタープール再生成中 */
	public bool character_spawn_unload_ = false;

	readonly Dictionary<string, Shader> shader_dic_ = new Dictionary<string, Shader>();
	AssetBundle shader_bundle_ = null;
	bool shadar_loaded_ = false;
	Coroutine shader_load_col_ = null;

	/// <summary>True once the character shaders are loaded.</summary>
	public bool shadar_loaded { get { return shadar_loaded_; } }

	//--------------------------------------------------------------------------
	// Shaders
	//--------------------------------------------------------------------------

	/// <summary>Loads the character shaders unless they are loaded or loading.</summary>
	public void ShadarLoad()
	{
		if (shadar_loaded_ || shader_load_col_ != null)
		{
			return;
		}
		shader_load_col_ = StartCoroutine(ShaderLoadCoroutine());
	}

	IEnumerator ShaderLoadCoroutine()
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = SHADER_PATH,
			name = SHADER_NAME,
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));

		// A load cut off by a scene change leaves the shaders unloaded; the next ShadarLoad tries again.
		if (data.asset_bundle == null)
		{
			shader_load_col_ = null;
			yield break;
		}
		shader_dic_.Clear();
		foreach (Object asset in data.assets_list)
		{
			Shader shader = asset as Shader;
			if (shader != null)
			{
				shader_dic_[shader.name] = shader;
			}
		}
		// Kept open: a shader it does not list is asked of it by name.
		shader_bundle_ = data.asset_bundle;
		shadar_loaded_ = true;
		shader_load_col_ = null;
	}

	/// <summary>The body shader for the quality.</summary>
	public Shader get_body_shader(bool use_high)
	{
		return GetShader(use_high ? BODY_SHADER_HIGH : BODY_SHADER_LOW);
	}

	/// <summary>The face shader for the quality.</summary>
	public Shader get_face_shader(bool use_high)
	{
		return GetShader(use_high ? FACE_SHADER_HIGH : FACE_SHADER_LOW);
	}

	/// <summary>The enemy variant of the shader; the shader itself when there is none.</summary>
	public Shader get_enemy_shader(Shader in_shader)
	{
		if (in_shader == null || in_shader.name.EndsWith(ENEMY_SHADER_SUFFIX))
		{
			return in_shader;
		}
		Shader enemy = GetShader(in_shader.name + ENEMY_SHADER_SUFFIX);
		return enemy != null ? enemy : in_shader;
	}

	Shader GetShader(string in_name)
	{
		Shader shader;
		if (shader_dic_.TryGetValue(in_name, out shader))
		{
			return shader;
		}
		if (shader_bundle_ != null)
		{
			shader = shader_bundle_.LoadAsset<Shader>(in_name);
			if (shader != null)
			{
				shader_dic_[in_name] = shader;
			}
		}
		return shader;
	}

	//--------------------------------------------------------------------------
	// Personality animators
	//--------------------------------------------------------------------------

	/// <summary>
	/// Loads the animator controller of the personality unless it is loaded or loading; its flag in
	/// controlor_load_flag_dic_ turns true when controlor_dic_ holds it.
	/// </summary>
	public void AnimatorControlerLoad(CharacterPersonality in_personality)
	{
		if (controlor_load_flag_dic_.ContainsKey(in_personality))
		{
			return;
		}
		controlor_load_flag_dic_.Add(in_personality, false);
		controlor_load_col_dic_.Add(in_personality, StartCoroutine(AnimatorLoadCoroutine(in_personality)));
	}

	IEnumerator AnimatorLoadCoroutine(CharacterPersonality in_personality)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = ANIMATOR_PATH,
			name = ANIMATOR_NAME + ((int)in_personality).ToString("D2"),
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));

		// A load cut off by a scene change is forgotten, so the next request loads it again.
		if (data.asset_bundle == null)
		{
			controlor_load_col_dic_.Remove(in_personality);
			controlor_load_flag_dic_.Remove(in_personality);
			yield break;
		}
		RuntimeAnimatorController controller = data.assets as RuntimeAnimatorController;
		if (controller == null)
		{
			foreach (Object asset in data.assets_list)
			{
				controller = asset as RuntimeAnimatorController;
				if (controller != null)
				{
					break;
				}
			}
		}
		if (controller == null && data.asset_bundle != null)
		{
			controller = data.asset_bundle.LoadAsset<RuntimeAnimatorController>(data.name);
		}
		if (data.asset_bundle != null)
		{
			data.asset_bundle.Unload(false);
			data.asset_bundle = null;
		}

		controlor_load_col_dic_.Remove(in_personality);
		// An unload during the load took the entry away.
		if (!controlor_load_flag_dic_.ContainsKey(in_personality))
		{
			yield break;
		}
		controlor_dic_[in_personality] = controller;
		controlor_load_flag_dic_[in_personality] = true;
	}

	/// <summary>Releases the animator controller of the personality (stopping its load).</summary>
	public void AnimatorUnload(CharacterPersonality in_personality)
	{
		Coroutine col;
		if (controlor_load_col_dic_.TryGetValue(in_personality, out col))
		{
			StopCoroutine(col);
			controlor_load_col_dic_.Remove(in_personality);
		}
		controlor_dic_.Remove(in_personality);
		controlor_load_flag_dic_.Remove(in_personality);
	}

	/// <summary>
	/// Releases the animator controllers of every personality none of the given characters has
	/// (before a battle, which uses the weapon animators).
	/// </summary>
	public void ControlerUnload(List<AvatarParam> in_keep_list)
	{
		HashSet<CharacterPersonality> keep = new HashSet<CharacterPersonality>();
		DictionaryDataSystem dictionary = GameSystem.instance.data_system.dictionary_data_system;
		if (in_keep_list != null)
		{
			foreach (AvatarParam avatar in in_keep_list)
			{
				if (avatar == null)
				{
					continue;
				}
				var character = dictionary.GetCharacterDictionary(avatar.character_id);
				if (character != null)
				{
					keep.Add(character.personality);
				}
			}
		}
		List<CharacterPersonality> remove_list = new List<CharacterPersonality>();
		foreach (CharacterPersonality personality in controlor_load_flag_dic_.Keys)
		{
			if (!keep.Contains(personality))
			{
				remove_list.Add(personality);
			}
		}
		foreach (CharacterPersonality personality in remove_list)
		{
			AnimatorUnload(personality);
		}
	}

	/// <summary>Stops the loads in progress (scene change); what is loaded stays.</summary>
	public void StopLoad()
	{
		List<CharacterPersonality> remove_list = new List<CharacterPersonality>(controlor_load_col_dic_.Keys);
		foreach (CharacterPersonality personality in remove_list)
		{
			AnimatorUnload(personality);
		}
		if (shader_load_col_ != null)
		{
			StopCoroutine(shader_load_col_);
			shader_load_col_ = null;
		}
	}

	//--------------------------------------------------------------------------
	// Character pool
	//--------------------------------------------------------------------------

	/// <summary>
	/// Makes the "Character" pool afresh: models pooled by an earlier scene are dropped first;
	/// character_spawn_unload_ stays true until the new pool stands.
	/// </summary>
	public void SetCharacterSpawnPool()
	{
		character_spawn_unload_ = true;
		StartCoroutine(CharacterSpawnPoolCoroutine());
	}

	IEnumerator CharacterSpawnPoolCoroutine()
	{
		PoolSystem pool_system = GameSystem.instance.pool_system;
		pool_system.DespawnAll(CHARACTER_POOL_TAG);
		// The old pool object goes at the end of the frame.
		yield return null;
		pool_system.CreateTag(CHARACTER_POOL_TAG);
		character_spawn_unload_ = false;
	}
}
