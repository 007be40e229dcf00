/*
 * Stores a member's ID and one string per profile field as a ScriptableObject asset, with no logic
 * of its own.
 */
using UnityEngine;

public class MemberProfileData : ScriptableObject
{
	public string ID;
	public string NameKey;
	public string BirthDayKey;
	public string ConstellationKey;
	public string BloodTypeKey;
	public string HeightKey;
	public string HobbyKey;
	public string LikeKey;
	public string HateKey;
	public string CVKey;
	public string SelfIntroKey;
}
