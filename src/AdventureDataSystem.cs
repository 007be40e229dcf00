/// <summary>
/// The adventure (story) to play next: the folder and file of its script, whether it is a Lua
/// script (the Lua file is the file name plus ".txt") and the voice the story starts with
/// (-1: none).
/// </summary>
[System.Serializable]
public class AdventureDataSystem
{
	// The story event played when nothing else was chosen (AlbumAdventureStateCtrl sets these back
	// after a still's scene): the prologue's.
	public string adventure_path = "data/story/";
	public string adventure_file = "main/story_main_00_01.event";
	public bool adventure_lua = true;
	public int voice_id = -1;
}
