/*
 * A component that only holds a serialized list of Transform references.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugBattleEffectResourcesList : MonoBehaviour
{
  public List<Transform> debug_resouses_list = new List<Transform>();
}
