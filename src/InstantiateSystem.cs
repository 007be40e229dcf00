/*
 * Spreads instantiation over frames. Entry queues an object and returns its Data record, and
 * Update instantiates at most one pending record per frame, in list order. Callers poll the
 * record's is_instantiate_ and then read obj_ for the copy.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------
//インスタンスシステム
//---------------------------
public class InstantiateSystem : MonoBehaviour {
    //-------------------
    // Data
    //-------------------
    [System.Serializable]
    public class Data {
        public bool             is_instantiate_;
        public string           name_   = string.Empty;
        public UnityEngine.Object obj_input_;
        public UnityEngine.Object obj_;
    };

    //-------------------
    // Field
    //-------------------
    public List<Data>          data_list_       = new List<Data>();

    //-------------------
    // 初期化
    //-------------------
    void Awake()
    {
    }

    //-------------------
    // 開始
    //-------------------
    void Start()
    {
    }

    //-------------------
    // 更新
    //-------------------
    void Update()
    {
        foreach( Data data in data_list_ )
        {
            if( !data.is_instantiate_ )
            {
                data.obj_ = GameObject.Instantiate( data.obj_input_ );
                data.is_instantiate_ = true;
                // Returning after the first pending record limits work to one instantiation per
                // frame, so three entries made together finish over three frames.
                return;
            }
        }
    }

    //-------------------
    // エントリー
    //-------------------
    public Data Entry( UnityEngine.Object in_object )
    {
        Data data               = new Data();
        data.name_              = in_object.name;
        data.is_instantiate_    = false;
        data.obj_input_         = in_object;
        data.obj_               = null;
        data_list_.Add( data );
        return data;
    }

    //-------------------
    // 削除
    //-------------------
    public void Remove( Data in_data )
    {
        // A record removed before its turn is never instantiated. Removing it afterwards leaves
        // the created copy in place.
        data_list_.Remove( in_data );
    }
}
