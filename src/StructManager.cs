/*
 * Gathers empty nested subclasses of WebClient.Struct types so that code can name them as
 * StructManager members. Each one adds nothing and inherits every member of its base, and
 * StructManager itself holds no other state.
 */
using UnityEngine;
using WebClient;
using WebClient.Struct;

/// <summary>
/// 構造情報管理
/// </summary>
// ================================================================================================

public class StructManager
{
	/// <summary>
	/// As a subclass, a StructBanner can be used wherever a BannerInfo is expected, but a plain
	/// BannerInfo instance cannot be cast to StructBanner, so code that holds base objects must
	/// keep the base type.
	/// </summary>
	public class StructBanner : WebClient.Struct.BannerInfo
	{
	}

	public class StructBlackBoardInfo : WebClient.Struct.BlackBoardInfo
	{
	}

	public class StructDemoData : WebClient.Struct.DemoData
	{
	}

	public class StructFormationList : WebClient.Struct.FormationList
	{
	}

    public class StructLauncherInfo : WebClient.Struct.LauncherInfo
    {
    }

	public class StructLoginbonusData : WebClient.Struct.LoginbonusData
	{
	}

	public class StructLoginbonus : WebClient.Struct.LoginbonusInfo
	{
	}

	public class StructPackage : WebClient.Struct.PackageInfo
	{
	}

	public class StructResultData : WebClient.Struct.ResultData
	{
	}

	public class StructRoomData : WebClient.Struct.RoomData
	{
	}

	public class StructRoomList : WebClient.Struct.RoomList
	{
	}

	public class StructStamina : WebClient.Struct.StaminaInfo
	{
	}

	public class StructSymbolResult : WebClient.Struct.SymbolResult
	{
	}

	public class StructUserData : WebClient.Struct.UserData
	{
	}

	public class StructUserDataTable : WebClient.Struct.UserDataTable
	{
	}

	public class StructUserInfo : WebClient.Struct.UserInfo
	{
	}

	public class StructUserInventoryList : WebClient.Struct.UserInventoryList
	{
	}

	public class StructUserItem : WebClient.Struct.UserItem
	{
	}

}
