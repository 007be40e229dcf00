/*
 * Keeps one selected option index for a row of toggle sprites and shows it: the chosen sprite gets
 * the on sprite name and a disabled collider, the others get the off name and stay pressable. The
 * index comes from saved settings through SetHandleFlag or from a button press, and is read back
 * through GetEnterConfigID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigPlate : MonoBehaviour
{
	bool plate_handle_config_;
	[SerializeField]
	List<UISprite>	sprite_;
	int choice_config_;
	[SerializeField]
	string on_sprite_name_;
	[SerializeField]
	string off_sprite_name_;
	[SerializeField]
	List<BoxCollider>	button_collider;

	// OPTION_IDを指定して、それに合わせた設定をセット
	public void SetHandleFlag( int option_ )
	{
		choice_config_ = option_;

		// スプライト名をアップデート
		UpdateSpriteName();
	}


	public void PushButton( int button_id )
	{
		GameSystem.instance.sound_ctrl.PlaySE( "se_co_0001", false );
		choice_config_ = button_id;

		// プレート内容の更新を送る
		PushChoose( button_id );

		// スプライト画像名を更新
		UpdateSpriteName();
	}

	void PushChoose( int push_button )
	{
	}


	// スプライト画像名を更新する
	public void UpdateSpriteName()
	{
		// Index i of sprite_ pairs with index i of button_collider, so button_collider needs at
		// least as many entries; e.g. choice 1 with three sprites lights sprite 1 and leaves 0 and
		// 2 pressable.
		for (int sprite = 0; sprite < sprite_.Count; sprite++)
		{
			if ( choice_config_ == sprite )
			{
				sprite_[sprite].spriteName = on_sprite_name_;
				button_collider[sprite].enabled = false;
			}
			else
			{
				sprite_[sprite].spriteName = off_sprite_name_;
				button_collider[sprite].enabled = true;
			}
		}
	}

	// 選択中の設定IDを返す
	public int GetEnterConfigID()
	{
		return choice_config_;
	}
}
