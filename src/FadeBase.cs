/*
 * Drives a full-screen tinted sprite whose alpha is animated by an AlphaAnimation. fade_in plays
 * the animation forward and fade_out reverses it; each first activates body_ and sets the sprite's
 * depth and color. fade_on and fade_off switch the cover at once without animating. is_fade
 * records which of these was called last, while is_end reads the animation's own finished state.
 * To act after a fade, callers assign end_action and then call WaitAndExecution, which polls the
 * animation in a coroutine.
 */
using UnityEngine;
using System.Collections;
using tm.Extensions;

//---------------------------
//画面フェードっぽいもの基底クラス
//---------------------------
public class FadeBase : MonoBehaviour {
    //-------------------
    // Field
    //-------------------
    public delegate void EndAction();
    /// <summary>
    /// Run once by wait after the animation finishes, then cleared, so it must be assigned again
    /// for each fade that needs it.
    /// </summary>
    public EndAction end_action;
    
    protected bool is_fade_;
    [SerializeField] protected AlphaAnimation alpha_anime_;
    [SerializeField] protected UISprite sprite_;
    [SerializeField] protected GameObject body_;
    
    /// <summary>
    /// Speeds captured in Start and restored by reset_speed after callers change PlaySpeed or
    /// ReverseSpeed.
    /// </summary>
    float play_speed_ = 1f;
    float reverse_speed_ = 1f;
    
    public float PlaySpeed { get{ return alpha_anime_.playSpeed; } set{ Debug.Log( "FadeBase.PlaySpeed:" + value ); alpha_anime_.playSpeed = value; } }
    public float ReverseSpeed { get{ return alpha_anime_.reverseSpeed; } set{ Debug.Log( "FadeBase.ReverseSpeed:" + value ); alpha_anime_.reverseSpeed = value; } }
    public bool is_end { get{ return alpha_anime_.isEnd(); } }
    public bool is_fade { get{ return is_fade_; } }
    
    //-------------------
    // 初期化
    //-------------------
    void Start () {
        // Both directions default to speed 4. The stored values are read back from the animation,
        // so reset_speed returns to exactly what it holds.
        PlaySpeed = 4;
        ReverseSpeed = 4;
        play_speed_ = PlaySpeed;
        reverse_speed_ = ReverseSpeed;
    }
    
    //-------------------
    // 再生速度初期化
    //-------------------
    public void reset_speed()
    {
        PlaySpeed = play_speed_;
        ReverseSpeed = reverse_speed_;
    }
    
    //-------------------
    // リセット
    //-------------------
    public void reset( bool in_enable )
    {
        string log_text = "reset";
        Debug.Log( log_text.Red() );
        body_.SetActive( in_enable );
    }

    //-------------------
    // リセット
    //-------------------
    public void reset( Color in_color )
    {
        string log_text = "reset:" + in_color;
        Debug.Log( log_text.Red() );
        body_.SetActive( true );
        sprite_.color = in_color;
    }

    //-------------------
    // フェードイン
    //-------------------
    public virtual void fade_in( int in_depth = 0 )
    {
        string log_text = "fade_in";
        Debug.Log( log_text.Red() );
        sprite_.depth = in_depth;
        // is_fade_ becomes true on fade_in and fade_off, and false on fade_out and fade_on.
        is_fade_ = true;
        body_.SetActive( true );
        sprite_.color = Color.black;
        alpha_anime_.play();
    }
    
    //-------------------
    // フェードイン
    //-------------------
    public virtual void fade_in( Color in_color, int in_depth = 0 )
    {
        string log_text = "fade_in:" + in_color;
        Debug.Log( log_text.Red() );
        sprite_.depth = in_depth;
        is_fade_ = true;
        body_.SetActive( true );
        sprite_.color = in_color;
        alpha_anime_.play();
    }
    
    //-------------------
    // アウト
    //-------------------
    public virtual void fade_out( int in_depth = 0 )
    {
        string log_text = "fade_out";
        Debug.Log( log_text.Red() );
        sprite_.depth = in_depth;
        is_fade_ = false;
        body_.SetActive( true );
        sprite_.color = Color.black;
        alpha_anime_.reverse();
    }
    
    //-------------------
    // アウト
    //-------------------
    public virtual void fade_out( Color in_color, int in_depth = 0 )
    {
        string log_text = "fade_out:" + in_color;
        Debug.Log( log_text.Red() );
        sprite_.depth = in_depth;
        is_fade_ = false;
        body_.SetActive( true );
        sprite_.color = in_color;
        alpha_anime_.reverse();
    }

    //-------------------
    // トランザイト:
    //-------------------
    public virtual void fade_off()
    {
        string log_text = "fade_off";
        Debug.Log( log_text.Red() );
        // Hides the cover at once. No animation runs, so is_end still reflects whatever the
        // previous fade left.
        is_fade_ = true;
        body_.SetActive( false );
    }

    //-------------------
    // トランザイト:
    //-------------------
    public virtual void fade_on( Color in_color, int in_depth = 0 )
    {
        string log_text = "fade_on";
        Debug.Log( log_text.Red() );
        is_fade_ = false;
        sprite_.depth = in_depth;
        sprite_.color = in_color;
        body_.SetActive( true );
    }

    //-------------------
    // ログ
    //-------------------
    public IEnumerator time_log()
    {
        Debug.Log( "FadeBase.start:" );
        // Logs the sprite alpha every frame until the animation reports its end; this is for
        // tracing fade timing only.
        while( true )
        {
            Debug.Log( "FadeBase.Alpha:" + alpha_anime_.sprite.color.a );
            if( alpha_anime_.isEnd() ){ break; }
            yield return null;
        }
        Debug.Log( "FadeBase.end:" );
    }
    public void Time_Log()
    {
        Debug.Log( "Time_Log" );
        StartCoroutine( time_log() );
    }

    //-------------------
    // wait
    //-------------------
    public IEnumerator wait()
    {
        while( true )
        {
            if( alpha_anime_.isEnd() ){ break; }
            yield return null;
        }
        // One extra frame passes after the animation ends before end_action runs.
        yield return null;
        if( end_action != null )
        {
            // Cleared after the call, so a later WaitAndExecution with no new action assigned does
            // nothing.
            end_action();
            end_action = null;
        }
    }
    public void WaitAndExecution()
    {
        Debug.Log( "WaitAndExecution" );
        StartCoroutine( wait() );
    }
}
