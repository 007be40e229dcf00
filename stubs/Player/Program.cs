// The host's stand-in (the player that Unity's runtime would be): reads steps from standard input into a GamePlayer.
using System;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			GamePlayer player = new GamePlayer();
			try
			{
				player.Start();
				Console.WriteLine(player.StartMessage);
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					string output = player.Run(line);
					if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
					Console.Out.Flush();
					if (player.IsQuit) break;
				}
			}
			finally
			{
				player.Stop();
			}
			return 0;
		}
	}
}
