using UnityEngine;

/// <summary>
/// 開発用の着せ替え画面のキャラクター素材: one character's hair and face models and its body and face
/// animator controllers.
/// </summary>
[System.Serializable]
public class CharacterInitializer
{
	public RuntimeAnimatorController playerAnimator;
	public RuntimeAnimatorController faceAnimator;
	public Transform hair_prefab;
	public Transform face_prefab;
}
