/// <summary>
/// エフェクト発生の基点. Values past World name a bone of the model, found by that name.
/// </summary>
public enum EffectOrigin
{
	/// <summary>攻撃するキャラクター</summary>
	Myself = 0,
	/// <summary>攻撃対象</summary>
	Target = 1,
	/// <summary>ワールド(キャラクターの位置から)</summary>
	World = 2,
	/// <summary>バトルカメラ</summary>
	BattleCamera = 3,
	Hip = 4,
	Spine = 5,
	Chest = 6,
	Head = 7,
}
