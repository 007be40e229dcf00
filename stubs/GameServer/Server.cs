// Stand-in for the game's server: the HTTP listener on loopback, startable and stoppable in-process.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Listens on 127.0.0.1 and answers every POST to /&lt;group&gt;/&lt;name&gt; through the Dispatcher, and the
	/// web view's pages that webview.json holds.
	/// Each Start loads the data files afresh, so users and changes live only until Stop.
	/// </summary>
	public class Server
	{
		/// <summary>The environment variable that gives the port when none is passed (0 or unset: a free port).</summary>
		public const string PortVariable = "GAME_SERVER_PORT";
		/// <summary>The environment variable that points at another data directory.</summary>
		public const string DataVariable = "GAME_SERVER_DATA";

		private readonly string data_directory_;
		private HttpListener listener_;
		private Thread thread_;
		private Dispatcher dispatcher_;

		/// <summary>Uses GAME_SERVER_DATA, or the data directory next to the assembly.</summary>
		public Server() : this(null)
		{
		}

		public Server(string data_directory)
		{
			if (string.IsNullOrEmpty(data_directory))
			{
				data_directory = Environment.GetEnvironmentVariable(DataVariable);
			}
			if (string.IsNullOrEmpty(data_directory))
			{
				data_directory = Path.Combine(AppContext.BaseDirectory, "data");
			}
			data_directory_ = data_directory;
		}

		/// <summary>The port listened on, once started.</summary>
		public int Port { get; private set; }

		/// <summary>"http://127.0.0.1:PORT/", once started (what system/getGameVersion hands out as game_url).</summary>
		public string BaseUrl { get; private set; }

		public bool IsRunning { get { return listener_ != null; } }

		/// <summary>The state of this run (users, sessions, data), for in-process inspection.</summary>
		public GameState State { get { return dispatcher_ == null ? null : dispatcher_.State; } }

		/// <summary>Starts on the port from GAME_SERVER_PORT (unset or 0: a free port).</summary>
		public void Start()
		{
			int port = 0;
			string text = Environment.GetEnvironmentVariable(PortVariable);
			if (!string.IsNullOrEmpty(text) && !int.TryParse(text, out port))
			{
				throw new ArgumentException(PortVariable + " is not a port number: " + text);
			}
			Start(port);
		}

		/// <summary>Starts listening on 127.0.0.1:port; port 0 picks a free one (see Port).</summary>
		public void Start(int port)
		{
			if (listener_ != null)
			{
				throw new InvalidOperationException("the server is already running on " + BaseUrl);
			}
			dispatcher_ = new Dispatcher(GameState.Load(data_directory_));
			HttpListener listener = null;
			for (int attempt = 0; listener == null; attempt++)
			{
				int chosen = port != 0 ? port : FreePort();
				HttpListener candidate = new HttpListener();
				candidate.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
				try
				{
					candidate.Start();
					listener = candidate;
					Port = chosen;
				}
				catch (HttpListenerException)
				{
					candidate.Close();
					// A free port may be taken between the probe and the start: try another.
					if (port != 0 || attempt >= 10) throw;
				}
			}
			listener_ = listener;
			BaseUrl = "http://127.0.0.1:" + Port + "/";
			dispatcher_.State.BaseUrl = BaseUrl;
			thread_ = new Thread(Loop);
			thread_.IsBackground = true;
			thread_.Name = "GameServer";
			thread_.Start(listener);
		}

		/// <summary>Stops listening and drops every user and session of this run.</summary>
		public void Stop()
		{
			HttpListener listener = listener_;
			if (listener == null) return;
			listener_ = null;
			try
			{
				listener.Stop();
				listener.Close();
			}
			catch (ObjectDisposedException)
			{
			}
			if (thread_ != null && thread_ != Thread.CurrentThread)
			{
				thread_.Join(5000);
			}
			thread_ = null;
			Port = 0;
			BaseUrl = null;
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private void Loop(object state)
		{
			HttpListener listener = (HttpListener)state;
			Dispatcher dispatcher = dispatcher_;
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					// Stop() ends GetContext with an exception.
					break;
				}
				try
				{
					Answer(dispatcher, context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e.Message);
					try { context.Response.Abort(); } catch (Exception) { }
				}
			}
		}

		private static void Answer(Dispatcher dispatcher, HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string path = request.Url.AbsolutePath.Trim('/');
			string body = string.Empty;
			if (request.HasEntityBody)
			{
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				{
					body = reader.ReadToEnd();
				}
			}
			if (AccountService.Serves(path))
			{
				AccountService.Answer(dispatcher.State, context, path, body);
				return;
			}
			// The web view's pages (help, news, legal): plain text from webview.json, by path.
			string page = Json.Str(dispatcher.State.File("webview"), path);
			if (page.Length > 0)
			{
				Send(context, 200, "text/plain; charset=utf-8", page);
				return;
			}
			string param = FormField(body, "param");
			if (param == null)
			{
				param = request.QueryString["param"];
			}
			Send(context, 200, "text/plain; charset=utf-8", dispatcher.Handle(path, param));
		}

		/// <summary>Answers with the status and the text (UTF-8) of the content type.</summary>
		internal static void Send(HttpListenerContext context, int status, string type, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			response.ContentType = type;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.OutputStream.Close();
		}

		/// <summary>One field of an application/x-www-form-urlencoded body, or null.</summary>
		internal static string FormField(string body, string name)
		{
			foreach (string pair in body.Split('&'))
			{
				int equals = pair.IndexOf('=');
				if (equals < 0) continue;
				if (WebUtility.UrlDecode(pair.Substring(0, equals)) == name)
				{
					return WebUtility.UrlDecode(pair.Substring(equals + 1));
				}
			}
			return null;
		}
	}
}
