/*
 * Forwards a press to ProfileMain, using this GameObject's name as the button identifier.
 */
using UnityEngine;

public class ProfileButton : MonoBehaviour {

    public void OnPushButton()
    {
        ProfileMain.Instance.OnPushButton(this.gameObject.name);
    }
}
