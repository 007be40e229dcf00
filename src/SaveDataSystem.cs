/*
 * Stores, loads and clears objects as JSON under a name. Each call creates its own JsonData helper
 * keyed by that name.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class SaveDataSystem : MonoBehaviour
{
  public SaveDataSystem()
  {
  }

  public void ClearJson<T>( T in_data, string in_name ) where T : class
  {
    JsonData   json_ = new JsonData();

    json_._player_prefs_name = in_name;
    json_.ClearParam();
  }

  public void SaveJson<T>( T in_data, string in_name, Action call_end ) where T : class
  {
    JsonData   json_ = new JsonData();

    json_._player_prefs_name = in_name;
    json_.ToJsonParse<T>( in_data );
    json_.SaveParam();

    // call_end runs right after saving, when one is given.
    if( call_end != null )
    {
      call_end();
    }
  }

  public bool LoadJson<T>( ref T out_data, string in_name ) where T : class
  {
    JsonData    json_;

    json_   = new JsonData();
    json_._player_prefs_name = in_name;
    // When the load fails, out_data keeps its previous value and false is returned.
    if( json_.LoadParam() == true )
    {
      out_data  = json_.JsonParse<T>();
      return true;
    }

    return false;
  }
}
