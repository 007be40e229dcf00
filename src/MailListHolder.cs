/*
 * Keeps the downloaded gift mail list and builds the ordered list for first display.
 * SetMailListSource stores the raw list, prepares unread and read groups ordered by gift id, and
 * bumps list_data_version. SortedMailList then orders each group by the chosen key and direction
 * and puts unread before read. list_order_version counts changes to key or direction. Start waits
 * for the first data and for the mailbox scene's sound loading, then stops the loading tips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using WebClient.Struct;

// メールリストを所有する.
public class MailListHolder : MonoBehaviour {
    // 内部表現.
    
    // 純粋な受信データ. 未ソート.
    // 既読未読を片寄せせず, データベースへの格納順番に従う.
    List<GiftData>          unsorted_mails;
    IEnumerable<GiftData>   downloaded_unread_mails_;
    IEnumerable<GiftData>   downloaded_read_mails_;

    // ソートキー選択.
    Dictionary<MailSortKey, Func<GiftData,int>> sort_key_selectors = new Dictionary<MailSortKey, Func<GiftData,int>>()
    {
        { MailSortKey.DontSort, null },
        { MailSortKey.Expiration, mail => mail.is_expirable ? mail.receipt_period : int.MaxValue }
    };

    // 外部表現

    [SerializeField]
    int mail_request_unit_ = 100;
    public int mail_request_unit    { get { return mail_request_unit_; } }

    public int list_data_version          { get; private set; }
    public int list_order_version          { get; private set; }
    public float                response_recieved_time_ { get; set; }

    // 初回表示のために, ここでのみ許容される外部からの代入値.

    // 受信箱,ソート処理を経た後のリストの初回表示に使う。

    [Header("初回表示のソートキー.")]
    [SerializeField]
    MailSortKey prioritized_sort_key_;
    [Header("初回表示の順番.")]
    [SerializeField]
    bool order_by_descend_;
    
    public void SetMailListSource(IEnumerable<GiftData> new_mails)
    {
        unsorted_mails              = new_mails.ToList();
        // These are deferred LINQ queries over the passed sequence; they are evaluated again each
        // time the sorted list is built rather than copied here.
        downloaded_unread_mails_   = new_mails.Where( mail => mail.is_new ).OrderBy( mail => mail.gift_id );
        downloaded_read_mails_     = new_mails.Where( mail => !mail.is_new ).OrderBy( mail => mail.gift_id );

        // Start waits for this counter to leave 0, which marks the first delivery.
        list_data_version                       += 1;
        GameSystem.instance.button_system.back_key.enabled    = true;
    }

    /// "初回表示"以外で使うものではない.
    public List<GiftData>     SortedMailList
    {
        get
        {
            if ( downloaded_unread_mails_ == null )
            {
                Debug.LogWarning( "mail list hasn't been loaded yet." );
                // Null, not an empty list, is returned before SetMailListSource has run.
                return null;
            }

            return MakeSortedMailList();
        }
    }
    
    /// <summary>
    /// Returns a fresh copy, so callers can change it without touching the held list.
    /// </summary>
    public List<GiftData>     UnsortedMailList { get { return new List<GiftData>( unsorted_mails ); } }

    public MailSortKey prioritized_sort_key
    {
        get
        {
            return prioritized_sort_key_;
        }

        set
        {
            prioritized_sort_key_   = value;
            // Counts every assignment, even one that stores the same value.
            list_order_version       += 1;
        }
    }
    
    public bool                 order_by_descend
    {
        get
        {
            return order_by_descend_;
        }

        set
        {
            order_by_descend_       = value;
            list_order_version       += 1;
        }
    }

    protected List<GiftData> MakeSortedMailList()
    {
        // 未読メールと既読メールがごった返すのを防ぐために未読・既読はnewフラグで仕切る.
        IEnumerable<GiftData> sorted_unread_mails
            = downloaded_unread_mails_;
        IEnumerable<GiftData> sorted_read_mails
            = downloaded_read_mails_;
        // OrderBy is stable, so mails with equal keys keep their gift id order. Example: unread
        // ids 1, 2 and 3 expiring in 300, never and 100 give 3, 1, 2. Descending reverses each
        // group to 2, 1, 3, and unread still come before read.
        if ( prioritized_sort_key_ != MailSortKey.DontSort )
        {
            sorted_unread_mails
            = sorted_unread_mails.OrderBy( sort_key_selectors[prioritized_sort_key_] );
            sorted_read_mails
            = sorted_read_mails.OrderBy( sort_key_selectors[prioritized_sort_key_] );
        }
        if ( order_by_descend == true )
        {
            sorted_unread_mails   = sorted_unread_mails.Reverse();
            sorted_read_mails     = sorted_read_mails  .Reverse();
        }

        // 各条件でソートされたメールを結合して, 扱いやすいようにリストにして返す.
        return sorted_unread_mails.Concat( sorted_read_mails ).ToList();
    }

    // ソート項目.
    public enum MailSortKey
    {
        DontSort,
        Expiration
    }

    void Awake()
    {
        list_data_version           = 0;
        list_order_version          = 0;
    }

    IEnumerator Start()
    {
        // 初回のデータ受信を待つ.

        while( list_data_version == 0 ) { yield return null; }

        var scene_main  = MenuMainBase.current_scene_main as MailboxMain;
        while( !scene_main.is_se_loaded ){ yield return null; }

        GameSystem.instance.loading_tips_ctrl.stop();
    }
}
