/*
 * Declares the delegate types that UI pieces and loaders use to report back to their owners. Many
 * of them pass the reporting object plus an int number or category. UnityEngine is imported only
 * for the GameObject parameters of two of them.
 */
using UnityEngine;

/// <summary>
/// AdvStartCallBack and DefaultButtonCallBack take no arguments, so a handler learns nothing about
/// the sender from the call itself.
/// </summary>
public delegate void AdvStartCallBack();

public delegate void AlbumPlateCallBack(AlbumPlate palte, StillData data);

public delegate void AlbumTabCallBack(AlbumTabEvent tab_event, int category);

public delegate void ArenaBossPlateCallBack(ArenaBossPlate plate, int number);

public delegate void ArenaDetaileCharacterDataCallBack(ArenaDetaileCharacterData character_data, int number);

public delegate void ArenaPvpDetailSoloPlateCallBack(ArenaPvpNewDetailSoloPlate plate, int number);

public delegate void ArenaPvpEnemyPlateCallBack(ArenaPvpEnemyPlate prate, int number);

public delegate void ArenaRankingPlateCallBack(ArenaRankingPlate prate, int number);

public delegate void ArenaRecordPlateCallBack(ArenaRecordPlate prate, int number);

public delegate void ArenaResultPlateCallBack(ArenaResultPlate prate, int number);

public delegate void ArenaRewardPlateCallBack(ArenaRewardPlate prate, int number);

public delegate void ArrangeCharaCallBack(ArrangeCharaIcon tap_unit);

public delegate void AttributeFilterEvent(Attribute attribute);

/// <summary>
/// Callback has a plain name, yet its signature ties it to PieceTabEvent, so any method assigned to
/// it must take that event and an int.
/// </summary>
public delegate void Callback(PieceTabEvent tab, int number);

public delegate void CharacterWindowCallBack(MenuPartyCharacterWindow chara_window, SelectWindowMode window_mode);

public delegate void ClearCharaCallBack(ClearCharaIcon tap_unit);

public delegate void CreatePrefabCallBack(GameObject obj);

public delegate void DefaultButtonCallBack();

public delegate void DetailCallBack(MenuCommonIcon param);

/// <summary>
/// Both parameters are GameObject, so the handler tells the dropped icon from the surface it was
/// released on only by order, with the icon first.
/// </summary>
public delegate void DropReleaseCallBack(GameObject icon, GameObject surface);
