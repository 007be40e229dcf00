/*
 * Shows a friend as two pooled equipment icons, the weapon on the right and the costume on the
 * left, with the friend's name. InitIcon first returns any earlier icons to the Menu pool through
 * Reset. It then spawns new icons under this object and fills them from the friend data held by
 * the PartyMain object.
 */
using UnityEngine;

public class MenuPartyFriendIcon : MenuIconBase
{
	public MenuEquipIcon weapon_;

	public MenuEquipIcon costume_;

	[SerializeField]
	private Transform weapon_icon_prefab_;

	[SerializeField]
	private Transform costume_icon_prefab_;

	[SerializeField]
	private UILabel name_text_;

	private PoolSystem pool_system_;

	private PartyMain main_;

	public void Reset()
	{
		if (weapon_ != null)
		{
			// Despawning and then nulling the field makes a second Reset do nothing.
			GameSystem.instance.pool_system.Despawn("Menu", weapon_.transform);
			weapon_ = null;
		}
		if (costume_ != null)
		{
			GameSystem.instance.pool_system.Despawn("Menu", costume_.transform);
			costume_ = null;
		}
	}

	public override void InitIcon(int id, int chara_id = 0)
	{
		Reset();
		// Looks up PartyMain by name on every init; the friend data for the id comes from it.
		GameObject gameObject = GameObject.Find("PartyMain");
		main_ = gameObject.GetComponent<PartyMain>();
		pool_system_ = GameSystem.instance.pool_system;
		Transform transform = pool_system_.Spawn("Menu", weapon_icon_prefab_, new Vector3(0f, 0f, 0f), default(Quaternion), base.transform);
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.localPosition = new Vector3(70f, 0f, 0f);
		weapon_ = transform.GetComponent<MenuEquipIcon>();
		// Turns the collider off so the equipment icon does not take taps itself.
		weapon_.SetBoxColliderEnabled(false);
		Transform transform2 = pool_system_.Spawn("Menu", costume_icon_prefab_, new Vector3(0f, 0f, 0f), default(Quaternion), base.transform);
		transform2.localScale = new Vector3(1f, 1f, 1f);
		transform2.localPosition = new Vector3(-70f, 0f, 0f);
		costume_ = transform2.GetComponent<MenuEquipIcon>();
		costume_.SetBoxColliderEnabled(false);
		FriendParam friendData = main_.friend.GetFriendData(id);
		name_text_.text = friendData.user_name;
		weapon_.InitIcon(friendData.weapon);
		costume_.InitIcon(friendData.costume);
	}
}
