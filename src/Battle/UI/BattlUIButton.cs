//
// BattleUIButton.cs
//
// バトルボタンコンポーネント
//
// 2013.12.05
// 
using UnityEngine;

namespace Battle.UI
{
//バトル用UI - ボタン表示
public class BattlUIButton : MonoBehaviour
{
	/// <summary>
	/// Taken from GameSystem in Start; until then it is null and push skips the state check.
	/// </summary>
	private ButtonSystem button_system_;

	[SerializeField]private GameObject target_;
	[SerializeField]private UISprite   sprite_;		//ボタン
	[SerializeField]private string functionName_ = string.Empty;	//Sendするメソッド名
	[SerializeField] private ButtonState state_ = ButtonState.Normal;

	[SerializeField] private string push_on_  = string.Empty;			//プッシュ後のスプライト名
	[SerializeField] private string push_off_ = string.Empty;			//プッシュ前(初期表示)のスプライト名
	
	//プロパティ
	//ボタンの状態を取得する。
	public ButtonState state
	{
		get { return state_; }
		set { state_ = value; }
	}

	void Awake()
	{}

	void Start()
	{
		button_system_ = GameSystem.instance.button_system;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	//ボタンを押した時の反応
	public void push()
	{
		Debug.Log( "BattlUIButton.push" );
		// A press is ignored when isButtonState returns false for state_; with no button system
		// the press always goes through.
		if( button_system_ != null && !button_system_.isButtonState( state_ ) )
		{
			return;
		}

		// Toggles the sprite between push_on_ and push_off_; any other name, such as an unset
		// starting one, switches to push_on_, and Send runs in both branches.
		if( sprite_.spriteName == push_on_ )
		{
			sprite_.spriteName = push_off_;
			Send();
		}
		else
		{
			sprite_.spriteName = push_on_;
			Send();
		}
	}

	private void Send()
	{
		if( string.IsNullOrEmpty( functionName_ ) )
		{
			return;
		}

		// With no target set, the message goes to this object, and the field keeps that value for
		// later presses.
		if( target_ == null )
		{
			target_ = gameObject;
		}

		// Passes this button's GameObject as the argument; DontRequireReceiver avoids an error
		// when nothing handles functionName_.
		target_.SendMessage
        (
		    functionName_,
		    gameObject,
		    SendMessageOptions.DontRequireReceiver
		);
	}
}
}
