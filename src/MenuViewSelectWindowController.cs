/*
 * Fills the character selection window with every owned character id, ignoring the mode argument.
 */
using UnityEngine;
using System.Collections.Generic;
public class MenuViewSelectWindowController : MenuSelectWindowController
{

    [SerializeField] UnityEngine.Transform character_icon_prefab_;



    public override void SetWindowItem(SelectWindowMode mode)
    {
        List<int> item = new List<int>();

        foreach (var character in data_system_.user_param.character_param)
        {
            item.Add(character.character_id);
        }


        window_.Init(character_icon_prefab_, item);

    }
}
