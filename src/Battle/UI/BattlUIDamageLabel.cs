/*
 * Shows a floating damage number or text popup built from a pool of eight action labels, one label
 * per digit or character. StartDamage and StartMissDamage both run Init, which builds the pool
 * only once, tilt the popup at a random angle while counter-rotating the inner transform, lay out
 * and reset the needed labels, then start a colour animation and openCoroutine. The coroutine
 * plays the labels one after another, holds, fades the widget for numeric damage, destroys the
 * target object, hides the labels and returns this transform to the damage pool. label_list_,
 * startdamage, colorAnim and damase_base_ are inherited from BattleUICountBase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Battle.UI
{
	public class BattlUIDamageLabel : BattleUICountBase
	{
		/// <summary>
		/// Tilt range in degrees: the popup is rotated by a random angle between -angle_limit and
		/// +angle_limit.
		/// </summary>
		[SerializeField] private float angle_limit = 60.0f;
		/// <summary>
		/// intervalTime staggers label starts, displayTime is the hold after the last start,
		/// vanishTime is the fade length.
		/// </summary>
		[SerializeField] private float intervalTime = 0.1f;
		[SerializeField] private float displayTime = 1.3f;
		[SerializeField] private float vanishTime = 0.5f;
		[SerializeField] public  float render_damage_time;
		
		[SerializeField] private DamageNumberColor color_pallet;

		[SerializeField] private UIWidget widget;
		[SerializeField] private BattlUIActionLabel damagelabelPref;
		
		/// <summary>
		/// Label i always shows digit or character i of the current popup, so the same pooled
		/// objects are reused on every show.
		/// </summary>
		private List<BattlUIActionLabel> instantiate_label_list_ = new List<BattlUIActionLabel>();
		public int damage_stack = 0;
		
		private Vector3 position_base_ = new Vector3( -20.0f, 0.0f, 0.0f );

		public override void Init( BattleDamageBase damage_base, bool string_flag )
		{
			// The pool and the tween hook are built only while damase_base_ is still null, and
			// base.Init is reached only on that path, so later calls do nothing here.
			if( damase_base_ == null )
			{
				for( int i = 0; i < 8; i++ )
				{
					var label = Instantiate( damagelabelPref ) as BattlUIActionLabel;
					var transform = label.cachedTransform;
					// Parenting to adjustTransform makes every digit share its counter-rotation.
					transform.parent = adjustTransform;
					transform.localScale = Vector3.one;
					transform.gameObject.SetActive( false );
					instantiate_label_list_.Add( label );
				}
				
				// Hooked whatever the first use is, as a pooled label may later show numeric damage;
				// colorAnim plays only for numeric damage.
				colorAnim.OnTween += damageLabelUpdate;

				base.Init( damage_base, string_flag );
			}
		}

		public void StartDamage( BattleDamageBase damage_base, Transform target, int damage, AttributeAdvantage advantage )
		{
			Init( damage_base, false );

			// Outer rotation is angle and inner is 360 minus angle; for angle 30 the inner is 330,
			// so the two cancel and the digits stay upright while the popup's offset is tilted.
			var angle = Random.Range( -angle_limit, angle_limit );
			thisTransform.localEulerAngles = new Vector3( 0.0f, 0.0f, angle );
			adjustTransform.localEulerAngles = new Vector3( 0.0f, 0.0f, 360.0f - angle );
			
			targetTransform = target;

			//ダメージ計算
			enddamage = damage;
			// The start colour is always the normal pair; the switch below picks only the end
			// pair.
			startColor[ 0 ] = color_pallet.NormalDamageColor;
			startColor[ 1 ] = color_pallet.NormalDamageColorBottm;

			float scale = 1.0f;
			float space_scale = 1.0f;
			widget.alpha = 1.0f;
			position_offset = Vector3.zero;
			
			// Advantageous uses spacing 2.0, Disadvantage spacing 0.75 with scale 1.1, Healing
			// shifts the popup by position_base_ times 5, that is x -100; every case sets
			// startdamage equal to enddamage.
			switch( advantage )
			{
				case AttributeAdvantage.Advantageous:
					space_scale = 2.0f;
					scale = 1.0f;
					endColor[ 0 ] = color_pallet.GoodDamageColor;
					endColor[ 1 ] = color_pallet.GoodDamageColorBottm;
					startdamage = enddamage;
					break;

				case AttributeAdvantage.Disadvantage:
					space_scale = 0.75f;
					scale = 1.1f;
					endColor[ 0 ] = color_pallet.BadDamageColor;
					endColor[ 1 ] = color_pallet.BadDamageColorBottm;
					startdamage = enddamage;
					break;

				case AttributeAdvantage.Healing:
					space_scale = 1.0f;
					scale = 1.0f;
					endColor[ 0 ] = color_pallet.HealingColor;
					endColor[ 1 ] = color_pallet.HealingColorBottm;
					position_offset = position_base_ * 5.0f;
					startdamage = enddamage;
					break;

				default:
					space_scale = 1.0f;
					scale = 1.0f;
					endColor[ 0 ] = color_pallet.NormalDamageColor;
					endColor[ 1 ] = color_pallet.NormalDamageColorBottm;
					startdamage = enddamage;
					break;	
			}


			//桁数割り出し(※ダメージ、回復の値で大きい方を求める)
			int  digit, roop;
			// Both values are equal after the switch, so the digit count comes from enddamage; a
			// non-positive count stops here with no label shown and no coroutine started.
			if( startdamage > enddamage )
			{
				digit = GetDigit( startdamage );
			}
			else
			{
				digit = GetDigit( enddamage );
			}
			if( digit <= 0 )
				return;

			//ラベル生成
			label_list_.Clear();
			// Label x is 40 minus 20 times index times space_scale; with spacing 1 the labels sit
			// at 40, 20, 0, -20.
			for( roop = 0; roop < digit; roop++ )
			{
				 //ラベル生成
				BattlUIActionLabel clone_label = instantiate_label_list_[roop];

				//初期化
				clone_label.cachedTransform.localPosition = ( position_base_ * roop * space_scale ) - ( position_base_ * 2.0f );
				clone_label.BasePositionReset();
				instantiate_label_list_[ roop ].reset();
				// space_scale is both the spacing and the scale animation's end value, so a
				// disadvantaged label animates from 1.1 to 0.75.
				clone_label.SetScale( scale, space_scale );
				clone_label.gameObject.SetActive( true );

				//リストへ追加
				label_list_.Add( clone_label );
			}
			damageListUpdate( startdamage );
			
			// colorAnim was hooked to damageLabelUpdate in Init, so restarting it drives the label
			// updates during the tween.
			colorAnim.reset();
			colorAnim.play();
			StartCoroutine( openCoroutine( true ) );
		}

		public void StartMissDamage( BattleDamageBase damage_base, Transform target, string text, float interval )
		{
			Init( damage_base, true );
			
			var angle = Random.Range( -angle_limit, angle_limit );
			thisTransform.localEulerAngles = new Vector3( 0.0f, 0.0f, angle );
			adjustTransform.localEulerAngles = new Vector3( 0.0f, 0.0f, 360.0f - angle );

			targetTransform = target;

			//ダメージ計算
			startColor[ 0 ] = color_pallet.NormalDamageColor;
			startColor[ 1 ] = color_pallet.NormalDamageColorBottm;

			float scale = 1.0f;
			float space_scale = 1.0f;
			widget.alpha = 1.0f;
			position_offset = Vector3.zero;
			
			// One label per character of the text, and interval widens the spacing: with interval
			// 1.5, label 2 sits at 40 minus 60, that is x -20.
			int digit = text.Length;
				
			//ラベル生成
			label_list_.Clear();
			for( int i = 0; i < digit; i++ )
			{
				 //ラベル生成
				BattlUIActionLabel clone_label = instantiate_label_list_[ i ];

				//初期化
				clone_label.cachedTransform.localPosition = ( position_base_ * (float)i * space_scale * interval) - position_base_ * 2.0f;
				clone_label.BasePositionReset();
				instantiate_label_list_[ i ].reset();
				clone_label.SetScale( scale, space_scale );
				clone_label.gameObject.SetActive( true );

				//リストへ追加
				label_list_.Add( clone_label );
			}

			damageListUpdate( text );
			
			missColorAnim.reset();
			missColorAnim.play();
			// false skips the fade, so the miss text stays fully opaque until it is hidden.
			StartCoroutine( openCoroutine( false ) );
		}
		
		private IEnumerator openCoroutine( bool alpha )
		{
			// The wait is intervalTime per damage_list_ entry plus a quarter of display and vanish
			// time; with the defaults and three entries that is 0.3 plus 0.45, 0.75 seconds.
			damase_base_.maya_camera.WaitStart( ( intervalTime * damage_list_.Count ) +
			                                    ( ( displayTime + vanishTime ) * 0.25f ) );

			// Label i starts i times intervalTime after the first, giving the staggered pop.
			for ( int i = 0; i < label_list_.Count; i++)
			{
				label_list_[ i ].play();
				yield return new WaitForSeconds( intervalTime );
			}

			yield return new WaitForSeconds( displayTime );
			
			float time = vanishTime;
			while( time >= 0.0f )
			{
				time -= Time.deltaTime;
				if( alpha )
				{
					// Alpha falls linearly from 1 to 0; with vanishTime 0.5, after 0.25 seconds it
					// is 0.5.
					widget.alpha = Mathf.Clamp( time / vanishTime, 0.0f, 1.0f );
				}

				yield return null;
			}
			
			if( targetTransform != null )
			{
				// The target object passed to StartDamage is destroyed here, not just hidden.
				Destroy ( targetTransform.gameObject );
			}

			foreach( var label in label_list_ )
			{
				label.gameObject.SetActive( false );

				// Reset only when at least one label was shown, since it sits inside the loop.
				damage_stack = 0;
			}

			// Returns this popup to the pool; on reuse damase_base_ is already set, so Init skips
			// building the pool again.
			damase_base_.damage_pool.Despawn( thisTransform );
		}
	}
}
