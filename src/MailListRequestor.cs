/*
 * Fetches the mail list on spawn by sending the request with 100 as its argument and waiting. On
 * success the gift data and receipt time go to the MailListHolder found among the parents, and the
 * menu advances. On error the same request is sent again, as many times as errors come back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient;
using WebClient.Struct;
using WebClient.API;

public class MailListRequestor : MenuPrefabBase
{
    void OnSpawned()
    {
        StartCoroutine( SendMailListRequest() );
    }

    IEnumerator SendMailListRequest()
    {
        var api = new MailboxAPI.MailListAPI();

        api.Request( 100 );
        yield return api.WaitForEnd();

        if ( api.is_error == false ) OnSucceeded( api.response, api.recieved_time );
        else                        OnFailed( api.error_info );
    }

    // 取得成功.
    void OnSucceeded(WebClient.API.gift.getListResponse res, float response_recieved_time)
    {
        var mail_list   = GetComponentInParent<MailListHolder>();
        if ( mail_list == null )
        {
            // Without a holder the data is dropped and NextState is not called.
            Debug.LogError( "Mail list has recieved. but, holder was not found." );
            return;
        }

        mail_list.SetMailListSource( res.gift_data );
        mail_list.response_recieved_time_   = response_recieved_time;

        NextState();
    }

    // 受信中にエラーが返された.
    void OnFailed(WebClient.API.ErrorClass error)
    {
        StartCoroutine( SendMailListRequest() );
    }
}
