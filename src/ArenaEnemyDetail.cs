/*
 * Polls every frame until the prefab manager on ArenaMain returns a "CharacterWindow" prefab, then
 * stops polling. The main property finds ArenaMain lazily by name.
 */
using UnityEngine;

public class ArenaEnemyDetail : MonoBehaviour {
    private ArenaMain main_;
    private bool set_param_end_;

    //------------------------------------------------------------
    // 初期化.
    //------------------------------------------------------------

    private ArenaMain main
    {
        get
        {
            // The scene search runs only on first access and is cached afterwards.
            if (main_ == null)
            {
                main_ = GameObject.Find("ArenaMain").GetComponent<ArenaMain>();
            }
            return main_;
        }
    }
    public void Start()
    {
        set_param_end_ = false;
    }

    //------------------------------------------------------------
    // MonoBehaiviour.
    //------------------------------------------------------------
    // 有効化された時.
    void OnEnable()
    {
		

    }

    // Update is called once per frame.
    void Update()
    {
        // If the window never appears, this check repeats every frame.
        if (!set_param_end_)
        {
            GameObject window = main.prefab_manager_.GetPrefab("CharacterWindow");
            if (window != null)
            {
                CharacterWindowManager manager = window.GetComponent<CharacterWindowManager>();
                if (manager != null)
                {
                }
                // The flag is set once the window exists, whether or not it has a
                // CharacterWindowManager.
                set_param_end_ = true;
            }
        }
    }

    
}
