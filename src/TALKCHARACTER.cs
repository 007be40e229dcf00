/// <summary>
/// 発言者. Index into the list of speaker ids handed to BattleVoiceManager.Play: the acting character
/// first, then its partner.
/// </summary>
public enum TALKCHARACTER
{
	Main = 0,
	Sub = 1,
}
