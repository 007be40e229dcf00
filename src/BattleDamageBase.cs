/*
 * Base for battle UI managers that spawn pooled sprites. It reaches the battle and UI cameras
 * through main, so main must be assigned before maya_camera or ui_camera is read.
 * CheckOutScreenPosition pulls a world point inside an inner viewport rectangle.
 */
using PathologicalGames;
using Battle.UI;
using UnityEngine;

public class BattleDamageBase : BattleUIBase
{
	[SerializeField]
	private SpawnPool damage_pool_;
	// 使いまわされては困るのでBattleMainで保存をして使いまわせないようにしている
	BattleMain main_;

	public BattleMain main
	{
		get { return main_; }
		set { main_ = value; }
	}

	public MayaCamera maya_camera
	{
		get { return this.main_.maya_camera; }
	}

	public Camera ui_camera
	{
		get{return this.main_.ui_camera;}
	}
	
	public SpawnPool damage_pool
	{
		get { return damage_pool_; }
	}

	public Vector3 CheckOutScreenPosition( Vector3 pos_num_sprite, float inner_margin_min = 0.1f, float inner_margin_max = 0.9f ){
		//マジックナンバー？　画面端からどれだけ余白を取るか
		//画面端についてるか計算
		Vector3 pos = this.ui_camera.WorldToViewportPoint( pos_num_sprite );
		// Example with the defaults: viewport (0.05, 0.5) becomes (0.1, 0.5), with depth z kept,
		// and is converted back to world space. A point already inside is returned unchanged.
		if( pos.x < inner_margin_min || pos.x > inner_margin_max || pos.y < inner_margin_min || pos.y > inner_margin_max ){//どっちかがマジックナンバーの領域の外だったら
			float pos_x = pos.x;
			if( pos.x < inner_margin_min ){
				pos_x = inner_margin_min;
			}
			if( pos.x > inner_margin_max ){
				pos_x = inner_margin_max;
			}
			
			float pos_y = pos.y;
			if( pos.y < inner_margin_min ){
				pos_y = inner_margin_min;
			}
			if( pos.y > inner_margin_max ){
				pos_y = inner_margin_max;
			}
			
			return this.ui_camera.ViewportToWorldPoint( new Vector3( pos_x, pos_y, pos.z ) );
		}
		return pos_num_sprite;
	}
}
