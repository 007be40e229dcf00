/*
 * Shows a closeness rank, the value needed for the next rank and a fill gauge. The gauge fill is
 * now divided by max, so the defaults of 500 and 1000 show it half full at Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 親密度の表示
/// </summary>
public class Closeness : MonoBehaviour {

	[SerializeField]
	private UILabel closeness_index_;
	[SerializeField]
	private UISprite closeness_gauge_;
	[SerializeField]
	private VolumAnimation gauge_animation_;
	[SerializeField]
	private UILabel closeness_need_exp_;

	float max = 1000;
	float now = 500;

	// Use this for initialization
	void Start() {

		SetGaugeInit();
	}

	//現在の親密度ランクの表示
	public void SetNowClosenessIndex( int index ) {
		closeness_index_.text = index.ToString();
	}

	//親密度ランクUPに必要な値の表示
	public void SetNeedClosenessIndex( int index ) {
		closeness_need_exp_.text = index.ToString();
	}


	//親密度ゲージの現在値を設定
	public void SetGaugeInit() {
		float val = 0.0f;
		val = now / max;
		closeness_gauge_.fillAmount = val;
	}

	//親密度ゲージの増加
	private IEnumerator GaugeUp( float val ) {
		// Tweens from now to now + val, passing each step to SetGauge, and finishes once the
		// animation reports its end.
		gauge_animation_.param_start_ = now;
		gauge_animation_.param_end_ = now + val;
		gauge_animation_.OnTween = SetGauge;

		gauge_animation_.play();

		while( gauge_animation_.isEnd() == false ) {
			yield return null;
		}
	}

	private void SetGauge( float val ) {
		closeness_gauge_.fillAmount = GetRatio( val );
	}

	//親密度の割合
	private float GetRatio( float var ) {
		// Values above max are clamped so the fill never passes 1: 1200 with max 1000 gives 1.0,
		// and 750 gives 0.75.
		if( var > max ) {
			var = max;
		}

		return ( var ) / max;
	}
}
