using UnityEngine;

public class MenuGetMissionResourcesAPI : MenuPrefabBase
{
    // Use this for initialization
    void Start ()
    {
        // No request is sent; the state moves on at once.
        NextState("Success");
    }
}
