// Stand-in for the account service the game's inheritance goes through (an OAuth sign-in the client opens in its
// web view: oauth/authorize, then oauth/token), served by the game server stand-in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer
{
	/// <summary>
	/// The account service. An account is named by an inheritance code the player types on the sign-in page
	/// (4 to 32 letters and digits); signing in with a new code opens that account. The page then sends the
	/// web view to redirect_uri with a one-time authorization code, which oauth/token exchanges for the
	/// account's access token (the same one each time). The game server links a user to that token
	/// (user/register) and finds the user by it again on another device (user/inherit).
	/// </summary>
	public static class AccountService
	{
		/// <summary>The name of the sign-in page's text field.</summary>
		public const string CodeField = "account";

		private class Accounts
		{
			public readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
			public readonly Dictionary<string, string> codes = new Dictionary<string, string>();
		}

		private static readonly ConditionalWeakTable<GameState, Accounts> accounts_ = new ConditionalWeakTable<GameState, Accounts>();
		private static readonly Regex CodePattern = new Regex("^[A-Za-z0-9]{4,32}$");

		/// <summary>True for the paths the service answers.</summary>
		public static bool Serves(string path)
		{
			return path == "oauth/authorize" || path == "oauth/token";
		}

		/// <summary>Answers a request to the service.</summary>
		public static void Answer(GameState state, HttpListenerContext context, string path, string body)
		{
			Accounts accounts = accounts_.GetValue(state, s => new Accounts());
			lock (accounts)
			{
				if (path == "oauth/authorize")
				{
					Authorize(state, accounts, context);
				}
				else
				{
					Token(accounts, context, body);
				}
			}
		}

		/// <summary>The sign-in page: without a code, the form asking for it; with a valid one, the redirect with
		/// a new authorization code.</summary>
		private static void Authorize(GameState state, Accounts accounts, HttpListenerContext context)
		{
			var query = context.Request.QueryString;
			string redirect = query["redirect_uri"];
			string code = (query[CodeField] ?? string.Empty).Trim();
			if (string.IsNullOrEmpty(redirect))
			{
				Server.Send(context, 400, "text/plain; charset=utf-8", "redirect_uri is missing");
				return;
			}
			if (!CodePattern.IsMatch(code))
			{
				string message = code.Length == 0 ? string.Empty : "<p class=\"error\">引き継ぎコードは4～32文字の英数字です。</p>";
				Server.Send(context, 200, "text/html; charset=utf-8", "<html><body><form method=\"get\" action=\"authorize\">" + message
					+ "<p>引き継ぎコード</p><input type=\"text\" name=\"" + CodeField + "\"><input type=\"submit\"></form></body></html>");
				return;
			}
			if (!accounts.tokens.ContainsKey(code))
			{
				accounts.tokens[code] = "tok" + Hex(state, 16);
			}
			string grant = Hex(state, 8);
			accounts.codes[grant] = code;
			string location = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + grant + "&state=" + WebUtility.UrlEncode(query["state"] ?? string.Empty);
			context.Response.RedirectLocation = location;
			Server.Send(context, 302, "text/plain; charset=utf-8", string.Empty);
		}

		/// <summary>Exchanges a one-time authorization code for its account's access token.</summary>
		private static void Token(Accounts accounts, HttpListenerContext context, string body)
		{
			string grant = Server.FormField(body, "code");
			string code;
			if (context.Request.HttpMethod != "POST" || Server.FormField(body, "grant_type") != "authorization_code" || grant == null
				|| !accounts.codes.TryGetValue(grant, out code))
			{
				Server.Send(context, 400, "application/json", "{\"error\":\"invalid_grant\"}");
				return;
			}
			accounts.codes.Remove(grant);
			JsonObject answer = new JsonObject
			{
				["access_token"] = accounts.tokens[code],
				["expires_in"] = 3600,
				["id_token"] = "id." + code,
				["refresh_token"] = "refresh." + accounts.tokens[code],
				["token_type"] = "Bearer",
			};
			Server.Send(context, 200, "application/json", answer.ToJsonString());
		}

		private static string Hex(GameState state, int bytes)
		{
			byte[] data = new byte[bytes];
			state.Random.NextBytes(data);
			return Convert.ToHexString(data).ToLowerInvariant();
		}
	}
}
