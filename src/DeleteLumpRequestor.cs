/*
 * On spawn, disables the back key, sends the mailbox delete-all request with 100 as its argument
 * and waits for it to end, then re-enables the back key and advances to the next menu state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient;

public class DeleteLumpRequestor : MenuPrefabBase
{
    void OnSpawned()
    {
        // プッシュ無効にしないと250件とかの上限以上の数消すと怖いので
        GameSystem.instance.button_system.back_key.enabled    = false;
        StartCoroutine(SendDeleteAllRequest());
    }
    
    IEnumerator SendDeleteAllRequest()
    {
        var api = new MailboxAPI.DeleteAllAPI();
        api.Request(100);

        yield return api.WaitForEnd();

        GameSystem.instance.button_system.back_key.enabled    = true;
        NextState();
    }
}
