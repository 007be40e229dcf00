using UnityEngine;

/// <summary>
/// The ClearCache scene's main (the title's and the options' cache clear load it after their
/// fade): its menu clears the downloaded data (OptionCacheClearer) and then starts the game again
/// from Opening. The game starts again as from the boot, every button on, as the title's resource
/// data clear leaves it.
/// </summary>
public class ClearCacheMain : MenuMainBase
{
	protected override void EndCallBack()
	{
		base.EndCallBack();
		GameSystem.instance.button_system.state = ButtonState.All;
	}
}
