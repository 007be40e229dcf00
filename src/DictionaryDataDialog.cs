/*
 * Holds battle dialog entries in param_.list_. SetDictionaryData converts server DicBattleDialog
 * rows, Awake collects inspector objects, and SetParam refills the list with clones.
 */
using UnityEngine;
using System.Collections.Generic;

using DIALOG_LOG_TYPE_ID = DictionaryCommon.DIALOG_LOG_TYPE_ID;

[System.Serializable]
public class DictionaryDataDialog : DictionaryDataBase<DictionaryDataDialogObj, DictionaryParamDialog, DictionaryDialog>  {
    public DictionaryDataDialog() {}
    public void Awake() {
        param_.list_.Clear();
        foreach(DictionaryDataDialogObj i in list_) {
            param_.list_.Add(i.param_);
        }
    }

    public void Start() {
        Init();
    }
    public void SetDictionaryData(List<WebClient.Struct.DicBattleDialog> DicBattleDialog)
    {
        DictionaryDialog set_data = new DictionaryDialog();
        param_.list_.Clear();
        foreach (WebClient.Struct.DicBattleDialog _dialog in DicBattleDialog) {
            set_data = new DictionaryDialog();
            // The numeric id is zero-padded to nine digits, so 1234 becomes "000001234", and
            // longer ids keep all their digits.
            set_data.dialog_id = _dialog.dialog_id.ToString("D9");
            // log_text is left empty, and no text is taken from the server row.
            set_data.log_text = string.Empty;
            set_data.log_type_ = (DictionaryCommon.DIALOG_LOG_TYPE_ID)_dialog.log_type;
            // nice_flag, priority, send_num and receive_num are stored as good_job_flag,
            // talk_priority, request_orde_number and request_consent_number.
            set_data.good_job_flag = _dialog.nice_flag;
            set_data.talk_priority = _dialog.priority;
            set_data.request_orde_number = _dialog.send_num;
            set_data.request_consent_number = _dialog.receive_num;
            param_.list_.Add(set_data);
        }
    }
    public override void SetParam(DictionaryParamDialog in_param) {
        param_.list_.Clear();
        foreach (DictionaryDialog _data in in_param.list_) {
            DictionaryDialog set_data = _data.Clone();
            param_.list_.Add(set_data);
        }
    }
}
