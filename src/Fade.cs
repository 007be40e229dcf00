/*
 * Keeps one global screen fade. The first Fade component to wake up registers itself, and later
 * ones leave it in place. Other code reaches it through instance, which logs an error but still
 * returns null when no Fade has woken yet.
 */
using UnityEngine;
using tm;

//---------------------------
//画面フェードコントローラ
//---------------------------
public class Fade : FadeBase {
    //-------------------
    // Field
    //-------------------
    static Fade			instance_;
    public static Fade instance { get
        {
            if( instance_ == null ){ Debug.LogError( "Not Fade instance !!" ); }
            return instance_;
        } }
    //-------------------
    // GameObject:初期化
    //-------------------
    void init()
    {
        if( instance_ != null ){ return; }
        instance_ = gameObject.GetComponent<Fade>();
    }
    
    //-------------------
    // 初期化
    //-------------------
    void Awake()
    {
        init();
    }
}
