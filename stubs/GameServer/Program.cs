// Stand-in for the game's own web server (server time, billing code, receipt check, coupons): the console entry.
// Usage: GameServer [port] [couponFile]; defaults from GAME_SERVER_PORT / GAME_SERVER_COUPONS, else 8123 and coupons.txt beside the program.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			string coupons = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_SERVER_COUPONS");
			int port = string.IsNullOrEmpty(portText) ? 8123 : int.Parse(portText);
			if (string.IsNullOrEmpty(coupons))
				coupons = Path.Combine(AppContext.BaseDirectory, "coupons.txt");
			ManualResetEventSlim stop = new ManualResetEventSlim();
			Action<PosixSignalContext> onSignal = context => { context.Cancel = true; stop.Set(); };
			using (PosixSignalRegistration sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
			using (PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
			using (Server server = new Server(port, coupons).Start())
			{
				Console.WriteLine("game server stand-in on " + server.Url);
				stop.Wait();
			}
			return 0;
		}
	}
}
