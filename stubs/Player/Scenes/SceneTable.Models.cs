// The host's stand-in (the player that Unity's runtime would be): the character models' assets and prefabs the game loads.
using UnityEngine;

namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>Bundle folder of the avatar parts (AvatarEquipment.GetAssetsData: "AssetBundle/" + kind + "/" + pass).</summary>
		private const string AvatarPartBundles = "AssetBundle/Character/avatar_part_";

		[SceneGroup(5)]
		private static void RegisterModels()
		{
			ResourcePrefab("Prefabs/Battle/BlobShadow", BuildBlobShadow);
			ResourceAsset<AvatarEquipment>(ResourcesAvatar.PartTable.kRESOURCES_PATH + "*", BuildAvatarPart);
			BundleContents(AvatarPartBundles + "*", path => new[] { path.Substring(path.LastIndexOf('/') + 1) });
			ResourcePrefab(AvatarPartBundles + "*", BuildAvatarModel);
		}

		/// <summary>The blob shadow under each character: ShadowContorol with its shadow quad (a renderer).</summary>
		private static void BuildBlobShadow(GameObject prefab)
		{
			ShadowContorol shadow = prefab.GetComponent<ShadowContorol>() ?? prefab.AddComponent<ShadowContorol>();
			GameObject quad = Obj("shadow", prefab);
			Add<MeshRenderer>(quad).sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
			Set(shadow, "shadow_trs_", quad.transform);
		}

		/// <summary>An avatar part (Resources "ResourcesData/AvatarParts/ID": a body, face, hair or accessory): one
		/// model object, "avatar_part_ID", in the character bundle of that name.</summary>
		private static void BuildAvatarPart(AvatarEquipment part, string path)
		{
			if (part.setObjectList.Count > 0) return;
			string id = path.Substring(path.LastIndexOf('/') + 1);
			part.avatar_kind = AvatarKind.Character;
			part.pass = "avatar_part_" + id;
			part.setObjectList.Add(new SetObject { object_name = part.pass });
		}

		/// <summary>A part's model: an animated skeleton (Animator; "root" with the "Chest" bone a metre up, where the
		/// home's touch collider and the battle's effects go, and on it the "Head" bone, where the face and hair go) and
		/// a skinned mesh with its material.</summary>
		private static void BuildAvatarModel(GameObject model)
		{
			if (model.GetComponent<Animator>() == null) Add<Animator>(model);
			GameObject chest = Obj("Chest", Obj("root", model));
			chest.transform.localPosition = Vector3.up;
			Obj("Head", chest);
			Add<SkinnedMeshRenderer>(Obj("mesh", model)).sharedMaterial = new Material(Shader.Find("Standard"));
		}
	}
}
