/*
 * Holds test mail written in the editor: a ScriptableObject asset with a list id and a list of
 * DummyMail entries. Each entry carries gift fields, a subject, message text, an issue date, read
 * state and expiry. The message text is kept as separate inspector lines and joined when read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DummyMailData : ScriptableObject
{
    // Test data List

    public int mail_list_id = 0;
    public List<DummyMail> mail_data = new List<DummyMail>();
}

[System.Serializable]
public class DummyMail
{
    public int mail_id                  = 0;
    
    public bool     is_gift             = false;
    public int      item_id             = 0;
    public int      item_type_id        = 0;
    public int      item_amount         = 0;

	public string subject               = string.Empty;
    [SerializeField]
    private List<string> inspector_message = new List<string>();
    public string issued_date           = string.Empty;
    public bool     is_unread           = false;
    public bool     is_expirable        = false;
    public int      seconds_expire_in   = 0;
    
    public string message
    {
        get
        {
            // Joins the lines with newlines, so ["Hi", "Thanks"] gives "Hi\nThanks"; Aggregate
            // with no seed throws InvalidOperationException when the list is empty.
            return inspector_message.Aggregate( (arg1, arg2) => arg1 + '\n' + arg2 );
        }
    }

    // Clone
    public DummyMail Clone()
    {
        var ret = new DummyMail();
        ret.mail_id                     = this.mail_id;
        ret.subject                     = this.subject;
        // This assigns the list reference, so the clone and the source share one message list and
        // an edit through either shows in both.
        ret.inspector_message           = this.inspector_message;
        ret.issued_date                 = this.issued_date;
        
        ret.is_gift                     = this.is_gift;
        ret.item_id                     =  this.item_id;
        ret.item_type_id                = this.item_type_id;
        ret.item_amount                 = this.item_amount;

        ret.is_unread                   = this.is_unread;
        ret.is_expirable                  = this.is_expirable;
        ret.seconds_expire_in           = this.seconds_expire_in;
        
        return ret;
    }
}
