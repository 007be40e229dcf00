/*
 * Plays a particle effect at the pointer each time mouse button 0 is released. Start instantiates
 * one effect under syste_UI_ and stops it; Update calls play on each release; play restarts
 * PlayCoroutine, which moves the effect to the pointer, plays it for one second and stops it.
 */
using System.Collections;
using UnityEngine;

public class Tap : MonoBehaviour
{
    // コルーチン
    private IEnumerator playEnumerator_;

    // タップしたときのエフェクトのパーティクル
    private ParticleCtrl effect_;

    // エフェクトのプレハブ
    [SerializeField]
    private GameObject effect_prefab_;

    // 親オブジェクトであるSyste_UI
    [SerializeField]
    private GameObject syste_UI_;

    // パーティクルの拡率、SyteUIのサイズによって大きさを調整する
    [SerializeField]
    private Camera ui_camera_;

    private void Start()
    {
        // エフェクトのゲームオブジェクトを作る
        var effectObj = Instantiate(effect_prefab_);

        // 親オブジェクトを当てはめる。
        effectObj.transform.parent = syste_UI_.transform;

        // Syste_UIプレハブのサイズがローカルになぜか拡率されているので、ローカルで0,0に当てはめている
        effectObj.transform.localPosition = new Vector3(0, 0, 0);

        // Resets the scale so the effect is not scaled by the parent's local scale a second time.
        effectObj.transform.localScale = Vector3.one;

        effect_ = effectObj.GetComponent<ParticleCtrl>();
        effect_.stop();
    }

    // どこかでスポーンさせれば実行するように
    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            play();
        }
    }

    // エフェクトを実行させるコルーチン
    private IEnumerator PlayCoroutine()
    {
        // The world point is then divided by syste_UI_'s local scale to give a local position; for
        // example world x 0.5 with scale 0.0025 gives local x 200.
        var pos = ui_camera_.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        // マウス座標からパーティクルゲームオブジェクト座標に当てはめて再生
        effect_.transform.localPosition = new Vector3(pos.x / syste_UI_.transform.localScale.x, pos.y / syste_UI_.transform.localScale.y, pos.z);
        effect_.play();
        yield return new WaitForSeconds(1f);
        effect_.stop();
        playEnumerator_ = null;
    }

    // 再生開始
    public void play()
    {
        // Stopping the earlier run skips its stop, so a quick second tap moves the effect and
        // restarts the one-second timer.
        if (playEnumerator_ != null)
            StopCoroutine(playEnumerator_);

        playEnumerator_ = PlayCoroutine();
        StartCoroutine(playEnumerator_);
    }
}
