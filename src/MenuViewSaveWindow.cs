/*
 * Save window that opens on first start and on every later re-enable. Its close button closes it,
 * then sends Back to _meun_base.
 */
using UnityEngine;
public class MenuViewSaveWindow : WindowLikeUIBase
{
    [SerializeField] MenuPrefabBase _meun_base;

    /// <summary>
    /// Stays false during the first OnEnable, which runs before Start, so the first opening comes
    /// only from Start.
    /// </summary>
    bool is_open_ = false;
    protected override ButtonState state_on_completely_opened
    {
        get
        {
            return ButtonState.Window;
        }
    }
    void Start()
    {

        Open();
        is_open_ = true;
    }

    void OnEnable()
    {
        if (is_open_)
        {
            Open();
        }
    }

    void BackState()
    {
        _meun_base.NextState("Back");
    }

    public void PushCloseButton()
    {

        Close(BackState);

    }
}
