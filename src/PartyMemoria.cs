/*
 * Serializable holders that pair a weapon with a costume, once by integer ids and once by full
 * equip parameters plus a friend flag.
 */
using System;
using UnityEngine;

[Serializable]
public class PartyMemoriaId
{
    public int weapon_ = 0;
    public int costume_ = 0;
}

[Serializable]
public class PartyMemoriaData
{
	public UserEquipParam weapon_ = new UserEquipParam();

	public UserEquipParam costume_ = new UserEquipParam();

    public bool set_friend_ = false;
}
