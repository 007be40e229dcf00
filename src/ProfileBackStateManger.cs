/*
 * Flags that the profile screen is being left, then immediately advances to the next state.
 */
using UnityEngine;

public class ProfileBackStateManger : MenuPrefabBase {
    void Start()
    {
        GameSystem.instance.data_system.menu_system.isProfileBack = true;
        NextState();
    }
	
}
