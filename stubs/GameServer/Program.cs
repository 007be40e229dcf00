// Stand-in for the game's server: run alone (`dotnet run --project stubs/GameServer`), it prints its URL and serves until stopped.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Server server = new Server(args.Length > 0 ? args[0] : null);
			try
			{
				server.Start();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: cannot start: " + e.Message);
				return 1;
			}
			Console.WriteLine(server.BaseUrl);
			Console.Out.Flush();
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
