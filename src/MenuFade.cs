/*
 * Adds a collider and a tap callback to the base fade. Fading in starts a coroutine that disables
 * the collider once the base reports is_end. Fading out cancels that coroutine and enables the
 * collider at once, so the collider is active from the start of a fade-out. TapFade runs whatever
 * callback was last set.
 */
using UnityEngine;
using System.Collections;

public class MenuFade : FadeBase
{
	//終わった時のコールバック
	System.Action call_back_ = null;
	//当たり判定
	[SerializeField]
	private BoxCollider collider_ = null;
	//当たり判定切り替えの処理
	private Coroutine collider_routine_ = null;

	//深さ情報の設定
	public void SetDepth( int depth )
	{
		//深さ情報追加
		sprite_.depth = depth;
	}

	//コールバック情報の引数
	public void SetCallBack( System.Action in_call_back )
	{
		//コールバック情報の取得
		call_back_ = in_call_back;
	}

	public override void fade_in( int in_depth = 0 )
	{
		base.fade_in( in_depth ) ;
		collider_routine_ = StartCoroutine ( SetColliderEnabled(false) ) ;
	}

	public override void fade_in( Color in_color ,
	                              int in_depth = 0 )
	{
		sprite_.color = in_color ;
		base.fade_in( in_depth ) ;
		collider_routine_ = StartCoroutine ( SetColliderEnabled(false) ) ;
	}

	public override void fade_out( int in_depth = 0 )
	{
		base.fade_out( in_depth ) ;
		// Stopping the pending coroutine keeps a fade-in that finishes late from disabling the
		// collider that the next line enables.
		if( collider_routine_ != null ) { StopCoroutine( collider_routine_ ) ; collider_routine_ = null ; }
		collider_.enabled = true;
	}

	public override void fade_out( Color in_color ,
								   int in_depth = 0 )
	{
		sprite_.color = in_color ;
		base.fade_out( in_depth ) ;
		if( collider_routine_ != null ) { StopCoroutine( collider_routine_ ) ; collider_routine_ = null ; }
		collider_.enabled = true;
	}

	//画面がタップされた
	public void TapFade()
	{
		//必要なら次の処理を始める
		if( call_back_ != null )
		{
			//コールバック処理
			call_back_() ;
		}
	}
    
    //当たり判定の切り替え
    IEnumerator SetColliderEnabled( bool in_enabled )
    {
        //待つ
        while( is_end != true )
        {
            //特に処理を行わず返す
            yield return null ;
        }
        
        collider_.enabled = in_enabled ;
    }
}
