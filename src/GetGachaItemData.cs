/*
 * Plain field container for one received item, with an optional still image texture and transform.
 */
using UnityEngine;

public class GetGachaItemData
{
	public int item_id_;
	public int level;
	public int rare;
	public int item_kind;
	public bool new_get;
	public bool still;
	public int still_id;
	public UITexture still_texture_;
	public Transform still_tf_;
}
