using UnityEngine;

/// <summary>
/// カメラ用アイコンクラス(メニューウィンドウ※未使用)
/// </summary>
public class MenuViewIcon : MenuIconBase {
}
