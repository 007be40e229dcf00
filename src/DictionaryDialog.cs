/// <summary>
/// バトル中の会話: one line's id, kind and priority, and how many replies it asks for.
/// </summary>
[System.Serializable]
public class DictionaryDialog
{
	/// <summary>
	/// Nine-digit id as text (see DialogController.DialogIdBond).
	/// </summary>
	public string dialog_id = string.Empty;
	public string log_text = string.Empty;
	public DictionaryCommon.DIALOG_LOG_TYPE_ID log_type_;
	public int good_job_flag;
	public int talk_priority;
	public int request_orde_number;
	public int request_consent_number;

	public DictionaryDialog Clone()
	{
		return (DictionaryDialog)this.MemberwiseClone();
	}
}
