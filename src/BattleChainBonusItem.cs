/*
 * Drives one reel of the chain-bonus roulette. RouletteRotation scrolls the item strip downward
 * for about one second, at a speed taken from start_anim_'s tween values. Each time the strip
 * wraps, it swaps in a texture chosen by the controller. It then settles on one of three stops and
 * sets roulette_end; setting skip ends the scrolling early.
 */
using UnityEngine;
using System.Collections;

public class BattleChainBonusItem : BattleUIBase
{

    [SerializeField] VolumAnimation start_anim_;
	[SerializeField] GameObject item_body;
	[SerializeField] UITexture item_tex;

	[SerializeField] private System.Collections.Generic.List<Texture> item_texture = new System.Collections.Generic.List<Texture>();
	Vector3 pos = Vector3.zero;

	Transform mTrans;

	public bool roulette_end = false;

	public bool skip = false;

	float speed_;

	public BattleChainBonusController chainbonus_controller;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        // The tween callback stores each value in speed_, so the strip moves 50 × the current
        // tween value per frame.
        start_anim_.OnTween += CaleBack;

		mTrans = this.transform;
    }

    void CaleBack(float val)
    {
        speed_ = val; 
    }

	public void RouletteStart()
	{
		pos = mTrans.localPosition;
		skip = false;

		StartCoroutine(RouletteRotation());
	}

	public void change_item_texture(int item_num)
	{
		item_tex.mainTexture = item_texture[item_num];
	}

	IEnumerator RouletteRotation()
	{
		roulette_end = false;

        start_anim_.reset();
        start_anim_.play();

		float time = 0f;

		yield return null;

		while( time < 1f )
		{
			if( skip)
			{
				break;
			}
			time += Time.deltaTime;

			//アイテムを変更する必要がある場合
			pos.y = Mathf.MoveTowards(pos.y, -350f, 50f * speed_  );

			// Past -300 the strip wraps up by 450 and takes a new item, e.g. -310 becomes 140.
			if( pos.y <= -300f)
			{
				int per = chainbonus_controller.GetRotationItemNum();

				change_item_texture(per);

				pos.y = 450f + pos.y;
			}

			mTrans.localPosition = pos;

			yield return null;
		}

		float stop_pos = 0f;

		//位置をずらす
		if( pos.y >= 0f )
		{
			stop_pos = 0f;
		}
		else if( pos.y >= -150f )
		{
			stop_pos = -150f;
		}
		else
		{
			stop_pos = 150f;
			pos.y = 150f;
		}

		while( pos.y < stop_pos )
		{
			pos.y = Mathf.MoveTowards(pos.y, stop_pos, 50f * speed_  );

			mTrans.localPosition = pos;
		}

		pos.y = stop_pos;
		mTrans.localPosition = pos;

		roulette_end = true;

		yield break;

	}

	public void Render(bool flag)
	{
		item_body.SetActive(flag);
	}

	public void SetController(BattleChainBonusController controller){ chainbonus_controller = controller;}
}
