/*
 * Scrolls a row of arrow copies leftward in a loop. Start spawns 864 / 288 = 3 copies at x 576,
 * 288 and 0; Update moves each left by 864 * deltaTime / speed_, so one lap takes speed_ seconds,
 * and moves an arrow right by 864 once it passes -288.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleOrderArrow : MonoBehaviour {

    [SerializeField]
    Transform arrow_object_pref_;
    Vector3 start_pos_ = new Vector3(864f , 0 , 0 );

    [SerializeField]
    float speed_ = 5;

    int size_ = 288;

    List<Transform> arrow_list_ = new List<Transform>();

	// Use this for initialization
	void Start () {
        for (int i = 0; i < start_pos_.x / size_; i++)
        {
            Transform arrow_trs = (Transform)Instantiate(this.arrow_object_pref_);
            arrow_trs.SetParent(transform, false);
            arrow_trs.localScale = Vector3.one;
            arrow_trs.localPosition = start_pos_ + (Vector3.left * (i + 1) * size_);
            this.arrow_list_.Add(arrow_trs);
        }
	}
	
	// Update is called once per frame
	void Update () {
	    foreach( var arrow in this.arrow_list_ )
        {
            arrow.localPosition -= start_pos_ * Time.deltaTime / speed_;
            if( arrow.localPosition.x < -size_ )
            {
                arrow.localPosition += start_pos_;
            }
        }
    }
}
