/*
 * Empty menu step; all of its behaviour comes from MenuPrefabBase.
 */
using UnityEngine;

public class MenuGachaDebug : MenuPrefabBase
{
}
