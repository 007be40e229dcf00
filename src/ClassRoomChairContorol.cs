/*
 * Drives one classroom chair. Start enables the child Animator and creates three anchor children
 * at fixed local offsets. The play methods switch the Animator between its push, pull and
 * pulled-wait states.
 */
using UnityEngine;
using System.Collections.Generic;

// 授業風景の机
public class ClassRoomChairContorol : MonoBehaviour {
	Animator chair_anim;

	Vector3[] pos_list_ = new Vector3[]{
		new Vector3(0.4f,0.084f,0.3f),
		new Vector3(0.41f,0.06f,0.323f),
		new Vector3(0.433f,0.02f,0.318f),
	};

	List<Transform> anchors_list_ = new List<Transform>();

	/// <summary>
	/// size picks anchor 0, 1 or 2. The list is filled in Start, so it has no anchors before Start
	/// has run.
	/// </summary>
	public Transform GetAnchor(int size){
		return anchors_list_[size];
	}

	public void PlayChair( bool push ){
		if(push){
			chair_anim.Play("chair_push");
		}else{
			chair_anim.Play("chair_pull");
		}
	}

	public void SetPullChair(){
		chair_anim.Play("chair_pull_wait");
	}

	void Start () {
		chair_anim = GetComponentInChildren<Animator>();
		chair_anim.enabled = true;

		for(int i=0;i<3;++i){
			Transform new_anchor = new GameObject("Anchor_"+i).transform;
			anchors_list_.Add(new_anchor);
			new_anchor.SetParent(transform,false);
			new_anchor.localPosition = pos_list_[i];
		}
	}
}
