/*
 * Base for the speedrun top windows. On Start it spawns the frame prefab from the "SpeedrunTop"
 * pool, parents it under this object, and applies the serialized offset, size and depth.
 * SpeedrunMain later clears that pool tag.
 */
using UnityEngine;

public class SpeedrunWindowBase : MenuPrefabBase
{
	[SerializeField]
	protected Transform 	base_window_prefab_;
    [SerializeField]
    protected int 			window_height_init_;
	[SerializeField]
	protected int 			window_width_;
	[SerializeField]
	protected int 			window_height_;
	[SerializeField]
	protected int 			depth_;
	
	protected MenuWindowBase	base_window_;
	
	public virtual void Start()
	{
		Transform window_clone = null;
		window_clone = GameSystem.instance.pool_system.Spawn("SpeedrunTop", base_window_prefab_, Vector3.zero, Quaternion.identity, null);
		window_clone.parent = this.transform;
        // The frame is shifted up by window_height_init_, with x kept at 0.
        window_clone.transform.localPosition = new Vector3(0, window_height_init_, 0);//offset補正
		window_clone.transform.localScale = Vector3.one;
		
		base_window_ = window_clone.GetComponent<MenuWindowBase>();
		
		base_window_.SetSize( window_width_, window_height_ );
		base_window_.Depth( depth_ );
	}
}
