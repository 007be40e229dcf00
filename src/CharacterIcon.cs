/*
 * A draggable character thumbnail. SetCharaID picks the sprite from the id, and dropping the icon
 * asks the assigned ViewModeCharacterManager to create that character before the base drop
 * handling runs.
 */
using UnityEngine;

public class CharacterIcon : DragDropUnitBase {

    [SerializeField]
    protected UISprite icon_;

    public int character_id_;
    public ViewModeCharacterManager ccc_;
	// ドラック&ドロップでのドロップ処理
    protected override void OnDragDropRelease( GameObject surface)
    {
        ccc_.MakeChara(character_id_, 0, 0);
        base.OnDragDropRelease(surface);
    }

    protected override void OnDragDropStart() { 
        
        base.OnDragDropStart();
    }

    public void SetIcon( string icon_name) {
        icon_.spriteName = icon_name;
    }

    public void SetChangeCharacter(ViewModeCharacterManager ptr) {
        ccc_ = ptr;
    }

    public void SetCharaID(int id) {
        character_id_ = id;
        // The id is zero-padded to four digits, so id 7 selects common_thumbnail_chara_0007.
        SetIcon("common_thumbnail_chara_" + character_id_.ToString("D4"));
    }
}
