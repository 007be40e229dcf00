/*
 * Moves straight to the "Success" state on Start, sending no request.
 */
using UnityEngine;


public class MenuGetActiveSpeedrunItemAPI : MenuPrefabBase
{
    protected void Start()
    {
        NextState("Success");
    }
}
