/*
 * Collects the chairs under chars_object_ into five lists by the number after the first underscore
 * in each child's name, and adds a chair controller to each; for example, a child named desk_2
 * goes to list 2. Negative numbers are skipped. Each list is then sorted by name and drops its
 * first entry.
 */
using UnityEngine;
using System.Collections.Generic;

// 授業風景の机管理
public class ClassRoomChairManager : MonoBehaviour {
	[SerializeField]Transform chars_object_;

	public List<List<ClassRoomChairContorol>> chars_list_ = new List<List<ClassRoomChairContorol>>();

	void Start () {
		for(int i=0;i<5;++i){
			chars_list_.Add(new List<ClassRoomChairContorol>());
		}
		foreach( Transform chara in chars_object_ ){
			string[] parame = chara.name.Split('_');
			int id = int.Parse(parame[1]);

			if(id >= 0){
				chars_list_[id].Add(chara.gameObject.AddComponent<ClassRoomChairContorol>());
			}
		}
		foreach(List<ClassRoomChairContorol> list in chars_list_){
			list.Sort((obj1,obj2)=>{
				return string.Compare(obj1.name,obj2.name);
			});
			list.RemoveAt(0);
		}
	}
}
