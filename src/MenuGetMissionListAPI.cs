using UnityEngine;

public class MenuGetMissionListAPI : MenuPrefabBase
{
    // Use this for initialization
    void Start ()
    {
        // No request is sent; the state moves on at once.
        NextState("Success");
    }

}
