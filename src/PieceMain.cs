/*
 * Scene hub that the piece screens find by the object name PieceMain and use as shared state: the
 * server recipe list, the selected recipe and cell, the chosen category and the latest restoration
 * result. Start loads the menu sound set and registers EndCallBack, which releases the sounds and
 * despawns everything in the Menu pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PieceMain : MenuMainBase 
{
	public List<PieceRecipeData> recipe_list_ = new List<PieceRecipeData>();
	public List<WebClient.Struct.EquipData> Restoration_res_list = new List<WebClient.Struct.EquipData>();

	public PieceRecipeData recipe_data_;
	public PieceElementEvent target_;
	public int category_id_;
	public int recipe_id_;
	public UICamera ui_camera_;
	public string memoria_name_ = string.Empty;

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();

		LoadSe();
		state_manager_.SetEndSceneCallBack( EndCallBack );
	}

	private void LoadSe()
	{
		GameSystem.instance.sound_ctrl.SoundDataLoadList ("se/", "sound_menu", null);
	}

	private void ReleaseSe()
	{
		GameSystem.instance.sound_ctrl.SoundDataClear ("sound_menu");
	}

	public void SynthesisSuccess()
	{
		// A tap must set target_ first, which PieceElementManager.PushElement does.
		target_.SetItemCount();
	}

	protected override void EndCallBack ()
	{
		ReleaseSe();
		GameSystem.instance.pool_system.DespawnAll("Menu");
	}
}
