// Stand-in for the game's server: the in-memory state of one run (data files, users, sessions) and shared rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>A session: user/createUser opens one without a key, user/login one with a key (answers then go PRIVATE).</summary>
	public class Session
	{
		public string Id;
		public JsonObject User;
		/// <summary>The 16-character AES key of the session's answers, or null (answers use the public key).</summary>
		public string Key;
	}

	/// <summary>
	/// Everything one run of the server holds. The data files (data/*.json) are read at Start; the
	/// players' records are copies of new_user.json changed by the calls, and the other users come
	/// from users.json. Nothing is written back to disk.
	/// </summary>
	public class GameState
	{
		private readonly Dictionary<string, JsonNode> data_ = new Dictionary<string, JsonNode>();
		private readonly Dictionary<string, Session> sessions_ = new Dictionary<string, Session>();
		private readonly Random random_;
		private int next_user_id_ = 1;

		private GameState(int seed)
		{
			random_ = new Random(seed);
		}

		/// <summary>"http://127.0.0.1:PORT/" once the server listens.</summary>
		public string BaseUrl { get; set; }

		/// <summary>Every user: the ones of users.json, then the players created in this run.</summary>
		public List<JsonObject> Users { get; } = new List<JsonObject>();

		public JsonObject Settings { get { return File("settings"); } }

		/// <summary>The dictionary object of master/getDictionary.</summary>
		public JsonObject Master { get { return Json.Obj(File("master"), "dictionary"); } }

		public Random Random { get { return random_; } }

		/// <summary>Reads every data/*.json; settings.json and new_user.json must be there.</summary>
		public static GameState Load(string directory)
		{
			if (!Directory.Exists(directory))
			{
				throw new DirectoryNotFoundException("the server's data directory is missing: " + directory);
			}
			Dictionary<string, JsonNode> files = new Dictionary<string, JsonNode>();
			foreach (string path in Directory.GetFiles(directory, "*.json"))
			{
				JsonDocumentOptions options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
				files[Path.GetFileNameWithoutExtension(path)] = JsonNode.Parse(System.IO.File.ReadAllText(path), null, options);
			}
			foreach (string required in new string[] { "settings", "new_user" })
			{
				if (!files.ContainsKey(required))
				{
					throw new FileNotFoundException("the server's data file is missing: " + required + ".json");
				}
			}
			GameState state = new GameState(Json.Int(files["settings"], "random_seed"));
			foreach (KeyValuePair<string, JsonNode> file in files)
			{
				state.data_[file.Key] = file.Value;
			}
			JsonObject others = state.File("users");
			foreach (JsonObject user in Json.Objects(Json.Arr(others, "users")))
			{
				JsonObject copy = (JsonObject)user.DeepClone();
				copy["user_id"] = state.next_user_id_++;
				copy["is_player"] = false;
				state.Users.Add(copy);
			}
			return state;
		}

		/// <summary>The object of data/NAME.json (empty when the file is missing).</summary>
		public JsonObject File(string name)
		{
			JsonNode node;
			if (!data_.TryGetValue(name, out node) || !(node is JsonObject))
			{
				node = new JsonObject();
				data_[name] = node;
			}
			return (JsonObject)node;
		}

		/// <summary>Seconds since 1970 (UTC).</summary>
		public int Now
		{
			get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		// ---- users and sessions ----

		/// <summary>A new player from new_user.json, with a fresh auth id and friend code.</summary>
		public JsonObject CreateUser(string name, string uuid)
		{
			JsonObject user = (JsonObject)File("new_user").DeepClone();
			user["user_id"] = next_user_id_++;
			user["is_player"] = true;
			user["uuid"] = uuid ?? string.Empty;
			user["auth_id"] = Guid.NewGuid().ToString("N");
			string friend_id;
			do
			{
				friend_id = random_.Next(100000000, 999999999).ToString();
			} while (FindUserByFriendId(friend_id) != null);
			JsonObject info = Json.Obj(user, "user_info");
			info["name"] = string.IsNullOrEmpty(name) ? Json.Str(Settings, "default_user_name") : name;
			info["friend_id"] = friend_id;
			info["login_time"] = Now;
			// The stamina clocks start now.
			foreach (JsonObject stamina in Json.Objects(Json.Arr(user, "stamina_list")))
			{
				stamina["last_recover"] = Now;
			}
			Users.Add(user);
			return user;
		}

		public JsonObject FindUserByAuth(string auth_id)
		{
			if (string.IsNullOrEmpty(auth_id)) return null;
			return Users.Find(u => Json.Str(u, "auth_id") == auth_id);
		}

		public JsonObject FindUserByFriendId(string friend_id)
		{
			if (string.IsNullOrEmpty(friend_id)) return null;
			return Users.Find(u => Json.Str(u["user_info"], "friend_id") == friend_id);
		}

		public JsonObject FindUserById(long user_id)
		{
			return Users.Find(u => Json.Long(u, "user_id") == user_id);
		}

		public Session OpenSession(JsonObject user, bool with_key)
		{
			Session session = new Session();
			session.Id = Guid.NewGuid().ToString("N");
			session.User = user;
			session.Key = with_key ? Guid.NewGuid().ToString("N").Substring(0, 16) : null;
			sessions_[session.Id] = session;
			return session;
		}

		public Session FindSession(string id)
		{
			Session session;
			return sessions_.TryGetValue(id, out session) ? session : null;
		}

		// ---- master data ----

		/// <summary>The row of a master table whose key has the id, or null.</summary>
		public JsonObject MasterRow(string table, string key, long id)
		{
			return Json.Find(Master[table] as JsonArray, key, id);
		}

		/// <summary>The kind of a master id: its digits above the lowest seven (1 character, 2 costume, 3 weapon, 4 symbol, 7 item...).</summary>
		public static int Kind(long master_id)
		{
			return (int)(master_id / 10000000);
		}

		public const int KindCharacter = 1;
		public const int KindCostume = 2;
		public const int KindWeapon = 3;
		public const int KindSymbol = 4;
		public const int KindItem = 7;
	}
}
