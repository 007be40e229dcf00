/*
 * Drives the social screens through a live GameRun the way a player would. Each test seeds the
 * user's JSON (run.User) before a screen opens, then issues tap, text and wait commands and checks
 * both the shown labels and the stored JSON. run.Run returns an empty string when a command is
 * carried out, so most steps assert that. The waits after each tap let a scene or popup settle
 * before the next read. Helpers open each screen along its menu path and read a list's plates by
 * descending local y, so results come out top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The social jobs driven through the game as a user would: the player's profile (rename, introduction),
	/// the mailbox (open one, open all, sort orders), follow, album and episodes, challenges.</summary>
	[Collection(EngineCollection.Name)]
	public class SocialTests
	{
		// ---- profile ----

		[Fact]
		public void ProfileRenameAndIntroduction()
		{
			using (GameRun run = GameRun.ToHome("Tester"))
			{
				OpenProfile(run);
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("Tester", screen["PlayerDetailWindow/name_label_"]);
				// The friend code shown must match the friend_id stored in user_info exactly.
				Assert.Equal(Str(Info(run), "friend_id"), screen["PlayerDetailWindow/friend_code_label_"]);

				// Renaming takes four steps: open the popup, type, decide, then dismiss the result
				// with ok. The stored name is checked only after the ok, once the round trip has
				// finished.
				Assert.Equal("", run.Run("tap rename_button_"));
				run.Run("wait 1");
				Assert.Equal("", run.Run("text input_label_ Renamed"));
				Assert.Equal("", run.Run("tap decide_button_"));
				run.Run("wait 2");
				Assert.Equal("", run.Run("tap ok_button_"));
				run.Run("wait 1");
				Assert.Equal("Renamed", Str(Info(run), "name"));
				screen = run.Screen();
				Assert.Equal("Renamed", screen["PlayerDetailWindow/name_label_"]);
				// The status bar carries the name too, so a rename must refresh both places, not
				// only the profile window.
				Assert.Equal("Renamed", screen["StatusBar/player_name_"]);

				// The introduction has no decide button: typing into its label alone sends it, and
				// a one second wait lets the reply land in user_info.
				Assert.Equal("", run.Run("text intro_label_ Hello there"));
				run.Run("wait 1");
				Assert.Equal("Hello there", Str(Info(run), "intro"));
				Assert.Equal("Hello there", run.Screen()["PlayerDetailWindow/intro_label_"]);

				Assert.Equal("", run.Run("tap close_button_"));
				run.Run("wait 1");
				// Once the window is closed, its name label is no longer on screen.
				Assert.DoesNotContain("PlayerDetailWindow/name_label_", run.Screen().Keys);
			}
		}

		/// <summary>The rename popup sends nothing for a blank name or the current one; an introduction the server
		/// refuses (too long) leaves the old one shown.</summary>
		[Fact]
		public void RenameRefusesBlankOrSameNameAndTooLongIntroductionIsKept()
		{
			using (GameRun run = GameRun.ToHome("Tester"))
			{
				OpenProfile(run);
				run.Run("tap rename_button_");
				run.Run("wait 1");
				// The empty, all-spaces and unchanged names are each typed into the same open
				// popup. After decide, the stored name stays and no message popup appears, showing
				// nothing was sent.
				foreach (string name in new[] { "", "   ", "Tester" })
				{
					Assert.Equal("", run.Run("text input_label_ " + name));
					run.Run("tap decide_button_");
					run.Run("wait 1");
					Assert.Equal("Tester", Str(Info(run), "name"));
					Assert.DoesNotContain("PopupNormal/message_label_", run.Screen().Keys);
				}
				// Cancel closes the popup, leaving the profile window showing the old name.
				run.Run("tap cancel_button_");
				run.Run("wait 1");
				Assert.Equal("Tester", run.Screen()["PlayerDetailWindow/name_label_"]);

				string intro = Str(Info(run), "intro");
				// Forty-one characters is past what the server takes, so both the stored and the
				// shown introduction must stay as read before.
				run.Run("text intro_label_ " + new string('x', 41));
				run.Run("wait 1");
				Assert.Equal(intro, Str(Info(run), "intro"));
				Assert.Equal(intro, run.Screen()["PlayerDetailWindow/intro_label_"]);
			}
		}

		private static void OpenProfile(GameRun run)
		{
			// Tapping the status bar opens the profile window, so callers must already be on Home.
			Assert.Equal("", run.Run("tap StatusBar"));
			run.Run("wait 2");
		}

		// ---- mailbox ----

		[Fact]
		public void MailboxOpensOneThenAll()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// Counts are read before the mailbox opens, so the checks below compare by
				// difference rather than fixed totals.
				int gems = ItemCount(run, Players.FreeGem);
				int costumes = Json.Arr(run.User, "costumes").Count;
				// A gift added straight into the gifts array before the scene opens comes third,
				// after the two mails the user already has. Its item drives the memoria reveal
				// below.
				AddGift(Json.Arr(run.User, "gifts"), 3, "W", 0, false, 31030103);
				OpenMailbox(run);
				Assert.Equal(new[] { "ようこそ！", "はじめてのメモリア", "W" }, MailSubjects(run));

				// Opening one mail shows its message in a GiftPopup and credits its 100 free gems
				// at once, both in the stored items and the gem counter.
				run.TapLabel("ようこそ！");
				run.Run("wait 2");
				Dictionary<string, string> screen = run.Screen();
				Assert.Equal("ご登録ありがとうございます。ささやかな贈り物です。", screen["GiftPopup/message_label_"]);
				Assert.Equal(gems + 100, ItemCount(run, Players.FreeGem));
				Assert.Equal((gems + 100).ToString(), screen["Jem/jem_text_"]);
				run.Run("tap close_button_");
				run.Run("wait 2");
				// The opened mail leaves the list, and the other two keep their order.
				Assert.Equal(new[] { "はじめてのメモリア", "W" }, MailSubjects(run));

				// Its memoria is one the user never had: its reveal plays first, until a tap.
				run.Run("tap OpenLumpButton");
				run.Run("wait 2");
				// The costume name is compared with the text manager's own entry, so the test
				// follows whatever text that key holds.
				Assert.Equal(GameSystem.instance.text_manager.GetTextData("character_cos_name_20003001").text,
					run.Screen()["costume_name_/costume_name_text_"]);
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap MenuGetNewMemoria"));
				run.Run("wait 2");
				// Then the weapon's, by its own name only.
				Dictionary<string, string> reveal = run.Screen();
				Assert.Equal("Weapon 103", reveal["weapon_name_/weapon_name_text_"]);
				// If the costume name label were still present, the costume reveal would not have
				// been replaced by the weapon's.
				Assert.False(reveal.ContainsKey("costume_name_/costume_name_text_"));
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap MenuGetNewMemoria"));
				run.Run("wait 2");
				// After both reveals, the open-all popup lists the received items as icons.
				Assert.Contains("OpenLumpPopup/scroll_view_/container_/GiftItemIcon(Clone)/item_name_label_", run.Player.Show());
				run.Run("tap close_button_");
				run.Run("wait 2");
				Assert.Empty(MailSubjects(run));
				Assert.Empty(Json.Arr(run.User, "gifts"));
				// Opening all removes every gift from the box and adds exactly one costume.
				Assert.Equal(costumes + 1, Json.Arr(run.User, "costumes").Count);

				run.Run("tap BackButton");
				run.Run("wait 5");
				Assert.Equal("Home", run.Player.SceneName);
			}
		}

		/// <summary>Unread mails come before read ones; as received is by gift id; by expiration the soonest first and
		/// mails that never expire last; the order toggle reverses each group. Delete all empties the box.</summary>
		[Fact]
		public void MailSortOrdersAndDeleteAll()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonArray gifts = Json.Arr(run.User, "gifts");
				// The box is emptied first, so only the five gifts below exist and their full
				// order can be stated.
				gifts.Clear();
				// Expiry times are absolute, in the server clock's seconds, so 86400 is one day;
				// zero means the mail never expires.
				int now = run.Server.State.Now;
				AddGift(gifts, 11, "A", 0, false);
				AddGift(gifts, 12, "B", now + 3 * 86400, false);
				AddGift(gifts, 13, "C", now + 86400, false);
				AddGift(gifts, 14, "D", now + 2 * 86400, true);
				AddGift(gifts, 15, "E", 0, true);
				OpenMailbox(run);
				// The default sort is as received: unread A, B, C by gift ids 11 to 13, then read
				// D and E by ids 14 and 15.
				Assert.Equal(new[] { "A", "B", "C", "D", "E" }, MailSubjects(run));
				// C expires one day after the seeded now, so by the time the list shows less than
				// a full day remains and its label reads in hours.
				Assert.Contains("23 hours left", GameRun.Labels(run.Player.Show(), "count_down_/expiration_label_"));

				run.Run("tap SortToggle");
				run.Run("wait 1");
				// By expiration: unread C (1 day), B (3 days), then A, which never expires; then
				// read D (2 days) before E (never).
				Assert.Equal(new[] { "C", "B", "A", "D", "E" }, MailSubjects(run));

				run.Run("tap OrderToggle");
				run.Run("wait 1");
				// The order toggle reverses each group while unread stays ahead of read: A, B, C,
				// then E, D.
				Assert.Equal(new[] { "A", "B", "C", "E", "D" }, MailSubjects(run));

				run.Run("tap SortToggle");
				run.Run("wait 1");
				// Back to as received but still reversed: C, B, A by descending gift id, then E,
				// D.
				Assert.Equal(new[] { "C", "B", "A", "E", "D" }, MailSubjects(run));

				run.Run("tap DeleteLumpButton");
				run.Run("wait 2");
				Assert.Empty(MailSubjects(run));
				Assert.Empty(Json.Arr(run.User, "gifts"));
			}
		}

		/// <summary>
		/// Each gift holds ten of one item. seen is stored as 1 or 0 and receipt_period as given,
		/// so callers pass zero for a mail that never expires.
		/// </summary>
		private static void AddGift(JsonArray gifts, int id, string title, int expires, bool seen, int item = Players.FreeGem)
		{
			gifts.Add(new JsonObject
			{
				["gift_id"] = id,
				["item_info"] = new JsonArray { new JsonObject { ["id"] = item, ["cnt"] = 10 } },
				["title"] = title,
				["message"] = title,
				["receipt_period"] = expires,
				["seen"] = seen ? 1 : 0,
			});
		}

		private static void OpenMailbox(GameRun run)
		{
			Assert.Equal("", run.Run("tap HomeGiftIcon"));
			run.Run("wait 4");
			Assert.Equal("Menu_Present", run.Player.SceneName);
		}

		/// <summary>The subjects of the mail plates shown, top to bottom.</summary>
		private static string[] MailSubjects(GameRun run)
		{
			// Only active labels with text count. Each label's grandparent is the plate inside the
			// list, and plates are ordered by its descending local y so the highest comes first.
			GameObject list = GameObject.Find("MailListWindow");
			Assert.NotNull(list);
			return list.GetComponentsInChildren<UILabel>(false)
				.Where(l => l.name == "subject_label_" && !string.IsNullOrEmpty(l.text))
				.OrderByDescending(l => l.transform.parent.parent.localPosition.y)
				.Select(l => l.text).ToArray();
		}

		// ---- follow ----

		[Fact]
		public void FollowByCodeAndUnfollow()
		{
			using (GameRun run = GameRun.ToHome())
			{
				OpenFollow(run);
				// The count label shows the current follows against a cap; a new user follows
				// nobody.
				Assert.Equal("フォロー 0 / 21", run.Screen()["FollowWindow/follow_count"]);

				Find(run, "100000002");
				Assert.Equal("ツバサ", run.Screen()["plate_/user_name_label_"]);
				Assert.Equal("", run.Run("tap follow_button_"));
				run.Run("wait 1");
				Assert.Equal("Follow result success", run.Screen()["PopupNormal/message_label_"]);
				run.Run("tap ok_button_");
				run.Run("wait 2");
				// The follow is stored in the follows array as the code string that was searched.
				Assert.Equal(new[] { "100000002" }, Follows(run));
				Assert.Equal("フォロー 1 / 21", run.Screen()["FollowWindow/follow_count"]);

				run.Run("tap FollowingTab");
				run.Run("wait 1");
				Assert.Equal(new[] { "ツバサ" }, PlateNames(run, "FollowingPage(Clone)"));
				// On the following page, button_2 on ツバサ's plate unfollows. Its confirmation takes
				// the first ok, and the second ok closes the result message.
				TapIn(run, "FollowingPage(Clone)", "ツバサ", "button_2");
				run.Run("wait 1");
				run.Run("tap ok_button_");
				run.Run("wait 1");
				Assert.Equal("Unfollow result success", run.Screen()["PopupNormal/message_label_"]);
				run.Run("tap ok_button_");
				run.Run("wait 2");
				Assert.Empty(Follows(run));
				Assert.Empty(PlateNames(run, "FollowingPage(Clone)"));
				// An empty following page shows its empty label instead of plates.
				Assert.Equal("フォローしているユーザーはいません。", run.Screen()["FollowingPage(Clone)/empty_label_"]);
				Assert.Equal("フォロー 0 / 21", run.Screen()["FollowWindow/follow_count"]);
			}
		}

		/// <summary>A code that finds nobody, and the player's own code, end in the server's message and no found window;
		/// a user already followed is found but its follow button takes no tap. The recommended list shows the users not
		/// followed, the most recently active first.</summary>
		[Fact]
		public void FindByCodeRefusalsAndRecommendedOrder()
		{
			using (GameRun run = GameRun.ToHome())
			{
				OpenFollow(run);
				run.Run("tap RecommendedTab");
				run.Run("wait 1");
				// With no follows yet, all six users are recommended, the most recently active
				// first.
				Assert.Equal(new[] { "カナデ", "ミナト", "ツバサ", "ユズ", "ハルカ", "リク" }, PlateNames(run, "RecommendedPage(Clone)"));

				// An unknown code and the player's own friend code are both refused with the same
				// not-found message, and the found window stays closed.
				foreach (string code in new[] { "999999999", Str(Info(run), "friend_id") })
				{
					Find(run, code);
					Assert.Equal("ユーザーが見つかりませんでした。", run.Screen()["PopupNormal/message_label_"]);
					Assert.False(GameObject.Find("FoundWindow").GetComponent<FoundWindow>().is_open);
					run.Run("tap ok_button_");
					run.Run("wait 1");
				}
				Assert.Empty(Follows(run));

				// Followed from the recommended list, the user is found again with its follow button off.
				run.Run("tap RecommendedTab");
				run.Run("wait 1");
				// Following from the recommended list goes through the same confirmation ok as
				// unfollowing.
				TapIn(run, "RecommendedPage(Clone)", "ミナト", "button_2");
				run.Run("wait 1");
				run.Run("tap ok_button_");
				run.Run("wait 2");
				Assert.Equal(new[] { "100000001" }, Follows(run));
				// The followed user leaves the recommended list, and the others keep their order.
				Assert.Equal(new[] { "カナデ", "ツバサ", "ユズ", "ハルカ", "リク" }, PlateNames(run, "RecommendedPage(Clone)"));
				Find(run, "100000001");
				Assert.True(GameObject.Find("FoundWindow").GetComponent<FoundWindow>().is_open);
				// The follow button of a user already followed takes no tap, so run.Run's result
				// says "not touchable" instead of being empty.
				Assert.Contains("not touchable", run.Run("tap follow_button_"));
			}
		}

		private static void OpenFollow(GameRun run)
		{
			// The follow scene is reached through the coordination menu; the waits cover the menu
			// opening and the scene change.
			Assert.Equal("", run.Run("tap CoordinationBuuton"));
			run.Run("wait 3");
			Assert.Equal("", run.Run("tap Menu_Follow"));
			run.Run("wait 5");
			Assert.Equal("Menu_Follow", run.Player.SceneName);
		}

		private static void Find(GameRun run, string code)
		{
			// Switches to the find tab, types the code and searches. The caller checks the
			// outcome, since a found plate and a refusal popup differ.
			run.Run("tap FindTab");
			run.Run("wait 1");
			Assert.Equal("", run.Run("text input_label_ " + code));
			Assert.Equal("", run.Run("tap search_button_"));
			run.Run("wait 1");
		}

		private static string[] Follows(GameRun run)
		{
			// Each entry is read as a string, the same form as the codes typed into the search.
			return Json.Arr(run.User, "follows").Select(n => n.GetValue<string>()).ToArray();
		}

		/// <summary>The user names of a list page's plates, top to bottom.</summary>
		private static string[] PlateNames(GameRun run, string page)
		{
			GameObject list = GameObject.Find(page);
			Assert.NotNull(list);
			// Unlike MailSubjects, here the name label's direct parent is the plate, and that is
			// what gets ordered by descending y.
			return list.GetComponentsInChildren<UILabel>(false)
				.Where(l => l.name == "user_name_label_" && !string.IsNullOrEmpty(l.text))
				.OrderByDescending(l => l.transform.parent.localPosition.y)
				.Select(l => l.text).ToArray();
		}

		// ---- album ----

		/// <summary>The story stills show, the locked one as such (it takes no tap); an opened still shows and closes on a
		/// tap, and its new mark is cleared on the server; the other tabs show only their opened stills, a speedrun still
		/// with its story; Back leaves the album.</summary>
		[Fact]
		public void AlbumShowsAStillAndClearsItsNewMark()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// Marking a still as opened before the album scene loads makes it show as opened
				// and new.
				Json.Arr(run.User, "album_opened").Add(3);
				Assert.Equal("", run.Run("tap CoordinationBuuton"));
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap Menu_Album"));
				run.Run("wait 5");
				Assert.Equal("Menu_Album", run.Player.SceneName);
				Assert.Equal(new[] { "はじまりの日", "Album still title not open" }, AlbumTitles());
				Transform opened = AlbumPlateOf("はじまりの日");
				Transform locked = AlbumPlateOf("Album still title not open");
				Assert.True(opened.Find("new_icon_").gameObject.activeSelf);
				// UICamera.Tap returns false on the locked plate, meaning it takes no tap.
				Assert.False(UICamera.Tap(locked.gameObject));

				Assert.True(UICamera.Tap(opened.gameObject));
				run.Run("wait 2");
				StillController still = UnityEngine.Object.FindObjectOfType<StillController>();
				Assert.NotNull(still);
				Assert.True(still.is_open);
				Assert.Equal("", run.Run("tap StillController"));
				run.Run("wait 2");
				Assert.Null(UnityEngine.Object.FindObjectOfType<StillController>());
				// Closing the viewed still records it in album_seen, and the plate's new mark goes
				// off.
				Assert.Contains(1, Json.Arr(run.User, "album_seen").Select(n => (int)Json.ToLong(n)));
				Assert.False(AlbumPlateOf("はじまりの日").Find("new_icon_").gameObject.activeSelf);

				// Switching tabs rebuilds the list with only that tab's opened stills.
				run.TapLabel("Shop name speedrun");
				run.Run("wait 1");
				Assert.Equal(new[] { "星降る夜" }, AlbumTitles());
				// A speedrun still plays its story once the start button is tapped; then a tap closes the still.
				Assert.True(UICamera.Tap(AlbumPlateOf("星降る夜").gameObject));
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap AdvStartButton"));
				run.Run("wait 3");
				Assert.Equal("星がきれいな夜ですね。", run.Screen()["body/message_label_"]);
				// Each tap on the story window moves to the next line; after the last one, the
				// still stays open until it is tapped.
				run.Run("tap window");
				run.Run("wait 1");
				Assert.Equal("また一緒に見に来ましょう。", run.Screen()["body/message_label_"]);
				run.Run("tap window");
				run.Run("wait 3");
				Assert.Equal("", run.Run("tap StillController"));
				run.Run("wait 2");
				Assert.Null(UnityEngine.Object.FindObjectOfType<StillController>());

				run.TapLabel("Ex characard");
				run.Run("wait 1");
				// In the seeded user this tab has no opened still, so it shows no plate.
				Assert.Empty(AlbumTitles());
				run.Run("tap BackButton");
				run.Run("wait 5");
				Assert.Equal("Home", run.Player.SceneName);
			}
		}

		private static string[] AlbumTitles()
		{
			// Reads the title label of each active plate under AlbumManager, top to bottom by the
			// plate's own local y.
			return GameObject.Find("AlbumManager").GetComponentsInChildren<AlbumPlate>(false)
				.OrderByDescending(p => p.transform.localPosition.y)
				.Select(p => p.transform.Find("title_localize_label").GetComponent<UILabel>().text).ToArray();
		}

		private static Transform AlbumPlateOf(string title)
		{
			// Takes the first active plate whose title label matches; the assertion fails the test
			// if none does.
			AlbumPlate plate = GameObject.Find("AlbumManager").GetComponentsInChildren<AlbumPlate>(false)
				.FirstOrDefault(p => p.transform.Find("title_localize_label").GetComponent<UILabel>().text == title);
			Assert.NotNull(plate);
			return plate.transform;
		}

		// ---- episodes (from a character's profile) ----

		[Fact]
		public void EpisodesOfACharacterFromItsProfile()
		{
			using (GameRun run = GameRun.ToHome())
			{
				OpenEpisodes(run, "Chara 01");
				// The second episode is locked: its name label is disabled, so EpisodeNames gives
				// an empty string, and its hint label tells what opens it.
				Assert.Equal(new[] { "放課後の約束", "" }, EpisodeNames());
				Assert.Equal("Episode open profile 2", EpisodePlates()[1].Find("EpNextLabel").GetComponent<UILabel>().text);
				// The open episode, not yet seen, carries its new mark.
				Assert.True(EpisodePlates()[0].Find("EpNewMark").gameObject.activeSelf);

				// The category button switches to the event episodes. Both are locked, and each
				// names the event that opens it.
				Assert.Equal("", run.Run("tap CategoryButton"));
				run.Run("wait 2");
				Assert.Equal(new[] { "イベント「星祭り」で解放", "イベント「冬休み」で解放" },
					EpisodePlates().Select(p => p.Find("EpNextLabel").GetComponent<UILabel>().text).ToArray());
				// A locked event episode does not play; back on the character's, the open one shows no hint.
				UICamera.Tap(EpisodePlates()[0].gameObject);
				run.Run("wait 5");
				Assert.Equal("Menu_Episode", run.Player.SceneName);
				run.Run("tap CategoryButton");
				run.Run("wait 2");
				Assert.Equal("", EpisodePlates()[0].Find("EpNextLabel").GetComponent<UILabel>().text);

				Assert.True(UICamera.Tap(EpisodePlates()[0].gameObject));
				run.Run("wait 5");
				// Playing the open episode records its id in episodes_seen.
				Assert.Contains(100000011, Json.Arr(run.User, "episodes_seen").Select(n => (int)Json.ToLong(n)));
				// The Quest scene hands the episode (data/story/sub/) on to the story player, which ends back on the episodes.
				Assert.Equal("放課後の約束", run.Screen()["body_/message_label_"]);
				// ReadStory reads the story through to its end, which returns to the episode
				// scene.
				QuestTests.ReadStory(run);
				Assert.Equal("Menu_Episode", run.Player.SceneName);
			}
		}

		/// <summary>A character's later episode opens once its intimacy reaches the rank it asks; a locked one takes no
		/// play; back from the episodes returns to the profile.</summary>
		[Fact]
		public void EpisodesOpenByIntimacyAndBackReturnsToProfile()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// The character row is changed in place, and the episode scene picks up the change
				// when it next loads.
				JsonObject chara = Json.Find(Json.Arr(run.User, "characters"), "master_id", 10000001);
				// At 99 intimacy, the second episode is still locked, as the empty name and the
				// failed play show.
				chara["intimacy"] = 99;
				OpenEpisodes(run, "Chara 01");
				Assert.Equal(new[] { "放課後の約束", "" }, EpisodeNames());
				UICamera.Tap(EpisodePlates()[1].gameObject);
				run.Run("wait 2");
				Assert.Equal("Menu_Episode", run.Player.SceneName);

				run.Run("tap BackButton");
				run.Run("wait 5");
				Assert.Equal("Menu_Profile", run.Player.SceneName);
				// Raised to 100 while on the profile, the intimacy is read again when the episodes
				// reopen, and the second episode now shows its name.
				chara["intimacy"] = 100;
				run.Run("tap EpisodeButton");
				run.Run("wait 5");
				Assert.Equal(new[] { "放課後の約束", "雨の日の図書室" }, EpisodeNames());
			}
		}

		private static void OpenEpisodes(GameRun run, string member)
		{
			// Goes through the coordination menu, the member list, the member's profile and its
			// episode button. Each scene is checked on the way, so a failure shows which step
			// broke.
			Assert.Equal("", run.Run("tap CoordinationBuuton"));
			run.Run("wait 3");
			Assert.Equal("", run.Run("tap Menu_Member"));
			run.Run("wait 5");
			Assert.Equal("Menu_Member", run.Player.SceneName);
			run.TapLabel(member);
			run.Run("wait 6");
			Assert.Equal("Menu_Profile", run.Player.SceneName);
			Assert.Equal("", run.Run("tap EpisodeButton"));
			run.Run("wait 5");
			Assert.Equal("Menu_Episode", run.Player.SceneName);
		}

		private static Transform[] EpisodePlates()
		{
			// Finds every EpisodeController in the scene, not only those under one root, ordered
			// top to bottom.
			return UnityEngine.Object.FindObjectsOfType<EpisodeController>()
				.OrderByDescending(p => p.transform.localPosition.y).Select(p => p.transform).ToArray();
		}

		/// <summary>The shown names of the episode plates, top to bottom (a locked one shows none).</summary>
		private static string[] EpisodeNames()
		{
			return EpisodePlates().Select(p =>
			{
				UILabel name = p.Find("EpNameLabel").GetComponent<UILabel>();
				// A disabled name label counts as empty; that is how a locked episode is told
				// apart.
				return name.enabled ? name.text : "";
			}).ToArray();
		}

		// ---- challenges ----

		[Fact]
		public void ChallengesListAndRewardReceived()
		{
			using (GameRun run = GameRun.ToHome())
			{
				// Achievement 1 is seeded with status 3, a point of 1 and 3605 seconds left before
				// the challenge scene opens.
				JsonObject login = Achievement(run, 1);
				login["status"] = 3;
				login["current_point"] = 1;
				login["remain_time"] = 3605;
				int gifts = Json.Arr(run.User, "gifts").Count;
				OpenChallenges(run);
				Assert.Equal(new[] { "ログインしよう" }, ChallengeTitles(run));
				Assert.Equal("1/1", run.Screen()["ChallengePlate/progress_label_"]);
				// Its time left counts down from the list's arrival.
				Assert.Equal("1 hours left", run.Screen()["count_down_/expiration_label_"]);
				run.Run("wait 6");
				Assert.Equal("59 minutes left", run.Screen()["count_down_/expiration_label_"]);

				// Receiving sets the status to 4 and adds a gift titled like the challenge at the
				// end of the mailbox.
				TapIn(run, "MenuChallengeMain", "ログインしよう", "get_item_button_");
				run.Run("wait 2");
				Assert.Equal(4, Json.Int(login, "status"));
				JsonArray box = Json.Arr(run.User, "gifts");
				Assert.Equal(gifts + 1, box.Count);
				Assert.Equal("ログインしよう", Json.Str(box[box.Count - 1], "title"));
				Transform plate = ChallengePlateOf(run, "ログインしよう");
				// The received plate shows its mark and hides its button.
				Assert.True(plate.Find("received_mark_").gameObject.activeSelf);
				Assert.False(plate.Find("get_item_button_").gameObject.activeSelf);

				run.TapLabel("Event");
				run.Run("wait 1");
				Assert.Equal(new[] { "ミッションを3回クリア", "ガチャを引こう" }, ChallengeTitles(run));

				run.Run("tap BackButton");
				run.Run("wait 5");
				Assert.Equal("Home", run.Player.SceneName);
			}
		}

		/// <summary>Achieved and received challenges come first, then those in progress, then the rest, each by id;
		/// only an achieved one offers its reward.</summary>
		[Fact]
		public void ChallengeSortOrder()
		{
			using (GameRun run = GameRun.ToHome())
			{
				JsonArray rows = Json.Arr(run.User, "achievements");
				// Each pair is an achievement id and a status; each copy takes every other field
				// from achievement 1.
				foreach (int[] row in new[] { new[] { 8, 5 }, new[] { 7, 1 }, new[] { 6, 3 }, new[] { 5, 4 } })
				{
					JsonObject copy = (JsonObject)Achievement(run, 1).DeepClone();
					copy["achievement_id"] = row[0];
					copy["status"] = row[1];
					copy["title"] = "C" + row[0];
					rows.Add(copy);
				}
				Achievement(run, 1)["title"] = "C1";
				OpenChallenges(run);
				// C5 (status 4) and C6 (status 3) lead by id. C1 keeps achievement 1's seeded
				// status and comes next, then C7 (status 1) and C8 (status 5) by id.
				Assert.Equal(new[] { "C5", "C6", "C1", "C7", "C8" }, ChallengeTitles(run));
				foreach (string title in new[] { "C1", "C5", "C6", "C7", "C8" })
				{
					// Only C6, with status 3, shows its get item button.
					Assert.Equal(title == "C6", ChallengePlateOf(run, title).Find("get_item_button_").gameObject.activeSelf);
				}
			}
		}

		private static void OpenChallenges(GameRun run)
		{
			// Checks the main object exists too, since the list helpers search under
			// MenuChallengeMain.
			Assert.Equal("", run.Run("tap HomeChallengeIcon"));
			run.Run("wait 4");
			Assert.Equal("Menu_Challenge", run.Player.SceneName);
			Assert.NotNull(GameObject.Find("MenuChallengeMain"));
		}

		private static JsonObject Achievement(GameRun run, int id)
		{
			// Writes to the returned row show up in the challenge list, which the tests above rely
			// on.
			return Json.Find(Json.Arr(run.User, "achievements"), "achievement_id", id);
		}

		private static string[] ChallengeTitles(GameRun run)
		{
			return GameObject.Find("MenuChallengeMain").GetComponentsInChildren<ChallengePlate>(false)
				.OrderByDescending(p => p.transform.localPosition.y)
				.Select(p => p.transform.Find("title_label_").GetComponent<UILabel>().text).ToArray();
		}

		private static Transform ChallengePlateOf(GameRun run, string title)
		{
			ChallengePlate plate = GameObject.Find("MenuChallengeMain").GetComponentsInChildren<ChallengePlate>(false)
				.FirstOrDefault(p => p.transform.Find("title_label_").GetComponent<UILabel>().text == title);
			Assert.NotNull(plate);
			return plate.transform;
		}

		// ---- shared ----

		/// <summary>Taps the child named child of the plate (parent object) under root showing a label of that text.</summary>
		private static void TapIn(GameRun run, string root, string text, string child)
		{
			GameObject under = GameObject.Find(root);
			Assert.NotNull(under);
			// Only active labels are searched. The first one with the text is used, and its parent
			// is taken as the plate, so the button must be a direct child of that plate.
			UILabel label = under.GetComponentsInChildren<UILabel>(false).FirstOrDefault(l => l.text == text);
			Assert.NotNull(label);
			Transform button = label.transform.parent.Find(child);
			Assert.NotNull(button);
			// A false from UICamera.Tap fails the test with the child's name in the message.
			Assert.True(UICamera.Tap(button.gameObject), "not touchable: " + child);
		}

		private static JsonObject Info(GameRun run)
		{
			// user_info holds the name, introduction and friend code that the profile tests read.
			return Json.Obj(run.User, "user_info");
		}

		private static string Str(JsonObject obj, string key)
		{
			return Json.Str(obj, key);
		}

		private static int ItemCount(GameRun run, int id)
		{
			// Counts from the live user data, so it reflects what the game has credited so far.
			return Players.ItemCount(run.User, id);
		}
	}
}
