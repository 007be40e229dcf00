/*
 * When it starts, creates one instance each of three effect prefabs under body_ and exposes them,
 * so the fade, failure and floor effects can be played on demand. Each instance sits at local
 * position (1, 1, 1) with a uniform scale of 450 relative to body_.
 */
using UnityEngine;
using tm;

//---------------------------
// Fadeエフェクトコントローラー
//---------------------------
public class FadeEffectCtrl : MonoBehaviour {
	//-------------------
	// Field
	//-------------------
	FadeEffect					fade_effect_;
	FadeEffect					failure_effect_;
	FadeEffect					floor_effect_;
	[SerializeField] GameObject	body_;
	[SerializeField] GameObject	fade_effect_prefab_;
	[SerializeField] GameObject	failure_effect_prefab_;
	[SerializeField] GameObject	floor_effect_prefab_;

	//-------------------
	// Field
	//-------------------
	public FadeEffect fade_effect { get{ return fade_effect_; } }
	public FadeEffect failure_effect { get{ return failure_effect_; } }
	public FadeEffect floor_effect { get{ return floor_effect_; } }

	//-------------------
	// 初期化
	//-------------------
	void Start () {

		{	// フェードエフェクト
			// The three blocks differ only in prefab and target field. Each prefab must carry a
			// FadeEffect component, otherwise GetComponent leaves the field null.
			GameObject	obj						= Instantiate(fade_effect_prefab_) as GameObject;
			obj.transform.parent				= body_.transform;
			obj.transform.localPosition			= Vector3.one;
			obj.transform.localScale			= new Vector3( 450f, 450f, 450f );
			fade_effect_ = obj.GetComponent<FadeEffect>();
		}

		{	// フェードエフェクト
			GameObject	obj						= Instantiate(failure_effect_prefab_) as GameObject;
			obj.transform.parent				= body_.transform;
			obj.transform.localPosition			= Vector3.one;
			obj.transform.localScale			= new Vector3( 450f, 450f, 450f );
			failure_effect_ = obj.GetComponent<FadeEffect>();
		}

		{	// フェードエフェクト
			GameObject	obj						= Instantiate(floor_effect_prefab_) as GameObject;
			obj.transform.parent				= body_.transform;
			obj.transform.localPosition			= Vector3.one;
			obj.transform.localScale			= new Vector3( 450f, 450f, 450f );
			floor_effect_ = obj.GetComponent<FadeEffect>();
		}
	}

	//-------------------
	// フェード
	//-------------------
	public void fadeEffect () {
		// The play methods rely on Start having run; before that the effect fields are still null.
		fade_effect_.play();
	}

	//-------------------
	// フェード
	//-------------------
	public void failureEffect () {
		failure_effect_.play();
	}

	//-------------------
	// フェード
	//-------------------
	public void floorEffect () {
		floor_effect_.play();
	}
}
