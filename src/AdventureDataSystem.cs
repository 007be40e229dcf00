/// <summary>
/// The adventure (story) to play next: the folder and file of its script, whether it is a Lua
/// script (the Lua file is the file name plus ".txt") and the voice the story starts with
/// (-1: none).
/// </summary>
[System.Serializable]
public class AdventureDataSystem
{
	public string adventure_path = string.Empty;
	public string adventure_file = string.Empty;
	public bool adventure_lua = true;
	public int voice_id = -1;
}
