/*
 * Holds the current and maximum battle points and writes each one to its label as soon as it is
 * set, so each label always shows the last value passed in. The main property finds ArenaMain
 * lazily.
 */
using UnityEngine;

public class ArenaBattlePoint : MonoBehaviour {
    private ArenaMain main_;
    [SerializeField]
    private UILabel text_bp_max;
    [SerializeField]
    private UILabel text_bp_now;
    private int bp_max;
    private int bp_now;

    //------------------------------------------------------------
    // 初期化.
    //------------------------------------------------------------

    private ArenaMain main
    {
        get
        {
            // The scene search runs only on first access and the result is cached; if no object
            // named "ArenaMain" exists, Find returns null and GetComponent throws.
            if (main_ == null)
            {
                main_ = GameObject.Find("ArenaMain").GetComponent<ArenaMain>();
            }
            return main_;
        }
    }

    //------------------------------------------------------------
    // MonoBehaiviour.
    //------------------------------------------------------------

    // 生成時
    void OnEnable()
    {

    }
    public void SetBpNow(int in_now)
    {
        bp_now = in_now;
        text_bp_now.text = bp_now.ToString();
    }
    public void SetBpMax(int in_max)
    {
        bp_max = in_max;
        text_bp_max.text = bp_max.ToString();
    }
}
