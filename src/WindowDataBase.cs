/*
 * Component holding a WindowDataStatus reference that is kept out of the Inspector.
 */
using UnityEngine;


public class WindowDataBase : MonoBehaviour {

    [HideInInspector]
    public WindowDataStatus data_status_;

}
