/*
 * Builds the paged member list. SetMemberInfo merges the server list with the dictionary IDs to
 * mark locked members. InstantiateMembers then creates one group per five members, spawns one
 * scroll pin per group and sets the page label. Paging goes through the centre-on-child component,
 * whose finished callback updates the page number and the pin colours. MemberControllList and
 * member_collider_active_list_ both follow the sorted Members order, and SetMemberColliderActive
 * depends on that.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using WebClient.Struct;

public class MemberListManager : MonoBehaviour
{
	private const float SCROLL_PIN_LENGTH = 100.0f;

	[SerializeField] private Transform MemberRoot;
	[SerializeField] private GameObject PrefMemberGroup;
	[SerializeField] private GameObject PrefMemberObj;
	[SerializeField] private UIGrid uiGrid;
	[SerializeField] private UICenterOnChild centerChild;
	[SerializeField] private List<UILabel> page_num_text_;

	[SerializeField] private Transform scroll_pin_prefab_ = null;
	[SerializeField] private Transform name_back_area_prefab_ = null;
	[SerializeField] private Transform pin_parent_ = null;
	[SerializeField] private BoxCollider scroll_area_;

	public List<CharacterListData> Members { get; private set; }
	public List<ScrollPin> pin_list_;
	private List<Transform> GroupTransformList;
	private List<MemberController> MemberControllList = new List<MemberController>();
	private List<int> NotOpenID;

	private int center_index_ = 0;
	private List<bool> member_collider_active_list_ = new List<bool>();
	private string PAGE_COUNT_MAX_STRING;


	public void SetMemberInfo(List<CharacterListData> memberList)
	{
		// A new list is made so that the placeholders added below leave the caller's list
		// unchanged.
		this.Members = new List<CharacterListData>(memberList);

		List<int> tempList = new List<int>();

		NotOpenID = new List<int>();

		foreach (CharacterListData data in this.Members)
		{
			tempList.Add(data.master_id);
		}

		// マスターデータ上は存在するけど、実際には含まれていないID検索
		foreach (int id in GameSystem.instance.data_system.dictionary_data_system.GetCharacterDictionaryIDList())
		{
			// Any dictionary ID missing from the server list, except 10000000, becomes a locked
			// placeholder with status 0 and is recorded in NotOpenID.
			if (!tempList.Contains(id) && id != 10000000)
			{
				this.Members.Add(new CharacterListData { master_id = id, status = 0 });
				NotOpenID.Add(id);
			}
		}

		this.Members.Sort((a,b) => a.master_id - b.master_id );
		// One flag per sorted member: true for entries from the server, false for placeholders.
		member_collider_active_list_ = this.Members.Select(m => !NotOpenID.Contains(m.master_id)).ToList();
	}
	public void InstantiateMembers()
	{

		// Rounds up: 12 members give two full groups plus one, so 3 groups, the last holding two
		// cards.
		int GroupCount = Members.Count / 5;
		if (Members.Count % 5 > 0)
			GroupCount++;

		MemberControllList = new List<MemberController>();
		GroupTransformList = new List<Transform>();

		for (int i = 0; i < GroupCount; i++)
		{
			var groupObj = Instantiate(PrefMemberGroup);
			GroupTransformList.Add(groupObj.transform);
			groupObj.transform.SetParent(MemberRoot, false);
			groupObj.name = "Group" + i.ToString("00");
			for (int j = 0; j < 5; j++)
			{
				if (i * 5 + j < Members.Count)
				{
					GameObject memberObj = Instantiate(PrefMemberObj);
					memberObj.transform.SetParent(groupObj.transform, false);

					MemberController controller = memberObj.GetComponent<MemberController>();
					MemberControllList.Add(controller);
					controller.SetCharacterData(Members[i * 5 + j],NotOpenID.Contains(Members[i * 5 + j].master_id));
					
					// Cards at positions 1 and 3 of each group have their info lowered by 30
					// units.
					if (j % 2 != 0)
						controller.SetInfoPosUnder();
				}
				else
				{
					break;
				}
			}
		}
		
		uiGrid.enabled = true;
		centerChild.Recenter();
		centerChild.onFinished = OnSpringEnd;


		// With 3 groups this is "/03", and OnSpringEnd prefixes the current page, for example
		// "02/03".
		PAGE_COUNT_MAX_STRING = "/" + string.Format("{0:D2}", GroupTransformList.Count);

		// スクロールピンの生成
		for(int i = 0; i < GroupCount; i++)
		{
			Transform pin_trans = GameSystem.instance.pool_system.Spawn("Menu", scroll_pin_prefab_, Vector3.zero, Quaternion.identity, pin_parent_);
			// Places the pins 50 units apart and centred on x = 0: 3 groups give -50, 0 and 50.
			float offset_x = - SCROLL_PIN_LENGTH / 4.0f * (GroupCount - 1) + (SCROLL_PIN_LENGTH / 2.0f) * i;
			pin_trans.localPosition = new Vector3(offset_x, 0, 0);
			pin_trans.localScale = Vector3.one;
			pin_list_.Add(pin_trans.GetComponent<ScrollPin>());
		}

		// 後ろに配置する名前笠のスポーン
		Transform name_back_trans = GameSystem.instance.pool_system.Spawn("Menu", name_back_area_prefab_, Vector3.zero, Quaternion.identity, uiGrid.transform.parent);
		name_back_trans.localPosition = new Vector3(3000f, -200, 0);
		name_back_trans.localScale = Vector3.one;

		// Called directly once so that the label and the pins are correct before any scrolling.
		OnSpringEnd();
	}

	public void JumpIndex(int index)
	{
		centerChild.CenterOn(GroupTransformList[index]);
	}

	public void ScrollRightButtonMove()
	{
		int no = GetCenterGroupIndex() + 1;
		int maxGroup = GroupTransformList.Count;
		// Wraps from the last page to the first; the left button wraps the other way.
		if (no >= maxGroup)
			no = 0;

		centerChild.CenterOn(GroupTransformList[no]);

		StartCoroutine(WaitScrollCoroutine());
	}
	public void ScrollLeftButtonMove()
	{
		int no = GetCenterGroupIndex() -1;
		if (no < 0)
			no = GroupTransformList.Count() - 1;

		centerChild.CenterOn(GroupTransformList[no]);

		StartCoroutine(WaitScrollCoroutine());
	}

	void OnSpringEnd()
	{
		center_index_ = GetCenterGroupIndex();

		string pageNum = string.Format("{0:D2}", center_index_ + 1) + this.PAGE_COUNT_MAX_STRING;
		foreach (UILabel pageText in page_num_text_)
		{
			pageText.text = pageNum;
		}

		// スクロールピンの色を変える
		foreach (ScrollPin pin in this.pin_list_)
		{
			pin.SetPinColor(false);
		}
		this.pin_list_[this.center_index_].SetPinColor(true);
	}

	private IEnumerator WaitScrollCoroutine()
	{
		// For 0.4 s all member colliders, the scroll area and the buttons are off and centring is
		// disabled, so taps cannot interrupt the scroll. Afterwards the colliders follow the
		// per-member flags again.
		this.SetMemberColliderActive(false);
		GameSystem.instance.button_system.state = ButtonState.Off;
		centerChild.enabled = false;

		yield return  new WaitForSeconds(0.4f);

		GameSystem.instance.button_system.state = ButtonState.Normal;
		this.SetMemberColliderActive(true);
		centerChild.enabled = true;
	}

	public int GetCenterGroupIndex()
	{
		for(int i =0; i < GroupTransformList.Count; i ++)
		{
			if(GroupTransformList[i] == centerChild.centeredObject.transform)
			{
				return i;
			}
		}

		// Falls back to page 0 when the centred object is not one of the groups.
		return 0;
	}

	public void SetMemberColliderActive(bool active)
	{
			int i = 0;
		if(active)
		{
			foreach (MemberController control in this.MemberControllList)
			{
				// i walks MemberControllList in step with the flags, so both lists must come from
				// the same sorted Members.
				control.memberCollider.enabled = (this.member_collider_active_list_[i]);
				i++;
			}
			scroll_area_.enabled = active;

		}
		else
		{
			foreach (MemberController control in this.MemberControllList)
			{
				control.memberCollider.enabled = (active);
			}
			scroll_area_.enabled = active;
		}
	
				
	}
}
