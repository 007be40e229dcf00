using System.Collections.Generic;
using UnityEngine;

using NCMB;

public class PushInfo : MonoBehaviour
{
  void Awake()
  {
  }

  void Start()
  {
    {
      string  log_str;

      log_str   = "*** " + this.GetType().ToString() + ".Start\n";
      Debug.Log( log_str );
    }

    // Looks up a test object by message and creates one if none is found. objectList is read
    // only when e is null, so a failed query is logged and nothing is created.
    NCMBQuery<NCMBObject>   query = new NCMBQuery<NCMBObject>( "TestClass" );
    query.WhereEqualTo( "message", "Hello, Tarou!" );
    query.FindAsync( ( List<NCMBObject> objectList, NCMBException e ) =>
    {
      if( e != null )
      {
        Debug.Log( "FindAsync failed : " + e );
        return;
      }
      if( objectList.Count != 0 )
      {
        NCMBObject  found = objectList[0];
        Debug.Log( "message : " + found["message"] );
      }
      else
      {
        NCMBObject  created = new NCMBObject( "TestClass" );
        created["message"] = "Hello, NCMB!";
        created.SaveAsync();
      }
    } );
  }
}
