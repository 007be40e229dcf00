using UnityEngine;

// ロストメイン
public class LoseMain : MenuMainBase
{
	[Header("Lose")]
	public MenuFade menu_fade;

	// Use this for initialization
	protected override void Awake()
	{
		Debug.Log( "LoseMain.Awake()" );
		base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		Debug.Log( "LoseMain.Start()" );
		// Fades the screen in here, before the base Start continues with scene setup.
		GameSystem.instance.fade.fade_in();
		base.Start();
	}

	// ステート終了
	protected override void EndCallBack()
	{
		base.EndCallBack();
	}

}
