/*
 * Keeps a list of menu animation components and drives them by the name of the GameObject each one
 * sits on. CreateAnimation adds a new component and stores its parameters, and SetAnimation
 * registers one that is already present. The name-based methods resolve their target through
 * GetAnimation and do nothing when the name is unknown, except IsEndAnimation, which reports an
 * unknown name as finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAnimationManager : MonoBehaviour
{
	//アニメーション格納リスト
	public List<IMenuAnimationBase> anim_list_ = new List<IMenuAnimationBase>();

	//アニメーションの追加
	//Tはアニメーションスクリプトの型指定用
	public void CreateAnimation< T >( GameObject in_obj ,
									  float start ,
									  float end ,
									  int axis ) where T : BaseAnimation, IMenuAnimationBase
	{
		//すでにAnimationが取られているか調べる
		if( in_obj.GetComponent< T >() != null )
		{
			//既にコンポーネントがあるのでreturn
			return ;
		}

		// The guard above checks the GameObject's components, not anim_list_; the parameters are
		// set before the component is added to the list.
		T anim = in_obj.AddComponent<T>() ;
		//パラメーター保存
		anim.SetParam ( start , end , axis ) ;

		//作ったAnimationを追加
		anim_list_.Add( anim ) ;
	}

	//アニメーションの追加
	public void SetAnimation( GameObject in_obj )
	{
		//すでにAnimationが取られているか調べる
		if( GetAnimation( in_obj.name ) != null )
		{
			return ;
		}

		//Animationをとる
		IMenuAnimationBase anim = in_obj.GetComponent< IMenuAnimationBase >() ;
		
		//作ったAnimationを追加
		anim_list_.Add( anim ) ;
	}

	//アニメーションスピードの更新
	public void SetSpeed( string prefab_name , float speed )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		if( anim != null )
		{
			//再生
			anim.play_speed    = speed ;
			//元に戻るときのスピードも追加
			anim.reverse_speed = speed ;
		}
	}

	//アニメーション待ち時間の更新
	public void SetWait( string prefab_name , float wait )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		if( anim != null )
		{
			//待ち時間の更新
			anim.wait_time = wait ;
		}
	}

	//アニメーション開始
	public void Play( string prefab_name )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		if( anim != null )
		{
			//再生
			anim.play() ;
		}
	}
	
	//アニメーション逆再生開始
	public void Reverse( string prefab_name )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		if( anim != null )
		{
			//逆再生再生
			anim.reverse() ;
		}
	}

	//終了しているか
	public bool IsEndAnimation( string prefab_name )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		if( anim != null )
		{
			//終わっているかどうか
			return anim.isEnd() ;
		}

		//存在しないので再生の必要がない==終わっている
		return true ;
	}

	//アニメーションの削除
	public void RemoveAnimation( string prefab_name )
	{
		//アニメーションそのものを取ってくる
		IMenuAnimationBase anim = GetAnimation( prefab_name ) ;
		// The entry leaves the list before anim.anim is destroyed, so later lookups by this name
		// return null.
		if( anim != null )
		{
			//リストから外す
			anim_list_.Remove( anim ) ;
			//コンポーネントを削除
			Destroy( anim.anim ) ;
		}
	}
    
    public IMenuAnimationBase GetAnimation( string prefab_name )
    {
		// A linear scan returns the first entry whose GameObject name matches exactly, so objects
		// that share a name resolve to whichever was added first.
		foreach( IMenuAnimationBase anim in anim_list_ )
        {
			//名前の取得
			if( anim.gameObject.name == prefab_name )
			{
				//名前が一緒なら返す
				return anim ;
			}
        }
        //取得出来なかったのでnull
        return null ;
    }
}
