using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The party edit (a quest's party screen: equipment, friend, saved with the start) and the character
	/// view (costumes, poses, arrangement, saved; save slots, picture, clear), driven as a user would; and the rules
	/// they rest on.</summary>
	[Collection(EngineCollection.Name)]
	public class PartyViewTests
	{
		/// <summary>Home to the party screen of the first main mission.</summary>
		private static void OpenParty(GameRun run)
		{
			foreach (string step in new[] { "tap HomeMissionIcon", "wait 5", "tap MainMission", "wait 2", "tap Story01", "wait 2", "tap Mission01", "wait 6" })
			{
				Assert.Equal("", run.Run(step));
			}
			Assert.Equal("Menu_Party", run.Player.SceneName);
		}

		/// <summary>The party screen's character windows, by slot.</summary>
		private static List<MenuPartyCharacterWindow> Windows()
		{
			List<MenuPartyCharacterWindow> windows = new List<MenuPartyCharacterWindow>(UnityEngine.Object.FindObjectsOfType<MenuPartyCharacterWindow>());
			windows.Sort((a, b) => a.window_id.CompareTo(b.window_id));
			return windows;
		}

		/// <summary>A tap on a child of a window (the slots share their objects' names).</summary>
		private static void TapIn(GameRun run, Component window, string child)
		{
			Transform t = window.transform.Find(child);
			Assert.NotNull(t);
			Assert.True(UICamera.Tap(t.gameObject), child + " not touchable");
			run.Run("wait 0.1");
		}

		/// <summary>The view's save or load (action): the bar's button, the second slot's, yes; returns the end's message
		/// (its popup closed, the slots still open).</summary>
		private static string SecondSlot(GameRun run, string action)
		{
			foreach (string step in new[] { "tap view_" + action + "_button_", "wait 2", "tap view_slot_" + action + "_button_#2", "wait 1", "tap " + MemoriaTests.SelectYes, "wait 2" })
			{
				Assert.Equal("", run.Run(step));
			}
			string message = MemoriaTests.Label(run, "PopupNormal/message_label_");
			Assert.Equal("", run.Run("tap " + MemoriaTests.PopupOk));
			run.Run("wait 1");
			return message;
		}

		[Fact]
		public void PartyEditIsSavedAndReadBack()
		{
			// A third weapon, in no party; the user follows user 100000001 (whose main memoria are a costume of
			// character 2 and a weapon).
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				MemoriaTests.AddEquip(user, "weapons", 31030103, 12, 2);
				Json.Arr(user, "follows").Add("100000001");
			}))
			{
				OpenParty(run);
				List<MenuPartyCharacterWindow> windows = Windows();
				Assert.Equal(4, windows.Count);
				Assert.Equal(4, windows[1].memoria_.weapon_.instance_id);

				// The second slot's weapon: the list of weapons (the third, rarity 2, comes last).
				TapIn(run, windows[1], "weapon_item_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap WeaponIcon_2"));
				run.Run("wait 2");
				Assert.Equal(12, windows[1].memoria_.weapon_.instance_id);
				Assert.Equal("Lv1", MemoriaTests.Label(run, "CharacterWindowIcon_W_1/icon_text_"));

				// The friend slot (the fourth): the memoria list offers the followed users, one of whom lends
				// their main memoria.
				TapIn(run, windows[3], "empty_icon_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap friend_button_"));
				run.Run("wait 2");
				Assert.Equal("ミナト", MemoriaTests.Label(run, "follow_plate_(Clone)/user_name_label_"));
				MemoriaTests.TapFirst(run, "button_1");
				run.Run("wait 2");
				Assert.True(windows[3].memoria_.set_friend_);
				Assert.Equal(20002002, windows[3].memoria_.costume_.id);
				Assert.Equal(31050105, windows[3].memoria_.weapon_.id);

				// The start saves the party (mission 1000: every main mission's) and starts the quest.
				Assert.Equal("", run.Run("tap StartButton"));
				run.Run("wait 4");
				JsonArray party = Json.Arr(Json.Obj(run.User, "parties"), QuestHandlers.MainParty);
				Assert.Equal(12, Json.Long((JsonObject)party[1], "weapon"));
				Assert.Equal(2, Json.Long((JsonObject)party[1], "costume"));
				Assert.Equal(3, Json.Long((JsonObject)party[0], "weapon"));
				// The friend is lent for this quest only: the saved party keeps the slot empty.
				Assert.Equal(0, Json.Long((JsonObject)party[3], "costume"));
				// The quest is on: chapter 01's first mission opens with its story.
				Assert.Equal("Adventure", run.Player.SceneName);

				// Read back: the same device logs in again, and the party screen shows the saved party.
				run.Player.Stop();
				run.Player.Start();
				foreach (string step in new[] { "wait 5", "tap start_button_", "wait 1", "tap start_button_", "wait 15" }) run.Run(step);
				Assert.Equal("Home", run.Player.SceneName);
				// The quest left unfinished: not resumed.
				Assert.Equal("Return battle text", MemoriaTests.Label(run, "PopupSelect/message_label_"));
				Assert.Equal("", run.Run("tap GameSystem/popup_system_/PopupSelect/no_button_"));
				run.Run("wait 3");
				Assert.True(MemoriaTests.Label(run, "PopupSelect/message_label_") == null, run.Player.Show());
				OpenParty(run);
				windows = Windows();
				Assert.Equal(12, windows[1].memoria_.weapon_.instance_id);
				Assert.Equal(2, windows[1].memoria_.costume_.instance_id);
			}
		}

		/// <summary>The party's Back closes an open memoria list and stays; with none open it returns to the mission list.</summary>
		[Fact]
		public void BackClosesTheMemoriaListThenReturnsToTheMissionList()
		{
			using (GameRun run = GameRun.PastTutorialToHome())
			{
				OpenParty(run);
				TapIn(run, Windows()[1], "weapon_item_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 2");
				Assert.Equal("Menu_Party", run.Player.SceneName);
				Assert.StartsWith("tap WeaponIcon_0: no active object", run.Run("tap WeaponIcon_0"));

				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 5");
				Assert.Equal("Menu_Mission", run.Player.SceneName);
				Assert.Equal("森の入口", run.Screen()["Mission01/area_name_label_"]);
			}
		}

		[Fact]
		public void PartyRefusalsAndSwaps()
		{
			// A second costume of character 1 (rarity 4) and a third weapon (rarity 2), in no party.
			using (GameRun run = GameRun.PastTutorialToHome(user =>
			{
				MemoriaTests.AddEquip(user, "costumes", 20001002, 10, 4);
				MemoriaTests.AddEquip(user, "weapons", 31030103, 12, 2);
			}))
			{
				OpenParty(run);
				List<MenuPartyCharacterWindow> windows = Windows();

				// The third slot gets the costume only: a slot needs both or neither.
				TapIn(run, windows[2], "empty_icon_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap CostumeIcon_0"));
				run.Run("wait 2");
				Assert.Equal(10, windows[2].memoria_.costume_.instance_id);
				Assert.Equal("", run.Run("tap StartButton"));
				run.Run("wait 1");
				Assert.Equal("Party not setting", MemoriaTests.Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + MemoriaTests.PopupOk));
				run.Run("wait 1");

				// With a weapon it is complete, but its character is the leader's too.
				TapIn(run, windows[2], "empty_weapon_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap WeaponIcon_2"));
				run.Run("wait 2");
				Assert.Equal(12, windows[2].memoria_.weapon_.instance_id);
				Assert.Equal("", run.Run("tap StartButton"));
				run.Run("wait 1");
				Assert.Equal("Party overlap", MemoriaTests.Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + MemoriaTests.PopupOk));
				run.Run("wait 1");

				// A weapon of another slot moves over after a confirmation, leaving that slot without one.
				TapIn(run, windows[2], "weapon_item_");
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap WeaponIcon_0"));
				run.Run("wait 1");
				Assert.Equal("Party change text", MemoriaTests.Label(run, "PopupSelect/message_label_"));
				Assert.Equal("", run.Run("tap " + MemoriaTests.SelectYes));
				run.Run("wait 2");
				Assert.Equal(3, windows[2].memoria_.weapon_.instance_id);
				Assert.Equal(0, windows[0].memoria_.weapon_.instance_id);

				// Nothing of it reached the server.
				JsonArray party = Json.Arr(Json.Obj(run.User, "parties"), QuestHandlers.MainParty);
				Assert.Equal(3, Json.Long((JsonObject)party[0], "weapon"));
				Assert.Equal(0, Json.Long((JsonObject)party[2], "costume"));
			}
		}

		[Fact]
		public void CostumeChangeIsSavedWithTheAvatar()
		{
			// Character 1 has a second costume (20001002).
			using (GameRun run = GameRun.PastTutorialToHome(user => MemoriaTests.AddEquip(user, "costumes", 20001002, 10, 4)))
			{
				MemoriaTests.OpenShortcut(run, "Menu_Member");
				run.TapLabel("Chara 01");
				run.Run("wait 6");
				Assert.Equal("Menu_Profile", run.Player.SceneName);
				Assert.Equal("", run.Run("tap AvaterButton"));
				run.Run("wait 6");
				Assert.Equal("Menu_ViewCharacter", run.Player.SceneName);
				// The dress-up window lists the character's costumes; the one worn is marked.
				Assert.NotNull(GameObject.Find("ViewCostumeIcon_0"));
				Assert.NotNull(GameObject.Find("ViewCostumeIcon_1"));
				Assert.Equal("", run.Run("tap ViewCostumeIcon_1"));
				run.Run("wait 2");
				AvatarParam look = GameSystem.instance.data_system.user_param.get_view_mode_avatar_data(10000001);
				Assert.Equal(20001002, look.body_id);

				// Leaving saves the look.
				Assert.Equal("", run.Run("tap back_button_"));
				run.Run("wait 6");
				Assert.Equal("Menu_Profile", run.Player.SceneName);
				JsonObject chara = Json.Find(Json.Arr(run.User, "characters"), "master_id", 10000001);
				Assert.Equal(20001002, Json.Long(chara, "avatar_id"));
				Assert.Equal(20001002, GameSystem.instance.data_system.user_param.get_avatar_data(10000001).body_id);
			}
		}

		[Fact]
		public void ViewModePlacesDressesPosesAndArranges()
		{
			// Character 1 has a second costume (20001002).
			using (GameRun run = GameRun.PastTutorialToHome(user => MemoriaTests.AddEquip(user, "costumes", 20001002, 10, 4)))
			{
				MemoriaTests.OpenShortcut(run, "Menu_Member");
				Assert.Equal("", run.Run("tap MemberToViewModeButton"));
				run.Run("wait 6");
				Assert.Equal("Menu_ViewCharacter", run.Player.SceneName);
				ViewModeCharacterManager stage = UnityEngine.Object.FindObjectOfType<ViewModeCharacterManager>();
				Assert.Equal(0, stage.total_count_);

				// The character select: the first character goes to the stage's first free place.
				Assert.Equal("", run.Run("tap view_select_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap ViewCharacterIcon_0"));
				run.Run("wait 2");
				Assert.Equal(1, stage.total_count_);
				Assert.Equal(10000001, stage.select_character_id);
				CharacterViewMain main = UnityEngine.Object.FindObjectOfType<CharacterViewMain>();
				Assert.Equal(new[] { 2, 1 }, main.arrangement_service_.GetCharacterPosition(10000001));

				// Dress-up: its costume tab lists the selected character's costumes; the second put on (on the
				// stage only, not saved).
				Assert.Equal("", run.Run("tap view_dressup_button_"));
				run.Run("wait 1");
				MemoriaTests.TapFirst(run, "dress_tab_");
				run.Run("wait 0.5");
				Assert.Equal("", run.Run("tap ViewCostumeIcon_1"));
				run.Run("wait 2");
				Assert.Equal(20001002, GameSystem.instance.data_system.user_param.get_view_mode_avatar_data(10000001).body_id);
				Assert.Equal(0, Json.Long(Json.Find(Json.Arr(run.User, "characters"), "master_id", 10000001), "avatar_id"));

				// Poses (the seventh tab): the second plays.
				List<MenuSelectTabButton> tabs = new List<MenuSelectTabButton>(UnityEngine.Object.FindObjectsOfType<MenuSelectTabButton>());
				tabs.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
				Assert.Equal(7, tabs.Count);
				Assert.True(UICamera.Tap(tabs[6].gameObject));
				run.Run("wait 0.5");
				Assert.Equal("", run.Run("tap ViewPoseIcon_1"));
				run.Run("wait 1");
				Assert.Equal(2, stage.GetPlayMotionId(10000001));

				// The arrangement: another place, turned right.
				Assert.Equal("", run.Run("tap view_arrange_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap arrange_board_10"));
				run.Run("wait 0.1");
				Assert.Equal(new[] { 3, 1 }, main.arrangement_service_.GetCharacterPosition(10000001));
				Assert.Equal("", run.Run("tap arrange_right_button_"));
				run.Run("wait 0.1");
				// (Its "right" turns the character as the viewer sees it: 45 degrees back.)
				Assert.Equal(315f, stage.GetRotateAngle(10000001));
				Assert.Equal("", run.Run("tap arrange_ok_button_"));
				run.Run("wait 1");

				// Off the stage again.
				Assert.Equal("", run.Run("tap view_select_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap ViewCharacterIcon_0"));
				run.Run("wait 1");
				Assert.Equal(0, stage.total_count_);
				Assert.Equal(new[] { -1, -1 }, main.arrangement_service_.GetCharacterPosition(10000001));

				// Save, load, picture and clear want a character on the stage: on it again, its arrangement is saved
				// to the second slot.
				Assert.Equal("", run.Run("tap ViewCharacterIcon_0"));
				run.Run("wait 2");
				Assert.Equal("セーブリストに保存されました。", SecondSlot(run, "save"));
				AvatarSaveData saved = Assert.Single(GameSystem.instance.data_system.user_param.view_mode_avatar_save_data[1].save_data);
				Assert.Equal(10000001, saved.save_data.character_id);
				Assert.Equal(new[] { 2, 1 }, new[] { saved.x, saved.y });
				Assert.NotNull(MemoriaTests.Label(run, "ViewSavePlate/date_text_"));
				Assert.Equal("", run.Run("tap view_save_close_button_"));
				run.Run("wait 2");

				// Moved, then loaded back from the slot.
				Assert.Equal("", run.Run("tap view_arrange_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap arrange_board_10"));
				run.Run("wait 0.1");
				Assert.Equal("", run.Run("tap arrange_ok_button_"));
				run.Run("wait 1");
				Assert.Equal(new[] { 3, 1 }, main.arrangement_service_.GetCharacterPosition(10000001));
				Assert.Equal("ロードが完了しました。", SecondSlot(run, "load"));
				Assert.Equal(1, stage.total_count_);
				Assert.Equal(new[] { 2, 1 }, main.arrangement_service_.GetCharacterPosition(10000001));
				Assert.Equal("", run.Run("tap view_save_close_button_"));
				run.Run("wait 2");

				// The picture: the stage alone with the shutter, whose shot offers to keep it; back to the menu.
				Assert.Equal("", run.Run("tap view_picture_button_"));
				run.Run("wait 2");
				Assert.Null(MemoriaTests.Label(run, "NameBoard/name_text_"));
				Assert.Equal("", run.Run("tap picture_button_"));
				run.Run("wait 2");
				Assert.Equal("写真を保存しますか？", MemoriaTests.Label(run, "PopupSelect/message_label_"));
				Assert.Equal("", run.Run("tap " + MemoriaTests.SelectYes));
				run.Run("wait 2");
				Assert.Equal("写真は保存されました。", MemoriaTests.Label(run, "PopupNormal/message_label_"));
				Assert.Equal("", run.Run("tap " + MemoriaTests.PopupOk));
				run.Run("wait 1");
				Assert.Equal("", run.Run("tap picture_end_button_"));
				run.Run("wait 2");
				Assert.NotNull(MemoriaTests.Label(run, "NameBoard/name_text_"));

				// Clear: every character off the stage, and the character select.
				Assert.Equal("", run.Run("tap view_clear_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap clear_ok_button_"));
				run.Run("wait 2");
				Assert.Equal(0, stage.total_count_);
				Assert.Equal(new[] { -1, -1 }, main.arrangement_service_.GetCharacterPosition(10000001));
				Assert.NotNull(GameObject.Find("ViewCharacterIcon_0"));
			}
		}
	}
}
