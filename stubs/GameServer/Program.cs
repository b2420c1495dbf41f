// Stand-in for the game server: console entry; port from args[0], else from Resources/Settings.json next to the exe.
using System;
using System.IO;
using System.Threading;
using LitJson;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string dir = AppContext.BaseDirectory;
			int port = args.Length > 0 ? int.Parse(args[0])
				: new Uri((string)JsonMapper.ToObject(File.ReadAllText(Path.Combine(dir, "Resources", "Settings.json")))["server"]).Port;
			Server.Start(port, Path.Combine(dir, "replies"));
			Console.WriteLine("GameServer on http://127.0.0.1:" + port + "/ replies from " + Path.Combine(dir, "replies"));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
