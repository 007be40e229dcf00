/*
 * A ScriptableObject asset that only holds a serialized list of Unity objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugAssetsList : ScriptableObject
{
  public List<UnityEngine.Object> debug_resouses_list = new List<UnityEngine.Object>();
}
