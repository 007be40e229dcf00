/*
 * Loads a Lua script from a text asset, then calls its button_make function once per frame until
 * it returns true, then does the same with button_loop. MenuButtonLuaCtrl owns the coroutines and
 * the is_load/is_end flags. MenuBuutonLua wraps the LuaScript, gives the script a "Button" library
 * with PushButton and Wait, and holds the stored function references. load must come first, since
 * it creates the Lua state and feeds the text to InitLua through the loader callback.
 */
using UniLua;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuButtonLuaCtrl : LuaScriptCtrl
{
	bool is_load_ = false;
	public bool is_load{get{ return is_load_ ; }}

	bool is_end_ = true;
	public bool is_end{get{ return is_end_ ; }}

	//ボタン操作用Luaオブジェクト
	MenuBuutonLua buuton_lua_ = new MenuBuutonLua() ;

	IEnumerator loadCoroutine( string in_file_path , string in_file_name )
	{
		//初期化
		is_load_ = false ;



		// Creates the LuaScript before the asset request, so the InitLua callback has a state to
		// load into.
		buuton_lua_.Init( this ) ;



		AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load ;

		AssetsDataLoad.AssetsData[] data_list =
		{
			new AssetsDataLoad.AssetsData()
			{
				path					= in_file_path,
				name					= in_file_name,
				is_platform				= true,
				callback				= this.InitLua,
			},
		};

		foreach( AssetsDataLoad.AssetsData data in data_list )
		{
			StartCoroutine( assets_data_load.loadText( data ) ) ;
		}

		//落ち着くように
		yield return null ;
		//1フレーム待つ
		while( true )
		{
			//ロードが終わるまで待つ
			bool is_load = true ;
			//1個でもロード未完了がある場合はfalseにする
			foreach( AssetsDataLoad.AssetsData data in data_list )
			{
				// The loop exits on the first frame on which every requested asset reports is_end.
				if( data.is_end == false )
				{
					is_load = false ;
				}
			}
			//全てのロードが終わったら抜ける
			if( is_load == true )
			{
				break ;
			}

			//1フレーム待つ
			yield return null ;
		}

		while( true )
		{
			// When button_make returns false, the coroutine calls it again on the next frame.
			if ( buuton_lua_.make() )
			{
				break ;
			}

			yield return null;
		}

		// button_loop starts only once button_make has finished.
		play() ;

		//初期化
		is_load_ = true ;

		//1フレーム待つ
		yield return null ;
	}

	IEnumerator playCoroutine()
	{
		//初期化中は省く
		is_end_ = false ;

		while( true )
		{
			if ( buuton_lua_.loop() )
			{
				break ;
			}

			//1フレーム待つ
			yield return null ;
		}

		//1フレーム待つ
		yield return null ;

		// is_end_ stays false for as long as button_loop is being polled, and turns true one frame
		// after it returns true.
		is_end_ = true ;
	}

	public void LoadLua( AssetsDataLoad.AssetsData in_data )
	{
		buuton_lua_.LoadLua( in_data.text ) ;
	}

	public void InitLua( AssetsDataLoad.AssetsData in_data )
	{
		buuton_lua_.InitLua( in_data.text ) ;
	}

	//ロード
	public void load( string in_file_path , string in_file_name )
	{
		StartCoroutine( loadCoroutine( in_file_path , in_file_name ) ) ;
	}

	//動く処理の開始
	public void play()
	{
		StartCoroutine( playCoroutine() ) ;
	}
}
public class MenuBuutonLua
{
	//呼び出しに使う親クラス
	MenuButtonLuaCtrl ctrl_ = null ;



	IEnumerator enumerator_ ;

	bool lua_ret_ = false;
	LuaScript lua_script_ = null ;

	/// <summary>
	/// Both references stay -1 until InitLua stores them, so make and loop only work after the
	/// script has been initialised.
	/// </summary>
	int ref_button_make_ = -1 ;
	int ref_button_loop_ = -1 ;
	
	
	
	public void Init( MenuButtonLuaCtrl ctrl )
	{
		ctrl_ = ctrl ;

		lua_script_ = new LuaScript() ;
		lua_script_.Init() ;
	}
	
	public void LoadLua( string in_text )
	{
		lua_script_.LoadLua( in_text ) ;
		lua_script_.CallLua() ;
	}

	//Luaデータ読み込みと初期化
	public void InitLua( string in_text )
	{
		//Luaデータのロード
		lua_script_.LoadLua( in_text ) ;
		
		lua_script_.CallLua() ;

		//ライブラリを開いておく
		lua_script_.OpenLibs( "Button" , OpenLib ) ;

		ref_button_make_ = lua_script_.StoreMethod( "button_make" ) ;
		ref_button_loop_ = lua_script_.StoreMethod( "button_loop" ) ;

		//初期化
		lua_script_.InitLua() ;
	}
	
	//ライブラリの登録
	public int OpenLib( ILuaState lua )
	{
		NameFuncPair[] funcs = {
			
			new NameFuncPair( "PushButton", PushButton ),
			
			//待ち処理
			new NameFuncPair( "Wait", Wait ),
		} ;
		
		lua.L_NewLib(funcs) ;
		
		// Returns 1 so that the library table built by L_NewLib is the single value returned to
		// Lua.
		return 1 ;
	}
	

	
	
	//初期化、ロード関数
	public bool make()
	{
		return lua_script_.CallMethod( ref_button_make_ ) ;
	}

	//ループ関数
	public bool loop()
	{
		return lua_script_.CallMethod( ref_button_loop_ ) ;
	}
	
	int Wait( ILuaState in_lua )
	{
		// The script calls Wait repeatedly. The first call reads the seconds argument and
		// registers one coroutine, and later calls only report lua_ret_.
		if( enumerator_ == null )
		{
			float time = System.Convert.ToSingle( in_lua.L_CheckNumber(1) ) ;

			enumerator_ = coroutine(
				time
			) ;
			ctrl_.SetLuaCoroutine( enumerator_ , reset ) ;
		}
		
		// The script gets true while the timer runs. Once end() clears lua_ret_, Wait returns
		// false and clears enumerator_, so the next Wait call starts a new timer.
		in_lua.PushBoolean (lua_ret_) ;
		if( lua_ret_ == false )
		{
			reset() ;
		}
		
		return 1 ;
	}

	IEnumerator coroutine( float in_time )
	{
		// Set before the timer is registered; end() is the timer's completion callback, and it
		// clears this flag so the loop below can exit.
		lua_ret_ = true ;
		
		ctrl_.SetLuaCoroutine( wait_coroutine( in_time ) , end , true ) ;

		while( true )
		{
			if( lua_ret_ == false )
			{
				break ;
			}
			yield return null ;
		}

		yield return null ;
	}
	
	public void end()
	{
		lua_ret_ = false ;
	}
	
	public void reset()
	{
		enumerator_ = null ;
	}

	//指定秒数待つ
	public IEnumerator wait_coroutine( float time )
	{
		yield return new WaitForSeconds( time ) ;
	}

	//ボタンを押す
	public int PushButton( ILuaState lua )
	{
		string type = lua.L_CheckString( 1 ) ;

		GameSystem.instance.button_manager.PushButton( type ) ;

		return 1 ;
	}
}
