using UnityEngine;

/// <summary>
/// ゲームのパラメーターを定義する
/// </summary>
[System.Serializable]
public class GameParam
{

    /// <summary>
    /// 端末の言語設定（短縮形）
    /// </summary>
    public string language = "JP";

    /// <summary>
    /// Default currency code used when nothing else sets it.
    /// </summary>
    public string currency_code = "JPY";

    public string move_file = "seven_PV";
}
