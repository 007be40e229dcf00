/*
 * Serializable record of one friend entry; the three strings start empty rather than null.
 */
using UnityEngine;

[System.Serializable]
public class FriendParam {
    public int id;
    public string user_name = string.Empty;
    public int rank;
    public string last_login = string.Empty;
    public string last_use = string.Empty;
    public bool is_friend;
    public UserEquipParam weapon;
    public UserEquipParam costume;
}
