/*
 * Spawns and despawns pooled effects, puts each one under a single shared child transform, and
 * assigns the effect layer or the background layer. Start must run before any spawn, because it
 * creates that parent, fetches the pool and loads the name-to-prefab table. Spawning by name looks
 * up the prefab and passes it to a prefab overload, which spawns it, relayers its whole hierarchy
 * and reparents it. Despawning returns the object to the pool, optionally after a delay.
 */
using UnityEngine;
using System.Collections;

/*
	エフェクトを管理するための親クラス
*/
[RequireComponent(typeof(PathologicalGames.SpawnPool))]
public class EffectControlBase : MonoBehaviour {
	//--------------------
	// メンバ変数
	//--------------------
	protected PathologicalGames.SpawnPool effect_pool;
	protected GameSystem game_system;
	protected Transform effect_parent;
	private int effect_layer;
	private int back_ground_layer;
	private BattleEffectData effect_data_ = null;
	
	// Use this for initialization
	protected virtual void Start () {
		//エフェクトレイヤーの取得
		effect_layer = LayerMask.NameToLayer("Effect");
		back_ground_layer = LayerMask.NameToLayer("Background");
		//スポーンプールの親のゲームオブジェクト生成
		effect_parent = (new GameObject()).transform;
		effect_parent.name = "EffectPool";
		effect_parent.gameObject.layer = effect_layer;
		effect_parent.parent = this.transform;
			
		effect_pool = this.GetComponent<PathologicalGames.SpawnPool>();
		game_system = GameSystem.instance;
		/*エフェクトルックアップテーブルを取得*/
		effect_data_ = game_system.data_system.battle_data_system.effect_resources_manager.effect_data_;
	}
	//--------------------
	// エフェクトの生成（データ設定無し）
	//--------------------
	public Transform SpawnEffect(string effect_name,bool set_effect_layer = true){
		// Shader setup through Utility runs only on this by-name path; spawning directly from a
		// prefab skips it.
		Transform target = SpawnEffect( effect_data_.GetEffect( effect_name ), set_effect_layer );
		Utility.FindSetShader( target );
		return target;
	}
	public Transform SpawnEffect(Transform effect_prefab,bool set_effect_layer = true){
		if( set_effect_layer ) {
			// true picks the Effect layer and false the Background layer. The layer is applied to
			// the spawned root and all its children before reparenting.
			return SetEffectParent( ChangeLayer( effect_pool.Spawn(effect_prefab), effect_layer ) );
		}else{
			return SetEffectParent( ChangeLayer( effect_pool.Spawn(effect_prefab), back_ground_layer ) );
		}
	}
	
	public Transform SpawnEffect(GameObject effect_prefab,bool set_effect_layer = true){
		if( set_effect_layer ) {
			return SetEffectParent( ChangeLayer( effect_pool.Spawn(effect_prefab), effect_layer ) );
		}else{
			return SetEffectParent( ChangeLayer( effect_pool.Spawn(effect_prefab), back_ground_layer ) );
		}
	}
	//--------------------
	// エフェクトの削除
	// effect_tf	... 破棄するエフェクトのトランスフォーム
	// ResidenceTime	... スポーンプールに戻るまでのディレイ時間
	//--------------------
	public void DespawnEffect(Transform effect_tf, float ResidenceTime = 0.0f){
		//すぐに消さない場合にコルーチンを使ってディレイさせる
		if( ResidenceTime > 0.0f ){
			// With a delay, the object stays where it is until the coroutine reparents and
			// deactivates it; the pool's Despawn below receives the same delay.
			StartCoroutine( DelayParentChange( effect_tf, ResidenceTime) );
		}else{
			SetEffectParent( effect_tf );
		}
		//スポーンプールに破棄するオブジェクトを戻す
		effect_pool.Despawn( effect_tf, ResidenceTime );
	}
	//--------------------
	// エフェクトプールに関連するレイヤーの変更
	//--------------------
	private Transform ChangeLayer(Transform target, int layer){
		//キャッシュされているオブジェクトはOnEnableの時にアクティブにしている
		target.gameObject.layer = layer;
		Utility.SetLayerAllChildren(target, layer);
		return target;
	}
	//--------------------
	// 親の変更
	//--------------------
	public Transform SetEffectParent(Transform target){
		target.parent = effect_parent;
		return target;	
	}
	//--------------------
	// 親の変更（コルーチン）
	//--------------------
	IEnumerator DelayParentChange( Transform tf_, float time_ ) {
		yield return new WaitForSeconds(time_);
		SetEffectParent(tf_);
		tf_.gameObject.SetActive(false);
	}
}
