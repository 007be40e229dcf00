/*
 * Plays a one-shot splash: play starts a coroutine that fades in on the shared Fade, holds three
 * seconds, fades to black and then sets is_end, which callers poll to learn the sequence is over.
 * Each fade is awaited by polling Fade.instance.is_end once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//==================================================
//  ・制作会社.
//==================================================
public class PublisherCtrl : MonoBehaviour {
	


	//==================================================
	//  ・メンバ変数.
	//==================================================
	
	//  ・終了状態.
	private bool is_end_ = false; 


	//==================================================
	//  ・ゲッタ.
	//==================================================
	public bool is_end { 
		get { return is_end_; }
	}
	
	//==================================================
	//  ・内部用メンバ関数.
	//==================================================
	
	//  ・再生コルーチン.
	private IEnumerator playCoroutine () { 
		
		// Reset so a repeated play reports not ended until its own run finishes.
		is_end_ = false; 
		
		Fade.instance.fade_in( 0 ); 
		while ( true ) { 
			if ( Fade.instance.is_end ) { 
				break; 
			}
			yield return null; 
		}
		yield return new WaitForSeconds( 3f ); 
        Fade.instance.fade_out( Color.black , 0 ); 
        while ( true ) { 
            if ( Fade.instance.is_end ) { 
                break; 
            }
            yield return null; 
		}

		is_end_ = true; 
		
	}
	
	
	//  ・再生.
	public void play () { 
		StartCoroutine( playCoroutine() ); 
	}



}
