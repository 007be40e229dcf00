// Stand-in for the game's server: the one request dispatcher (decode, find the handler, answer in the envelope).
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>An answer that is an error: the client acts on `command` (2 cancel with the message, 3 back to title...).</summary>
	public class ApiError : Exception
	{
		public const int Retry = 1;
		public const int Cancel = 2;
		public const int Title = 3;

		public ApiError(int command, string code, string message) : base(message)
		{
			Command = command;
			Code = code;
		}

		public int Command { get; private set; }
		public string Code { get; private set; }

		/// <summary>An error of this API: the call fails and the client shows the message.</summary>
		public static ApiError Refuse(string message)
		{
			return new ApiError(Cancel, "20001", message);
		}

		/// <summary>A refusal with the error code the client tells apart (e.g. 40008, 10030).</summary>
		public static ApiError Refuse(string code, string message)
		{
			return new ApiError(Cancel, code, message);
		}
	}

	/// <summary>Answers one API path: gets the call, returns the object sent as `response` (null: empty).</summary>
	public delegate JsonObject Handler(Call call);

	/// <summary>One request: its parameters, and its user once the session is checked.</summary>
	public class Call
	{
		public Call(string path, JsonObject parameters, GameState state)
		{
			Path = path;
			Params = parameters;
			State = state;
		}

		public string Path { get; private set; }
		public JsonObject Params { get; private set; }
		public GameState State { get; private set; }
		/// <summary>The session of the request's session_id, or null when it sent none.</summary>
		public Session Session { get; set; }

		/// <summary>The user of the session; an unknown or missing session sends the client back to the title.</summary>
		public JsonObject User
		{
			get
			{
				if (Session == null)
				{
					throw new ApiError(ApiError.Title, "10001", "セッションが無効です。タイトルに戻ります。");
				}
				return Session.User;
			}
		}

		public int Int(string name) { return Json.Int(Params, name); }
		public long Long(string name) { return Json.Long(Params, name); }
		public string Str(string name) { return Json.Str(Params, name); }

		/// <summary>A list parameter: a JSON array, or JSON text of one, or comma-separated numbers.</summary>
		public List<long> Longs(string name)
		{
			List<long> values = new List<long>();
			JsonNode node = Params[name];
			if (node is JsonValue && node.GetValueKind() == JsonValueKind.String)
			{
				string text = node.GetValue<string>().Trim();
				if (text.StartsWith("["))
				{
					try { node = JsonNode.Parse(text); } catch (JsonException) { node = null; }
				}
				else
				{
					foreach (string part in text.Split(new char[] { ',', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries))
					{
						long value;
						if (long.TryParse(part, out value)) values.Add(value);
					}
					return values;
				}
			}
			if (node is JsonArray)
			{
				foreach (JsonNode item in (JsonArray)node)
				{
					values.Add(Json.ToLong(item));
				}
			}
			else if (node is JsonValue)
			{
				values.Add(Json.ToLong(node));
			}
			return values;
		}
	}

	/// <summary>
	/// Decodes the `param` field, finds the handler of the path, and encodes the envelope
	/// {response, error, game_config}. Calls are served one at a time. A call the client sends
	/// again unchanged (same session, path and parameters with the same one_time_code: its retry
	/// after a lost answer) gets the first answer again instead of running twice.
	/// </summary>
	public class Dispatcher
	{
		private readonly Dictionary<string, Handler> handlers_ = new Dictionary<string, Handler>();
		private readonly object lock_ = new object();
		/// <summary>Per session id: the key (path and parameters) and the body of its last answer.</summary>
		private readonly Dictionary<string, KeyValuePair<string, string>> last_answers_ = new Dictionary<string, KeyValuePair<string, string>>();

		public Dispatcher(GameState state)
		{
			State = state;
			UserHandlers.Register(handlers_);
			MemoriaHandlers.Register(handlers_);
			QuestHandlers.Register(handlers_);
			ArenaHandlers.Register(handlers_);
			ShopHandlers.Register(handlers_);
			SocialHandlers.Register(handlers_);
		}

		public GameState State { get; private set; }

		/// <summary>Every path answered, e.g. "user/login".</summary>
		public IEnumerable<string> Paths { get { return handlers_.Keys; } }

		/// <summary>The body of the answer to a POST of `param` to `path`.</summary>
		public string Handle(string path, string param)
		{
			lock (lock_)
			{
				Call call = null;
				JsonObject response = null;
				ApiError error = null;
				string repeat_key = null;
				try
				{
					call = new Call(path, Decode(param), State);
					string session_id = call.Str("session_id");
					if (!string.IsNullOrEmpty(session_id))
					{
						call.Session = State.FindSession(session_id);
					}
					string code = call.Str("one_time_code");
					if (call.Session != null && !string.IsNullOrEmpty(code))
					{
						repeat_key = path + "\n" + param;
						KeyValuePair<string, string> last;
						if (last_answers_.TryGetValue(call.Session.Id, out last) && last.Key == repeat_key)
						{
							return last.Value;
						}
					}
					Handler handler;
					if (!handlers_.TryGetValue(path, out handler))
					{
						throw ApiError.Refuse("10404", "この機能は使えません (" + path + ")");
					}
					response = handler(call);
				}
				catch (ApiError e)
				{
					error = e;
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + path + ": " + e);
					error = new ApiError(ApiError.Cancel, "10500", "サーバでエラーが発生しました。");
				}
				string answer = Encode(call, response, error);
				if (repeat_key != null)
				{
					last_answers_[call.Session.Id] = new KeyValuePair<string, string>(repeat_key, answer);
				}
				return answer;
			}
		}

		private static JsonObject Decode(string param)
		{
			if (string.IsNullOrEmpty(param))
			{
				throw ApiError.Refuse("10400", "リクエストが正しくありません。");
			}
			try
			{
				JsonObject parameters = JsonNode.Parse(Wire.DecodeRequest(param)) as JsonObject;
				if (parameters != null) return parameters;
			}
			catch (FormatException)
			{
			}
			catch (JsonException)
			{
			}
			catch (System.Security.Cryptography.CryptographicException)
			{
			}
			throw ApiError.Refuse("10400", "リクエストが正しくありません。");
		}

		private string Encode(Call call, JsonObject response, ApiError error)
		{
			JsonObject settings = State.Settings;
			JsonObject envelope = new JsonObject();
			envelope["response"] = response == null ? string.Empty : response.ToJsonString(Json.Options);
			envelope["error"] = new JsonObject
			{
				["code"] = error == null ? "0" : error.Code,
				["command"] = error == null ? 0 : error.Command,
				["message"] = error == null ? string.Empty : error.Message,
			};
			envelope["game_config"] = new JsonObject
			{
				["app_version"] = Json.Str(settings, "app_version"),
				["u_app_version"] = Json.Str(settings, "u_app_version"),
				["game_version"] = Json.Str(settings, "game_version"),
			};
			// Answers to a session that user/login opened use its key; all others the public key.
			Session session = call == null ? null : call.Session;
			bool is_private = session != null && session.Key != null;
			return Wire.EncodeAnswer(envelope.ToJsonString(Json.Options), is_private, is_private ? session.Key : null);
		}
	}
}
