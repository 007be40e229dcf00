using UnityEngine;

/// <summary>
/// 戦闘の立ち位置
/// Where the characters stand in battle, relative to their side's anchor. Each table is indexed by
/// the number of characters on the side minus one, then by the character's position number.
/// </summary>
[System.Serializable]
public class BattlRootParams
{
	/// <summary>
	/// One formation: the position of each slot.
	/// </summary>
	[System.Serializable]
	public class Formation
	{
		public Vector3[] position = new Vector3[0];

		public Formation() { }

		public Formation(params Vector3[] in_position)
		{
			position = in_position;
		}
	}

	/// <summary>
	/// Player formations for 1 to 4 members.
	/// </summary>
	public Formation[] player_positions = DefaultFormations(2.0f);

	/// <summary>
	/// Enemy formations for 1 to 4 enemies.
	/// </summary>
	public Formation[] enemy_positions = DefaultFormations(2.0f);

	/// <summary>
	/// Enemy formations used when the largest enemy is of size LL: wider apart.
	/// </summary>
	public Formation[] enemy_positions_LL = DefaultFormations(3.5f);

	/// <summary>
	/// Lines up n characters across the side's anchor, spacing apart, for n = 1 to 4; every
	/// formation holds four slots so any position number fits.
	/// </summary>
	private static Formation[] DefaultFormations(float spacing)
	{
		Formation[] formations = new Formation[4];
		for (int count = 1; count <= 4; count++)
		{
			Vector3[] slots = new Vector3[4];
			for (int slot = 0; slot < 4; slot++)
			{
				// Centred: slot 0 of two stands at -0.5 spacing, slot 1 at +0.5 spacing.
				float x = (slot - (count - 1) * 0.5f) * spacing;
				// Every other slot steps back a little so the models do not hide each other.
				float z = (slot % 2) * -0.5f;
				slots[slot] = new Vector3(x, 0f, z);
			}
			formations[count - 1] = new Formation(slots);
		}
		return formations;
	}
}
