/*
 * After a restoration, checks PieceMain.Restoration_res_list for a new memoria. If one is found,
 * it plays the get-new-memoria effect with the UI camera off. The menu moves to End either right
 * away or when the effect calls back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PieceGetMemoria : MenuPrefabBase 
{
	private PieceMain main_;
	private PoolSystem pool_;
	private Transform spawn_;

	[SerializeField]
	private Transform new_effect_prefab_;

	private void OnSpawned()
	{
		pool_ = GameSystem.instance.pool_system;

		StartCoroutine(Coroutine());
	}

	private IEnumerator Coroutine()
	{
		yield return null;
		GameObject obj = GameObject.Find ("PieceMain");
		main_ = obj.GetComponent<PieceMain> ();

		int master_id = 0;
		// The last entry whose status is 7 wins, and a master_id of 0 counts as none found.
		foreach( WebClient.Struct.EquipData data in main_.Restoration_res_list)
		{
			if( data.status == 7)
				master_id = data.master_id;
		}

		if( master_id != 0 )
		{
			main_.ui_camera_.enabled = false;
			spawn_ = pool_.Spawn ("Menu", new_effect_prefab_, Vector3.zero, Quaternion.identity, null);
			spawn_.localPosition = Vector3.zero;
			spawn_.localScale = Vector3.one;

			MenuGetNewMemoria new_memoria = spawn_.GetComponent<MenuGetNewMemoria>();
			new_memoria.StartEffect(master_id, EndNewEffect);

			GameSystem.instance.button_system.state = ButtonState.Normal;
		}
		else
		{
			NextState("End");
		}
	}

	private void EndNewEffect()
	{
		// The UI camera is turned back on before the state advances and the effect is despawned.
		main_.ui_camera_.enabled = true;
		NextState("End");
		pool_.Despawn("Menu", spawn_, 0.0f);
	}
}
