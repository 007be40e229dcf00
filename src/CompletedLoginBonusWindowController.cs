/*
 * Moves the menu flow to the NextBonus state when NextBonus is called.
 */
using UnityEngine;
using WebClient.Struct;

/// <summary>
/// ログインボーナスの受け取りが終了したことの報告を複数の窓口で制御するためのスクリプトです。
/// </summary>
public sealed class CompletedLoginBonusWindowController : MenuPrefabBase
{
    public void NextBonus()
    {
        NextState("NextBonus");
    }
}
