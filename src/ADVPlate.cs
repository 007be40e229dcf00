/*
 * Loads a mission banner texture: a fixed one on Start, and on SetSprite one whose name is built
 * from the mission id.
 */
using UnityEngine;

public class ADVPlate : MonoBehaviour
{
	[SerializeField]
	private AssetBundleSprite asset;

	private void Start()
	{
		this.asset.LoadTexture("AssetBundle/Banner/", "mainmission", "banner_mission_030201", true, null);
	}

	public void SetSprite(int mission_id)
	{
		if (mission_id > 1)
		{
			this.asset.LoadTexture("AssetBundle/Banner/", "mainmission", this.GetSpriteName(mission_id), true, null);
		}
	}

	private string GetSpriteName(int mission_id)
	{
		string id_text = mission_id.ToString();
		// Drops the first three digits and keeps the next four, e.g. 1020304 gives
		// banner_mission_030304; ids with fewer than seven digits make Substring throw.
		id_text = id_text.Substring(3, id_text.Length - 3);
		string story_digits = id_text.Substring(0, 2);
		string chapter_digits = id_text.Substring(2, 2);
		return "banner_mission_03" + story_digits + chapter_digits;
	}
}
