/*
 * Manages four face cameras and a backdrop for a joint attack. The Init methods instantiate them
 * hidden. SetUnionAttackCamera gives each non-stunned player one camera, places its viewport,
 * parents it to that character's model and starts the slide-ins one frame apart. Both Init methods
 * must run first, because the layout and BackgroundRender use the created objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnisonFaceCameraController : MonoBehaviour
{
	[SerializeField]
	private BattleStateManager manage_;

	[SerializeField]
	private Transform[] union_attack_face_camera_pos = new Transform[4];

	private UnisonAttacFaceCamera[] face_camera = new UnisonAttacFaceCamera[4];

	private GameObject UnisonFaceCameraBackGround;

	public void InitUnionAttackCamera()
	{
		for (int i = 0; i < 4; i++)
		{
			union_attack_face_camera_pos[i] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/UnionAttackFaceCamera") as GameObject).transform;
			union_attack_face_camera_pos[i].gameObject.SetActive(false);
			union_attack_face_camera_pos[i].SetParent(manage_.model_root.GetModelAnchors(false), false);
			face_camera[i] = union_attack_face_camera_pos[i].gameObject.GetComponent<UnisonAttacFaceCamera>();
		}
	}

	public void InitUnisonBackGround()
	{
		UnisonFaceCameraBackGround = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Battle/UnionAttackBackGround") as GameObject);
		UnisonFaceCameraBackGround.gameObject.SetActive(false);
		UnisonFaceCameraBackGround.transform.SetParent(base.transform, false);
	}

	public void SetUnionAttackCamera(bool flag)
	{
		if (!(manage_ != null))
		{
			return;
		}
		// Only an actor that is present and whose kind is kFriend or earlier gets the layout;
		// otherwise every camera is just shown or hidden.
		if (!(manage_.action_chara_ == null) && manage_.action_chara_.KIND <= CharacterKind.kFriend)
		{
			List<CharacterControl> kizunaDriveCharacter = GetKizunaDriveCharacter(manage_.player_list);
			int count = kizunaDriveCharacter.Count;
			float start_x = 0f;
			// Sorting by player_number fixes the order, and because x falls by 0.2 per camera, the
			// lowest number gets the rightmost viewport.
			kizunaDriveCharacter.Sort((CharacterControl a, CharacterControl b) => a.player_number - b.player_number);
			switch (count)
			{
			case 1:
				start_x = 0.4f;
				break;
			case 2:
				start_x = 0.5f;
				break;
			case 3:
				start_x = 0.6f;
				break;
			case 4:
				start_x = 0.7f;
				break;
			}
			for (int i = 0; i < count; i++)
			{
				float x = start_x - 0.2f * (float)i;
				face_camera[i].face_camera.rect = new Rect(x, face_camera[i].face_camera.rect.y, face_camera[i].face_camera.rect.width, face_camera[i].face_camera.rect.height);
				Transform parent = kizunaDriveCharacter[i].BattleMotion.modelTransform;
				union_attack_face_camera_pos[i].SetParent(parent, false);
				union_attack_face_camera_pos[i].gameObject.SetActive(flag);
			}
			// Started by name, so it can also be stopped by name.
			StartCoroutine("TransformUnionAttackCamera", count);
		}
		else
		{
			Transform[] array = union_attack_face_camera_pos;
			foreach (Transform transform in array)
			{
				transform.gameObject.SetActive(flag);
			}
		}
	}

	private List<CharacterControl> GetKizunaDriveCharacter(List<CharacterControl> current_player_list)
	{
		List<CharacterControl> list = new List<CharacterControl>();
		foreach (CharacterControl current_player in current_player_list)
		{
			// Stunned players get no face camera.
			if (!current_player.CheckCondition(ConditionKind.kSTUN))
			{
				list.Add(current_player);
			}
		}
		return list;
	}

	private IEnumerator TransformUnionAttackCamera(int kizuna_player_num)
	{
		int i = 0;
		while (i < kizuna_player_num)
		{
			// Even slots slide one way and odd slots the other, one slot per frame.
			if (i % 2 == 0)
			{
				face_camera[i].UpSlideIn();
			}
			else
			{
				face_camera[i].DownSlideIn();
			}
			yield return null;
			i++;
		}
	}

	public void BackgroundRender(bool flag)
	{
		// Needs InitUnisonBackGround to have run first.
		UnisonFaceCameraBackGround.SetActive(flag);
	}

	public void UnisonCameraDestroy()
	{
	}
}
