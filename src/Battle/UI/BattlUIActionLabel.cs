//
// BattleUIActionLabel.cs
//
// NGUI1.8.3用(on Tween Callback)
//
using UnityEngine;

namespace Battle.UI
{
//バトル用UI - アクション用ラベル表示
public class BattlUIActionLabel : MonoBehaviour
{
	[SerializeField]private Transform current_trs;		//transform

	[SerializeField]private UILabel Label_;				//ダメージ数値ラベル
	[SerializeField]private MoveAnimation move_anime_;	//移動アニメーション
	[SerializeField]private AlphaAnimation alpha_anime_;	//α値アニメーション
	[SerializeField]private ScaleAnimation scale_anime_;	//拡大率アニメーション
	
	 //ラベルに入る数値
	public int    Num    { get{ return ( Label_.text != string.Empty )? Utility.intParse( Label_.text ) : -1; }
					       // Negative values clear the text, and the getter turns empty text back
					       // into -1, so -1 round-trips; 42 is stored as the text 42 and parsed
					       // back through Utility.intParse.
					       set                 { if( value < 0 )Label_.text = string.Empty;    //負の値なら空文字列
					                             else Label_.text = value.ToString(); } }
	public string String { set{ Label_.text = value; } }				  
	
	//テキスト文字列取得/設定
	public string Text{ get    { return Label_.text; }
					    set    { Label_.text = value;} }
	
	//ラベルフォントサイズ取得/設定
	public int FontSize{ get    { return Label_.fontSize; }
					     set    { Label_.fontSize = value;} }
	 //初期化
	public void Init()
	{
	}
	
	//アニメーションが終了したかどうか
	public bool is_end
	{
		get
		{
		    var touchable = true;
			// True once the move animation has ended and the alpha animation's isEnd equals true;
			// the scale animation is not checked.
			return move_anime_.isEnd() && alpha_anime_.isEnd() == touchable;
		}
	}
	
	public void setColor( Color top, Color bottm )
	{
		var color = top;
		Label_.gradientTop = color;
		color = bottm;
		Label_.gradientBottom = color;
	}
	
	public void SetScale( float start_scale, float end_scale )
	{
		// Only stores the scale animation's start and end values, for example 1.1 and 0.75 for
		// disadvantaged damage.
		scale_anime_.paramStart = start_scale;
		scale_anime_.paramEnd = end_scale;
	}
	
	public void BasePositionReset()
	{
		move_anime_.BasePositionReset();
	}
	
	//リセット処理
	public void reset()
	{
	    // reset and play each act on all three animations, move, alpha and scale, in the same
	    // order.
	    move_anime_.reset();
		alpha_anime_.reset();
		scale_anime_.reset();
	}
	
	//再生
	public void play()
	{
	    move_anime_.play();
		alpha_anime_.play();
		scale_anime_.play();
	}
	
	//MonoBehaviourの継承
	void Awake()
	{
		// Falls back to this component's own transform when none was set in the inspector, so
		// cachedTransform is null only if read before Awake with the field empty.
		if( current_trs == null )
			current_trs = transform;
	}
	public Transform cachedTransform{ get{ return current_trs; } }
}
}
