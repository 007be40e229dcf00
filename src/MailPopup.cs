/*
 * Shows one opened mail as a popup: the subject, an optional message, and a scroll bar only when
 * the message is longer than the no-scroll line limit. The open and deletion flags are read from
 * outside to choose what happens after the popup closes, so each close path sets the deletion
 * choice before closing and clears the opening flag only when the close finishes.
 */
using UnityEngine;
using System.Linq;
using WebClient.Struct;

/// <summary>
/// [menu]画面にあるポップアップ [popup]画面にあるポップアップと動作が似ているためみらして書いている
/// </summary>
public class MailPopup : PopupBase, OpenMailFlow.IDisplayMail {

  [SerializeField]
  UILabel subject_label_;

  [SerializeField]
  UILabel message_label_;

  [SerializeField]
  UIScrollView message_scroll_;

  [SerializeField]
  UIScrollBar scroll_bar_;

  /// <summary>
  /// 1行に表示する文字数
  /// </summary>
  [SerializeField]
  [Range(1, 50)]
  int max_characters_in_line_ = 1;

  /// <summary>
  /// スクロール出來ない最大行
  /// </summary>
  [SerializeField]
  [Range(1, 50)]
  int max_lines_no_scroll_ = 10;


  /// <summary>
  /// MenuMailFlowの状態遷移パターンに影響を及ぼすフラグ
  /// </summary>
  public bool is_deletion_required { get; protected set; }

  public bool is_mail_opening { get; protected set; }

	public override void Open () {
    // Set before the base opens, so a reader polling the flag sees the popup as open at once.
    is_mail_opening = true;
    base.Open();
  }

  /// <summary>
  /// [popup]画面にある同名メソッドと為よう
  /// </summary>
  public virtual void Initialize(GiftData gift, MailData mail) {
    //件名
    subject_label_.text = gift.title;

    //メール内容がある場合
    if (message_label_ != null) {
      message_label_.text = mail.message;
    }

    //スクロールバーが用意してある場合
    if (message_scroll_ != null) {
      // Whether to scroll depends on the estimated wrapped line count, not on the raw number of
      // lines.
      var scroll_enable = CountLines(mail.message) > max_lines_no_scroll_ ;
      message_scroll_.enabled = scroll_enable;
      // scroll_bar_ must be assigned whenever message_scroll_ is.
      scroll_bar_.gameObject.SetActive(scroll_enable);
    }
  }

  /// <summary>
  /// 文章の行数を数える
  /// </summary>
  public int CountLines(string message) {
    // Splits only on the platform newline sequence, so a message that uses another line ending
    // counts as one line.
    var char_length_line_list = message.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);

    /*長い行を考慮した加算用*/
    int plus_carriage_return_lines = char_length_line_list.
      Sum(line => line.Length > 0 ? (line.Length - 1 ) / max_characters_in_line_ : 0);

    // Example with 20 characters per line: lines of 45 and 0 characters give 2 lines plus
    // (45-1)/20 = 2 extra for the long one and 0 for the empty one, so 4.
    return char_length_line_list.Length + plus_carriage_return_lines;
  }

	protected override void OnSpawned () {
    base.OnSpawned();
    is_deletion_required = false;
    // Starts flattened on the y axis; the popup's opening is expected to scale it back.
    transform.localScale = new Vector3(1,0.0f,1);
  }

  /// <summary>
  /// 閉じる
  /// </summary>
  void OnPushClose() {
    is_deletion_required = false;
    Close(new WindowCallBack(
        () =>{
          is_mail_opening = false;
        }
    ));
  }

  /// <summary>
  /// 削除
  /// </summary>
  void OnPushDelete() {
    // Set before Close so the flag is already true when the close callback clears is_mail_opening.
    is_deletion_required = true;
    
    Close(new WindowCallBack(
        () =>{
          is_mail_opening = false;
        }
    ));
  }

}
