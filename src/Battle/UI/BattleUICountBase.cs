/*
 * Shows a number or a short string as a row of single-character labels that follow a target in the
 * 3D battle view. Init stores the shared BattleDamageBase once and hooks both colour tweens to the
 * same colour blend. Numbers are split into one digit per power of ten, and strings are reversed,
 * so index 0 holds the rightmost character. Once targetTransform is set, LateUpdate moves the
 * object to the target's projected position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle.UI
{
public class BattleUICountBase : UINumberBase
{
	[SerializeField]
	protected VolumAnimation colorAnim;
	[SerializeField]
	protected VolumAnimation missColorAnim;
	
	[SerializeField]
	protected Transform adjustTransform;
	/// <summary>
	/// Null until a subclass sets it. LateUpdate skips chasing while it is null.
	/// </summary>
	protected Transform targetTransform;
	protected Transform thisTransform;
	protected BattleDamageBase damase_base_;

	protected int enddamage;
	protected int startdamage;
	
	/// <summary>
	/// Index 0 is the main text colour and index 1 is the second colour passed to setColor.
	/// </summary>
	protected Color[] startColor = new Color[2];
	protected Color[] endColor = new Color[2];
	
	protected List<BattlUIActionLabel> label_list_ = new List<BattlUIActionLabel>();
	protected List<int> damage_list_ = new List<int>();
	protected List<int> over_kill_list_ = new List<int>();
	protected List<string> miss_list_ = new List<string>();
	
	protected Vector3 position_offset = Vector3.zero;
	protected Vector3 add_pos_offset = Vector3.zero;

	public virtual void Init(BattleDamageBase damage_base, bool string_flag) {
		// The null check makes a reused object skip this block on later calls. The handlers are
		// therefore added only once, and a different damage_base passed later is ignored.
		if(damase_base_ == null){
			thisTransform = transform;
			damase_base_ = damage_base;
			
			// Both are hooked, as a pooled object may later show the other kind.
			colorAnim.OnTween += damageLabelColorUpdate;
			missColorAnim.OnTween += damageLabelColorUpdate;
		}
	}
	
	protected void damageLabelColorUpdate(float value) {
		// Linear blend: value 0 gives the start colour and 1 gives the end colour. At 0.25 the
		// result is 75% start and 25% end.
		Color col = startColor[0] * ( 1.0f - value ) + endColor[0] * value;
		Color bcol = startColor[1] * ( 1.0f - value ) + endColor[1] * value;
		for(int i = 0; i < label_list_.Count; i++){
			label_list_[i].setColor(col, bcol);			
		}
	}
	
	protected void damageLabelUpdate(float value) {
		// Example: startdamage 0, enddamage 1000, value 0.5 gives 500. Fractions round down, so
		// 333.9 shows as 333.
		int value_damage = Mathf.FloorToInt(startdamage * ( 1.0f - value ) + enddamage * value);		
		damageListUpdate(value_damage);
	}
	
	protected void damageListUpdate(int damage) {
		//桁数を取得してダメージの数字に分解
		damage_list_.Clear();
		int temp = GetDigit(damage, 10);
		for(int i = 0; i < temp; i++) {
			// The i-th power of ten picks each place. For 345, which has three digits, the place
			// values are 1, 10 and 100.
			damage_list_.Add(GetDigitNumber(damage,(int)Mathf.Pow(10.0f, (float)(i))));
		}
		// Every label is first reset to white and -1. Labels beyond the new digit count then hold
		// no digit left from a longer earlier value.
		for(int i = 0; i < label_list_.Count; i++) {
			label_list_[i].setColor(Color.white, Color.white);
			label_list_[i].Num = -1;
		}
		
		if(damage_list_.Count > 0){
			// Needs at least as many labels as digits. Otherwise the index runs past label_list_.
			for(int i = 0; i < damage_list_.Count; i++){
				label_list_[i].Num = damage_list_[i];
			}
		}
	}

	protected void damageListUpdate(string string_render) {
		//桁数を取得してダメージの数字に分解
		miss_list_.Clear();

		char[] charArray = string_render.ToCharArray();
		// Reversing puts the last character at index 0, matching the digit order. "Miss" is stored
		// as s, s, i, M.
		System.Array.Reverse (charArray);
		for(int i = 0; i < charArray.Length; i++){
			miss_list_.Add(charArray[i].ToString());
		}

		for(int i = 0; i < label_list_.Count; i++) {
			label_list_[i].SetScale(1,1);
			label_list_[i].setColor(Color.white, Color.white);
			label_list_[i].Num = -1;
		}

		if(miss_list_.Count > 0){
			for(int i = 0; i < miss_list_.Count; i++){
				label_list_[i].String = miss_list_[i];

			}
		}
	}

	void LateUpdate () {
		if ( targetTransform != null ) {
			ChaseTarget();
		}
	}
	
	void ChaseTarget() {
		// A negative z in the camera's local space means the target lies behind the camera.
		if(damase_base_.maya_camera.mayacamera.transform.InverseTransformPoint(targetTransform.position).z < 0){
			//ターゲットがカメラの後ろにあったら表示を消す
			adjustTransform.gameObject.SetActive(false);
		}else{
			adjustTransform.gameObject.SetActive(true);
		}
		Vector3 screenPos = damase_base_.maya_camera.mayacamera.WorldToScreenPoint(targetTransform.position);
		// add_pos_offset is added in screen pixels before the conversion, and z is then pinned to
		// 2.5. position_offset is divided by the screen width, so 100 on a 1000-pixel screen adds
		// 0.1.
		screenPos = damase_base_.ui_camera.ScreenToWorldPoint(screenPos + add_pos_offset);
		screenPos.z = 2.5f;
		thisTransform.position = screenPos + position_offset / Screen.width;
	}
}
}
